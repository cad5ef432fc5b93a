/*
 * Resolves MSelecaoDados items for the selection control from the model passed to the constructor.
 * When that model has no local list, the filter service is given an aliased select, the model's
 * criterion and its table, and the data service runs it; otherwise the list itself is the result.
 * RecuperaObjeto takes the first match from either source and zero-pads its code.
 */
using PellaRex.Net.Interface;
using PellaRex.Net.Modelos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PellaRex.Net.UserControlsController
{
    class SelecaoSimplesController
    {
        public SelecaoSimplesController(MSelecaoDados modelo)
        {
            _modelo = modelo;
            // Services are resolved from TaldaRo.Setup each time a controller is built.
            _dalController = TaldaRo.Setup.RecuperaServico<IDalController<MSelecaoDados>>();
            _filtrosController = TaldaRo.Setup.RecuperaServico<IFiltrosController>();
            _funcoesController = TaldaRo.Setup.RecuperaServico<IFuncoesController>();
        }

        #region Propriedades Privadas

        private MSelecaoDados _modelo;
        private readonly IDalController<MSelecaoDados> _dalController;
        private readonly IFiltrosController _filtrosController;
        private readonly IFuncoesController _funcoesController;

        #endregion

        #region Funcoes Privadas

        #endregion

        #region Funcoes Publicas

        public async Task<IList<MSelecaoDados>> RecuperaListaAsync()
        {
            IList<MSelecaoDados> listaResponse;
            try
            {
                if (_modelo.ListaDados == null)
                {
                    // Aliases the configured columns, e.g. "id campocodigo,nome campodescricao ",
                    // so every table yields the same two fields.
                    _filtrosController.SelectCampos(_modelo.CampoCodigo + " campocodigo," + _modelo.CampoDescricao + " campodescricao ");
                    _filtrosController.Where(_modelo.CriterioQuery);
                    _filtrosController.Tabela(_modelo.Tabela);
                    listaResponse = await _dalController.RecuperaListaAsync(_filtrosController);
                }
                else
                    listaResponse = _modelo.ListaDados;

            }
            catch { throw; }
            return listaResponse;
        }

        public MSelecaoDados RecuperaObjeto()
        {
            if (_modelo.ListaDados == null)
            {
                // Waits for the async lookup; the where clause built by the control already
                // narrows rows to the typed code, so the first row is used.
                var result = RecuperaListaAsync().Result;
                var item = result.FirstOrDefault();
                if (item == null)
                    return null;

                // Left-pads with zeros to FormataCampoCodigo characters: "42" with 6 gives
                // "000042"; longer codes stay unchanged.
                item.CampoCodigo = item.CampoCodigo.PadLeft(_modelo.FormataCampoCodigo, '0');
                return item;
            }

            // Codes are compared as numbers, so a list item "42" matches a typed "000042".
            var listaResult = _modelo.ListaDados.Where(p => Convert.ToInt64(p.CampoCodigo) == Convert.ToInt64(_modelo.ItensSelecionados));
            var itemLista = listaResult.FirstOrDefault(); 
            if (itemLista == null)
                return null;

            itemLista.CampoCodigo = itemLista.CampoCodigo.PadLeft(_modelo.FormataCampoCodigo, '0');
            return itemLista;
        }
        #endregion
    }
}
