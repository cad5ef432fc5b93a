using PellaRex.Net.Interface;
using System.Data;

namespace PellaRex.Net.Controller
{
    /// <summary>
    /// The connection and transaction are static, so the process has one transaction shared by
    /// every instance. Commit, rollback or disposing any instance ends it.
    /// </summary>
    public class TransacaoController : ITransacaoController, System.IDisposable
    {
        private static IDbConnection _conexaoTransacao { get; set; }
        private static IDbTransaction _dbTransaction { get; set; }

        /// <summary>
        /// Returns the connection only while it is open, otherwise null.
        /// </summary>
        public static IDbConnection ConexaoTransacao
        {
            get
            {
                IDbConnection response = null;
                if (_conexaoTransacao != null)
                    if (_conexaoTransacao.State == ConnectionState.Open)
                        response = _conexaoTransacao;

                return response;
            }
            set { _conexaoTransacao = value; }
        }

        public bool TransacaoAtiva()
        {
            return _dbTransaction != null;
        }

        public static IDbTransaction Transacao
        {
            get { return _dbTransaction; }
        }

        public void TransacaoStart(Enums.BancoConexao bancoConexao = Enums.BancoConexao.velrivel)
        {
            try
            {


                _conexaoTransacao = PellaRexNet.Me.Helper.InstanciaConexao(bancoConexao);


                // BeginTransaction needs an open connection. While a transaction is active,
                // InstanciaConexao returns its connection, so calling TransacaoStart again throws
                // (nested transactions are not supported) and the active one is kept.
                _dbTransaction = _conexaoTransacao.BeginTransaction();
            }
            catch { throw; }
        }

        private void CloseConnection()
        {
            // The transaction is released before its connection is closed.
            if (_dbTransaction != null)
            {
                _dbTransaction.Dispose();
                _dbTransaction = null;
            }

            if (_conexaoTransacao != null)
            {
                if (_conexaoTransacao.State.Equals(ConnectionState.Open))
                    _conexaoTransacao.Close();

                _conexaoTransacao.Dispose();
                _conexaoTransacao = null;
            }
        }

        /// <summary>
        /// Does nothing when no transaction is active. After the rollback, Dispose closes and
        /// clears the shared connection.
        /// </summary>
        public void TransacaoRoolBack()
        {
            if (_conexaoTransacao == null
                | _dbTransaction == null)
                return;

            _dbTransaction.Rollback();

            Dispose();
        }

        public void TransacaoCommit()
        {
            if (_conexaoTransacao == null
                | _dbTransaction == null)
                return;

            // Commit happens before Dispose, which then frees the shared transaction and
            // connection.
            _dbTransaction.Commit();

            Dispose();
        }

        #region "Dispose"

        ~TransacaoController()
        {
            // Chama o dispose passando falso que dispose será chamado por outro método
            Dispose(false);
        }

        // Dispose() chamado pelo cliente.
        public void Dispose()
        {
            // passa true para avisar ao Dispose que ele foi chamado pelo cliente
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The finalizer path does nothing, so the shared connection is closed only by an
            // explicit Dispose, commit or rollback.
            if (!disposing)
                return;
            //libera os recursos alocados para o objeto

            CloseConnection();
        }

        #endregion "Dispose"
    }
}
