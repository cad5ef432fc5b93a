/*
 * Runs SQLite queries for TEntidade through the IDalController resolved from TaldaRo.Setup and
 * switched to SQLite in the constructor; callers prepare Filtro first, then call
 * RecuperaListaAsync or RecuperaObjeto.
 */
using static PellaRex.Net.Enums;
using System.Threading.Tasks;

namespace PellaRex.Net.Controller
{
    public class DalSQLiteController<TEntidade> : Interface.IDalSQLiteController<TEntidade>
    {
        #region:: Construtores ::

        public DalSQLiteController()
        {
            _dalController = TaldaRo.Setup.RecuperaServico<Interface.IDalController>();
            _dalController.Setup(Enums.TipoBancoDados.SQLite);
            _filtrosController = TaldaRo.Setup.RecuperaServico<Interface.IFiltrosController>();
        }
        #endregion:: Construtores ::

        private readonly Interface.IDalController _dalController;
        private Interface.IFiltrosController _filtrosController = null;

        #region:: Public Methods ::

        /// <summary>
        /// Reads and writes the filter held by the resolved controller, so the filter prepared here
        /// is exactly the one the next query receives.
        /// </summary>
        public Interface.IFiltrosController Filtro { get => _dalController.Filtros; set => _dalController.Filtros = value; }

        /// <summary>
        /// Recuperar lista de TEntidade
        /// </summary>
        /// <returns></returns>
        public async Task<System.Collections.Generic.List<TEntidade>> RecuperaListaAsync()
        {
            return await _dalController.RecuperaListaAsync<TEntidade>(Filtro);
        }

        /// <summary>
        /// Recuperar objeto de TEntidade
        /// </summary>
        /// <returns></returns>
        public TEntidade RecuperaObjeto()
        {
            return _dalController.RecuperaObjeto<TEntidade>(Filtro);
        }

        #endregion:: Public Methods ::
    }
}
