/*
 * Shows a progress or wait window as a modal dialog on its own background STA thread while the
 * calling thread keeps working. ShowProgress and ShowAguarde create the window through Instancia,
 * fill this instance's message object and pass it to the form. Finaliza marks the message
 * finished, closes the form on its own thread, waits for that thread to end and clears all three
 * fields, so the next Show builds a new window. Dispose calls Finaliza, and the finalizer does
 * nothing.
 */
using PellaRex.Net.ClassesInternas;
using PellaRex.Net.Forms;
using PellaRex.Net.Modelos;
using System;
using System.Security.Permissions;
using System.Windows.Forms;

namespace PellaRex.Net.Controller
{
    public class ShowProgressController : IShowProcessController, IDisposable
    {
        #region "Propriedades"

        /// <summary>
        /// Null when no window is open; EmExecucao tests this field.
        /// </summary>
        private frmProgresso _frmProgresso;
        private System.Threading.Thread _threadProgresso = null;

        /// <summary>
        /// This instance's message, shown by its form; Finaliza sets it to null.
        /// </summary>
        private MensagemProgress _objMensagem;

        #endregion "Propriedades"

        #region "Metodos"

        [SecurityPermission(System.Security.Permissions.SecurityAction.Demand, ControlThread = true)]
        private void Instancia(bool exibeProgresso)
        {
            // A second Show while the window is open reuses it, and only the message changes.
            if (_frmProgresso != null)
                return;
            try
            {
                _objMensagem = new MensagemProgress();

                //finaliza qualquer outra instancia em execucao e limpa referencias
                PellaRexNet.Me.Library.AguardeFinalizar();

                _frmProgresso = new frmProgresso(exibeProgresso)
                {
                    ShowInTaskbar = false,
                    ShowIcon = false,
                    Cursor = Cursors.WaitCursor
                };
                // Set by the form's Shown event, so the caller waits until the window is actually
                // visible.
                var exibido = new System.Threading.ManualResetEvent(false);
                _frmProgresso.Shown += (s, e) => exibido.Set();

                _threadProgresso = new System.Threading.Thread(() =>
                {
                    _frmProgresso.ShowDialog();
                })
                { IsBackground = true };

                // WinForms windows need a single-threaded apartment thread. As a background
                // thread, it does not keep the process alive.
                _threadProgresso.SetApartmentState(System.Threading.ApartmentState.STA);
                _threadProgresso.Start();
                // Finaliza can close the window only once it is shown, so Show returns when it is.
                exibido.WaitOne();
            }
            catch (Exception ex)
            {
                // Errors are passed to TrataErro and not rethrown.
                PellaRexNet.Me.Library.TrataErro(ex, System.Reflection.MethodBase.GetCurrentMethod(), "", true, true, null);
            }
        }

        #region Interface

        public void ShowProgress(string mensagem1, bool mensagem1Negrito = false, string mensagem2 = "", bool mensagem2Negrito = false)
        {
            Instancia(true);

            _objMensagem.Mensagem1 = mensagem1;
            _objMensagem.Mensagem2 = mensagem2;
            _objMensagem.Negrito1 = mensagem1Negrito;
            _objMensagem.Negrito2 = mensagem2Negrito;
            _objMensagem.FinalizaFuncao = false;
            _objMensagem.ExibeProgresso = true;

            // The form gets the updated message each time, before OperacoesForm acts on it.
            _frmProgresso.Setup(_objMensagem);

            _frmProgresso.OperacoesForm();
        }

        public void ShowAguarde(Enums.TipoMensagemAguarde tipoMensagemAguarde = Enums.TipoMensagemAguarde.preparandoExecutando, string mensagemCustomizada = null)
        {
            Instancia(false);

            _objMensagem.TipoMensagagemAguarde = tipoMensagemAguarde;
            _objMensagem.MensagemCustomizada = mensagemCustomizada;
            _objMensagem.FinalizaFuncao = false;
            _objMensagem.ExibeProgresso = false;

            _frmProgresso.Setup(_objMensagem);

            _frmProgresso.OperacoesForm();
        }

        public void Finaliza()
        {
            if (_objMensagem == null || _frmProgresso == null)
                return;

            try
            {
                _objMensagem.FinalizaFuncao = true;

                _frmProgresso.Setup(_objMensagem);

                // Close must run on the form's own thread, so it goes through Invoke. Join then
                // waits until ShowDialog returns and the thread ends.
                _frmProgresso.Invoke(new Action(() => _frmProgresso.Close()));
                _threadProgresso.Join();
            }
            catch
            { }
            finally
            {
                // The fields are cleared even when closing throws, so EmExecucao reports false
                // afterwards.
                _frmProgresso.Cursor = Cursors.Default;
                _objMensagem = null;
                _frmProgresso = null;
                _threadProgresso = null;
            }
        }

        public bool EmExecucao()
        {
            return _frmProgresso != null;
        }
        #endregion Interface
        #endregion "Metodos"

        #region "Dispose"

        ~ShowProgressController()
        {
            // Chama o dispose passando falso que dispose será chamado por outro método
            Dispose(false);
        }

        // Dispose() chamado pelo cliente.
        public void Dispose()
        {
            // passa true para avisar ao Dispose que ele foi chamado pelo cliente
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false, as from the finalizer, nothing happens; only an explicit Dispose
        /// calls Finaliza.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;
            //libera os recursos alocados para o objeto

            Finaliza();
        }

        #endregion "Dispose"
    }
}
