/*
 * A WinForms timer calls VerificaApi on the UI thread every 2000 ms, after a first check when the
 * form is shown. The _verificando flag keeps a slow check from overlapping the next tick, a
 * successful check clears AppFinalizado before closing, and FormClosed stops the timer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElriLia.Net.Forms
{
    /// <summary>
    /// Aguarda a WsLinearApi responder antes de abrir o menu. Fecha sozinho quando a api responde;
    /// Sair (ou fechar a janela) encerra o sistema com AppFinalizado.
    /// </summary>
    public class FrmStatusApi : Form
    {
        private readonly Timer _timer = new Timer { Interval = 2000 };
        private readonly Label lblStatus = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        private bool _verificando;
        private bool _apiConectada;

        /// <summary>
        /// Starts true, so only a successful check sets it to false; the caller reads it after the
        /// dialog returns.
        /// </summary>
        public bool AppFinalizado { get; private set; } = true;

        private async void VerificaApi()
        {
            // A tick that comes while the previous await is still pending is skipped.
            if (_verificando) return;
            _verificando = true;
            _apiConectada = await Util.Me.RecuperaStatusApiAsync();
            _verificando = false;
            // IsDisposed guards against closing a form that was already closed while the await was
            // pending.
            if (_apiConectada && !IsDisposed)
            {
                AppFinalizado = false;
                Close();
            }
        }

        public FrmStatusApi()
        {
            Text = "ElriLia.Net - WsLinearApi";
            Icon = Properties.Resources.AlogoLinear16Desconectado;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            Size = new Size(420, 150);
            lblStatus.Text = $"Aguardando comunicação com a WsLinearApi...\n{Util.Me.RecuperaConfiguracoes(false).RotaApi}";
            var btnSair = new Button { Text = "Sair", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            Controls.Add(lblStatus);
            Controls.Add(btnSair);
            CancelButton = btnSair;
            _timer.Tick += (s, e) => VerificaApi();
            // Checks once on Shown, so a service that is already up closes the form without
            // waiting two seconds.
            Shown += (s, e) => { VerificaApi(); _timer.Start(); };
            FormClosed += (s, e) => _timer.Stop();
        }
    }
}
