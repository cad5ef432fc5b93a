using System;
using PellaRex.Net.Controller;
using static PellaRex.Net.Enums;
using PellaRex.Net.Modelos;

namespace PellaRex.Net
{
    /// <summary>
    /// Save wrapper for one entity type. Fields are added with Add, then written with Salvar or
    /// SalvaRecuperaObjeto, with an optional audit module and note.
    /// </summary>
    public class LibraryMap<TEntidade> : IDisposable
    {
        private MapController<TEntidade> _map;
        private bool _disposed = false;

        public LibraryMap()
        {
            _map = new MapController<TEntidade>();
        }

        /// <summary>
        /// The finalizer only marks the instance as disposed. The controller reference is dropped
        /// only by an explicit Dispose.
        /// </summary>
        ~LibraryMap()
        {
            Dispose(false);
        }

        /// <summary>
        ///     É necessário adicionar os atributos antes de fazer o Salvar.
        /// </summary>
        public hExecucao Salvar(string moduloAuditoria_ = null, string historicoAuditoria_ = null)
        {
            return _map.Salvar(moduloAuditoria_, historicoAuditoria_);
        }

        /// <summary>
        ///     Faz o preenchimento do atributo da classe mapeada.
        /// </summary>
        public void Add(string nomeCampo_, object valor_, TipoKey tipoKey_ = TipoKey.isNormal, TipoDado tipodado_ = TipoDado.auto_, bool RemoveCaracteresEspeciais=false)
        {
            _map.Add(nomeCampo_, valor_, tipoKey_, tipodado_, RemoveCaracteresEspeciais);
        }


        /// <summary>
        ///     Se Foi alterada alguma foi coluna obrigatório passar o valor para a chave primária.
        ///     Caso você tenha esquecido de passar o valor para a chave primária, se deve usar a função:
        ///     AddChaveEntidade
        /// </summary>
        /// <returns>Bool</returns>
        public bool IsInclusao()
        {
            return _map.IsInclusao();
        }

        /// <summary>
        ///     Retorna um valor booleano se a chave primária é auto incremento.
        /// </summary>
        /// <returns>Retorna um bool</returns>
        public bool IsAutoIncrement()
        {
            return _map.IsAutoIncrement();
        }

        /// <summary>
        ///     É necessário adicionar os atributos antes de fazer a gravação.
        ///     É necessário instanciar a classe com a propriedade generic, EX: new LibraryMap
        /// </summary>
        public TEntidade SalvaRecuperaObjeto(string moduloAuditoria_ = null, string historicoAuditoria_ = null)
        {
            return _map.SalvaRecuperaObjeto(moduloAuditoria_, historicoAuditoria_);
        }

        public hExecucao RecuperaExecucao()
        {
            // Reads the shared Repositorio value, not anything held by this instance.
            return Repositorio.HExecucaoMap;
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            // After Dispose the controller is null, so a later Add, Salvar or query throws
            // NullReferenceException.
            if (disposing)
                _map = null;

            _disposed = true;
        }

        #endregion
    }
}
