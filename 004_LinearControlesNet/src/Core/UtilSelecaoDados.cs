/*
 * Collects code/description pairs through Add, then opens a modal selection form filled with them,
 * passing the id of the grid's current row. After the dialog closes, the grid moves to the chosen
 * code if a choice was confirmed. ShowFormPesquisa needs at least one Add since construction or
 * the last Clear, because it iterates _listaDados directly.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Linear.Controles.Net.Forms;
using Linear.Controles.Net.Models;
using PellaRex.Net.Interface;

namespace Linear.Controles.Net.Core
{
  public class UtilSelecaoDados
  {
    #region cria uma instância dos controllers

    private readonly IFuncoesController _funcoesController;

    #endregion

    #region atributos

    private IList<MSelecaoDadosAdd> _listaDados;

    #endregion

    #region construtores

    public UtilSelecaoDados()
    {
      _funcoesController =
        TaldaRo.Setup.RecuperaServico<IFuncoesController>();
    }

    #endregion

    #region limpa os dados a serem inseridos na pesquisa

    public void Clear()
    {
      _listaDados = null;
    }

    #endregion

    #region adiciona os dados a serem inseridos na pesquisa

    public void Add(long codigo, string descricao)
    {
      if (_listaDados == null)
        _listaDados = new List<MSelecaoDadosAdd>();

      var item = new MSelecaoDadosAdd
      {
        Id = codigo,
        Descricao = descricao
      };

      _listaDados.Add(item);
    }

    #endregion

    #region formulário de pesquisa padrão

    public void ShowFormPesquisa(DataGridView gridRetorno, int numeroColunaId, bool isInteger = true)
    {
      var grid = _funcoesController.Grid(gridRetorno);

      var modelo = new MSelecaoDados();

      if (grid.UseGrid.Rows.Count > 0)
      {
        // Reads the id column of the current row; a blank value becomes "0".
        modelo.ItensSelecionados = grid.RecuperaInformacaoGrid<string>(numeroColunaId);

        if (string.IsNullOrWhiteSpace(modelo.ItensSelecionados))
          modelo.ItensSelecionados = "0";

        if (isInteger)
        {
          // Normalises the id, e.g. "007" becomes "7"; a non-numeric value throws FormatException.
          modelo.ItensSelecionados = long.Parse(modelo.ItensSelecionados).ToString();
        }
      }

      using (var form = new FrmSelecaodeDados(modelo))
      {
        foreach (var item in _listaDados)
        {
          form.Add(item.Id, item.Descricao);
        }

        form.ShowDialog();

        // The same model instance given to the form is read back here, so Checado and CampoCodigo
        // reflect the dialog's outcome.
        if(modelo.Checado)
          grid.PosicionaGridPorId(System.Convert.ToInt64(modelo.CampoCodigo), numeroColunaId);
      }

    }
    #endregion
  }


}
