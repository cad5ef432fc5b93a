namespace PellaRex.Net.Interface
{
    public interface ITransacaoController
    {
        /// <summary>
        /// Lets callers check for an open transaction before starting one. TransacaoStart defaults
        /// to velrivel.
        /// </summary>
        bool TransacaoAtiva();
        void TransacaoStart(Enums.BancoConexao bancoConexao = Enums.BancoConexao.velrivel);
        void TransacaoRoolBack();
        void TransacaoCommit();
    }
}
