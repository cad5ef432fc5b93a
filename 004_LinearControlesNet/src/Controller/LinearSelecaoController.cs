/*
 * Loads the rows for a code/description lookup, either from a list already held on the model or by
 * querying the table and criteria named on the model through the filters and data access
 * controllers that the constructor resolves. RecuperaObjeto builds on RecuperaListaAsync to pick a
 * single row and then left-pads its code with zeros.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Linear.Controles.Net.Models;
using PellaRex.Net.Interface;

namespace Linear.Controles.Net.Controller
{
  public class LinearSelecaoController
  {
    #region variaveis

    private MSelecaoDados _modelo;

    #endregion

    #region constructor

    public LinearSelecaoController(MSelecaoDados modelo)
    {
      _modelo = modelo;

      _dalController =
        TaldaRo.Setup.RecuperaServico<IDalController<MSelecaoDados>>();

      _filtrosController =
        TaldaRo.Setup.RecuperaServico<IFiltrosController>();
    }

    #endregion

    #region instancias dos controllers

    private readonly IDalController<MSelecaoDados> _dalController;
    private readonly IFiltrosController _filtrosController;

    #endregion

    #region metodos

    public async Task<IList<MSelecaoDados>> RecuperaListaAsync()
    {
      try
      {
        if (_modelo.ListaDados == null)
        {
          // Columns get fixed aliases, so a CampoCodigo of "id" becomes "id campocodigo"; the
          // company column is added only when one is named.
          var campos = new StringBuilder($"{_modelo.CampoCodigo} campocodigo," +
            $"{_modelo.CampoDescricao} campodescricao ");

          if(!string.IsNullOrWhiteSpace(_modelo.CampoEmpresa))
            campos.Append($",{_modelo.CampoEmpresa} campoempresa ");

          _filtrosController.SelectCampos(campos.ToString());

          // Once set, CriterioQuery begins with "WHERE ", which is cut; if never set, it is empty.
          _filtrosController.Where(_modelo.CriterioQuery?.Substring(Math.Min("WHERE ".Length, _modelo.CriterioQuery.Length))); // PellaRex.Net's DalController writes "where " itself
          _filtrosController.Tabela(_modelo.Tabela);
          return await _dalController.RecuperaListaAsync(_filtrosController);
        }
        else
          return _modelo.ListaDados;
      }
      catch
      {
        throw;
      }
    }

    public MSelecaoDados RecuperaObjeto()
    {
      MSelecaoDados model = null;

      try
      {
        if (_modelo.ListaDados == null)
          model = RecuperaListaAsync().Result.FirstOrDefault();
        else
          model = _modelo.ListaDados.Where(p => Convert.ToInt64(p.CampoCodigo) == Convert.ToInt64(_modelo.ItensSelecionados)).FirstOrDefault();


        if (model == null)
          return null;

        // Pads the code to FormataCampoCodigo digits, e.g. "42" with 5 gives "00042". This changes
        // the row object itself, which in the preloaded case is an element of ListaDados.
        model.CampoCodigo = model.CampoCodigo.PadLeft(_modelo.FormataCampoCodigo, '0');
      }
      catch
      {
        throw;
      }

      return model;
    }

    #endregion

  }
}
