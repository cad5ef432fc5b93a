namespace PellaRex.Net.ClassesInternas
{
    /// <summary>
    /// Controla e mostra os textos das informações e progress na tela de switch
    /// </summary>
    public interface IShowProcessController
    {
        /// <summary>
        /// Optional defaults are compiled into each caller, so changing them affects only rebuilt
        /// callers.
        /// </summary>
        void ShowProgress(string mensagem1, bool mensagem1Negrito = false, string mensagem2 = "", bool mensagem2Negrito = false);
        void ShowAguarde(Enums.TipoMensagemAguarde tipoMensagemAguarde = Enums.TipoMensagemAguarde.preparandoExecutando, string mensagemCustomizada = null);
        void Finaliza();
        bool EmExecucao();
    }
}
