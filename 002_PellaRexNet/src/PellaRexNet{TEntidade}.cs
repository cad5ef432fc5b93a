using PellaRex.Net.Controller;
using PellaRex.Net.Interface;

namespace PellaRex.Net
{
    /// <summary>
    /// Each property creates its controller on first read and caches it in a static field. Static
    /// fields of a generic class exist once per closed type, so PellaRexNet&lt;A&gt; and
    /// PellaRexNet&lt;B&gt; keep separate controllers. All instances for the same TEntidade share
    /// one.
    /// </summary>
    public class PellaRexNet<TEntidade>
    {
        /// <summary>
        ///     Controller para passarmos os filtros necessários de pesquisa no Dsa.
        ///     DataEntradaInicial, DataEntradaFinal, Tabela, Campo para Ordernar, Coluna, Operador, Valor, etc...
        /// </summary>
        private static IFiltrosController _filtrosController;

        /// <summary>
        ///     Controller para passar os atributos necessários para salvar em uma tabela.
        ///     TabelaPrincipal, CampoChave, etc...
        /// </summary>
        private static IMapController<TEntidade> _mapController;

        /// <summary>
        ///     Controller de banco de dados SQLite.
        /// </summary>
        private static DalSQLiteController<TEntidade> _dalSQlite;

        /// <summary>
        ///     Propriedade que irá instanciar o objeto de filtros.
        /// </summary>
        public IFiltrosController Filtros
        {
            get
            {
                if (_filtrosController == null)
                    _filtrosController = new FiltrosController();
                return _filtrosController;
            }
            // Assigning replaces the controller for every instance of this TEntidade. Assigning
            // null makes the next read create a new default.
            set { _filtrosController = value; }
        }

        /// <summary>
        ///     Propriedade que irá instanciar o objeto Map.
        /// </summary>
        public IMapController<TEntidade> Map
        {
            get
            {
                if (_mapController == null)
                    _mapController = new MapController<TEntidade>();
                return _mapController;
            }
            set { _mapController = value; }
        }

        public DalSQLiteController<TEntidade> DalSQLite
        {
            get
            {
                if (_dalSQlite == null)
                    _dalSQlite = new DalSQLiteController<TEntidade>();
                return _dalSQlite;
            }
            set { _dalSQlite = value; }
        }
    }
}
