using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PellaRex.Net.ClassesInternas;
using static PellaRex.Net.Enums;
using PellaRex.Net.Forms;

namespace PellaRex.Net
{
    /// <summary>
    /// Reference-counted wait screen sharing one instance. Each Iniciar pushes onto _calls and each
    /// Finalizar pops one. The form closes and the parent is re-enabled only when the count reaches
    /// zero.
    /// </summary>
    public class InternalAguarde : IDisposable
    {
        private InternalFormCaller<AguardeProcessando> _aguardeProcessandoHandler;
        private readonly Stack<byte> _calls = new Stack<byte>();
        private Form _parent;
        private bool _disposed;
        private static InternalAguarde _aguarde;

        private InternalAguarde(Form parent)
        {
            // The constructor runs only for the first Iniciar, so only that caller's parent is
            // disabled. Parents passed by nested calls are ignored.
            _parent = parent;
            if (_parent != null)
                _parent.Enabled = false;
        }

        private static InternalAguarde Instanciar(Form parent)
        {
            InternalAguarde aguarde = _aguarde ?? new InternalAguarde(parent);
            aguarde._calls.Push(1);
            return aguarde;
        }

        /// <summary>
        ///     Faz com que se exiba a tela de aguarde. O controle conta com processamentos de fundo.
        /// </summary>
        /// <param name="parent">Passar o número do form onde o aguarde deve ser iniciado. Caso queira deixar lá no fundo mesmo, coloca o "this".</param>
        /// <param name="mensagemCustomizada">Preenche uma mensagem variavel, caso esteja disponivel.</param>
        public static InternalAguarde Iniciar(Form parent, TipoMensagemAguarde tipo_ = TipoMensagemAguarde.preparandoExecutando, string mensagemCustomizada=null)
        {
            _aguarde = Instanciar(parent);

            // Only the first call shows the form. Later calls leave the open form and its message
            // as they are.
            if (_aguarde._aguardeProcessandoHandler == null)
                _aguarde.Show(parent, tipo_, mensagemCustomizada);

            return _aguarde;
        }

        /// <summary>
        ///     Faz com que o form seja fechado
        /// </summary>
        public static void Finalizar()
        {
            // With no active wait this does nothing, so extra Finalizar calls are harmless.
            if (_aguarde == null)
                return;
            _aguarde.Dispose();
        }

        /// <summary>
        ///     Retorna um valor bool se o aguarde está em execução.
        /// </summary>
        /// <returns>True ou False</returns>
        public static bool EmExecucao()
        {
            return _aguarde != null;
        }

        private void Show(Form parent, TipoMensagemAguarde tipo_, string mensagemCustomizada)
        {
            var aguarde = new AguardeProcessando(parent, tipo_, mensagemCustomizada);
            _aguardeProcessandoHandler = new InternalFormCaller<AguardeProcessando>(aguarde);
            _aguardeProcessandoHandler.ExibirEmThreadSeparada();
        }

        private void Terminate()
        {
            // Close the form, re-enable and raise the parent, then clear the shared reference so
            // the next Iniciar builds a fresh instance.
            _aguardeProcessandoHandler.Fechar();
            if (_parent != null)
            {
                _parent.Enabled = true;
                _parent.BringToFront();
            }
            _aguardeProcessandoHandler = null;
            _aguarde = null;
            _parent = null;
            _disposed = true;
        }

        private void Close()
        {
            _calls.Pop();
            // Outstanding Iniciar calls keep the form open.
            if (_calls.Count > 0) return;
            Terminate();
        }


        #region Implementação IDisposable

        public void Dispose()
        {
            Dispose(true);
            // This runs on every Finalizar, even while the count is still above zero, so the
            // finalizer never runs for this instance afterwards.
            GC.SuppressFinalize(this);
        }

        ~InternalAguarde()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            // The finalizer path closes nothing. The form and parent are released only through
            // Dispose or Finalizar.
            if (!disposing) return;
            Close();
        }

        #endregion
    }
}
