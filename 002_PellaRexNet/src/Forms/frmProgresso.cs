/*
 * Shows a topmost, fixed-size window with two centred message lines and an optional marquee bar,
 * and fills them from a MensagemProgress. Setup only stores the message; OperacoesForm copies it
 * into the controls, both when the form is first shown and whenever the caller asks. In progress
 * mode both lines show with their bold flags; in wait mode the first line holds the custom text or
 * the enum description.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PellaRex.Net.Modelos;

namespace PellaRex.Net.Forms
{
    /// <summary>
    /// Progress and wait window of ShowProgressController: two message lines, each with its bold
    /// flag, or the wait message, and a marquee bar when progress is shown.
    /// </summary>
    public class frmProgresso : Form
    {
        private readonly Label lblMensagem1 = new Label { Dock = DockStyle.Top, Height = 30, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Label lblMensagem2 = new Label { Dock = DockStyle.Top, Height = 30, TextAlign = ContentAlignment.MiddleCenter };
        private readonly ProgressBar pbProgresso = new ProgressBar { Dock = DockStyle.Bottom, Style = ProgressBarStyle.Marquee, Height = 18 };
        private MensagemProgress _mensagem;

        public frmProgresso(bool exibeProgresso)
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            Size = new Size(420, 120);
            Text = "Aguarde ...";
            pbProgresso.Visible = exibeProgresso;
            // Top-docked controls added later are docked first, so adding lblMensagem2 before
            // lblMensagem1 puts lblMensagem1 on top.
            Controls.Add(lblMensagem2);
            Controls.Add(lblMensagem1);
            Controls.Add(pbProgresso);
            // OperacoesForm does nothing before the handle exists, so a message stored by Setup
            // before showing is drawn here.
            Shown += (s, e) => OperacoesForm();
        }

        public void Setup(MensagemProgress mensagem)
        {
            _mensagem = mensagem;
        }

        /// <summary>
        /// Shows the current message; may be called from the caller's thread.
        /// </summary>
        public void OperacoesForm()
        {
            // Calls made before the handle exists or after disposal are dropped, not queued.
            if (_mensagem == null || !IsHandleCreated || IsDisposed)
                return;
            if (InvokeRequired)
            {
                // From another thread, the call is posted to the UI thread without waiting; the
                // posted call then passes this check.
                BeginInvoke(new MethodInvoker(OperacoesForm));
                return;
            }
            pbProgresso.Visible = _mensagem.ExibeProgresso;
            if (_mensagem.ExibeProgresso)
            {
                lblMensagem1.Text = _mensagem.Mensagem1;
                lblMensagem1.Font = new Font(Font, _mensagem.Negrito1 ? FontStyle.Bold : FontStyle.Regular);
                lblMensagem2.Text = _mensagem.Mensagem2;
                lblMensagem2.Font = new Font(Font, _mensagem.Negrito2 ? FontStyle.Bold : FontStyle.Regular);
            }
            else
            {
                lblMensagem1.Text = string.IsNullOrEmpty(_mensagem.MensagemCustomizada)
                    ? PellaRexNet.Me.Library.GetDescricaoEnum(_mensagem.TipoMensagagemAguarde) : _mensagem.MensagemCustomizada;
                lblMensagem2.Text = string.Empty;
            }
            // Repaints at once instead of waiting for the message loop.
            Refresh();
        }
    }
}
