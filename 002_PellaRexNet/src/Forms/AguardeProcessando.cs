/*
 * Builds a fixed-size, topmost wait window with no control box whose one label fills the form. The
 * label shows the custom message, or the description of the wait type when that message is null or
 * empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using static PellaRex.Net.Enums;

namespace PellaRex.Net.Forms
{
    /// <summary>
    /// Wait screen shown by InternalAguarde: the description of the TipoMensagemAguarde, or the
    /// custom message, centred over the parent.
    /// </summary>
    public class AguardeProcessando : Form
    {
        private readonly Label lblMensagem;

        public AguardeProcessando(Form parent, TipoMensagemAguarde tipo_, string mensagemCustomizada)
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            Size = new Size(360, 90);
            Text = "Aguarde ...";
            StartPosition = parent == null ? FormStartPosition.CenterScreen : FormStartPosition.Manual;
            // With a parent, the window is centred on it by hand. For example, a parent at Left
            // 100 and Width 800 gives x = 100 + (800 - 360) / 2 = 320.
            if (parent != null)
                Location = new Point(parent.Left + (parent.Width - Width) / 2, parent.Top + (parent.Height - Height) / 2);
            lblMensagem = new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Text = string.IsNullOrEmpty(mensagemCustomizada) ? PellaRexNet.Me.Library.GetDescricaoEnum(tipo_) : mensagemCustomizada
            };
            Controls.Add(lblMensagem);
            Cursor = Cursors.WaitCursor;
        }
    }
}
