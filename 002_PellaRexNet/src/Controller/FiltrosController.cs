/*
 * Holds the parts of a query (full select text, field list, table, where text and distinct flag)
 * plus an audit history text and the ExibeErro flag. Each text method is both setter and getter: a
 * non-empty argument replaces the stored value, while null or empty leaves it unchanged and only
 * returns it. A single part therefore cannot be emptied this way; Clear resets everything at once.
 * Dispose clears the values, and the finalizer does nothing because it passes false.
 */
using PellaRex.Net.Interface;
using System;

namespace PellaRex.Net.Controller
{
    public class FiltrosController : IFiltrosController, IDisposable
    {
        private string _historicoAuditoria;
        #region:: Private Fields ::

        private string _select;
        private string _selectCampos;
        private string _tabela;
        private string _where;

        #endregion:: Private Fields ::

        #region:: Construtores ::

        public FiltrosController()
        {
        }
        #endregion:: Construtores ::

        #region:: Public Methods ::

        public string HistoricoAuditoria(string historicoAuditoria = null)
        {
            if (!string.IsNullOrEmpty(historicoAuditoria)) _historicoAuditoria = historicoAuditoria;
            return _historicoAuditoria;
        }

        /// <summary>
        /// Backing field of ExibeErro; true by default and again after Clear.
        /// </summary>
        public bool _retornaErro = true;
        private bool _distinct;

        public bool ExibeErro { get => _retornaErro; set => _retornaErro = value; }

        public string SelectQuery(string select = null)
        {
            if (!string.IsNullOrEmpty(select)) _select = select;
            return _select;
        }

        public string SelectCampos(string campos = null)
        {
            if (!string.IsNullOrEmpty(campos)) _selectCampos = campos;
            return _selectCampos;
        }

        public string Tabela(string tabela = null)
        {
            if (!string.IsNullOrEmpty(tabela)) _tabela = tabela;
            return _tabela;
        }

        public string Where(string where = null)
        {
            if (!string.IsNullOrEmpty(where)) _where = where;
            return _where;
        }

        public bool Distinct { get => _distinct; set => _distinct = value; }

        /// <summary>
        /// Returns the filter to its state when new, with ExibeErro back to true.
        /// </summary>
        public void Clear()
        {
            _tabela = null;
            _select = null;
            _selectCampos = null;
            _where = null;
            _distinct = false;
            _retornaErro = true;
            _historicoAuditoria = null;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~FiltrosController()
        {
            Dispose(false);
        }

        /// <summary>
        /// Disposable Pattern
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion:: Public Methods ::

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing) return;
            Clear();
        }
    }
}
