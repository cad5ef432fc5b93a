/*
 * The main window stays alive in the system tray, watches the API connection and opens the other
 * screens. The constructor builds the tray icon around the context menu, gets the functions
 * controller, shows the API route and runs one status check. Load then reloads the selected
 * company and either hands off to the update routine and stops there, or starts the APIs, the
 * status timer on a separate thread and the automatic update timer. A user close only minimizes to
 * the tray, and the confirmed exit path removes the icon, thread and timer. Status checks run on
 * the UI thread, repaint only when the status flips, and share a failure counter that spaces out
 * disconnection notices.
 */
using PellaRex.Net;
using PellaRex.Net.Controller;
using static PellaRex.Net.Enums;
using PellaRex.Net.Interface;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using static PellaRex.Net.Controller.FuncoesController;

namespace ElriLia.Net.Forms
{
    public partial class FrmMenu : Form
    {
        /// <summary>
        /// Tray icon, hidden until the window is minimized and disposed only on the confirmed exit.
        /// </summary>
        readonly NotifyIcon _notifyIcon = null;
        readonly IFuncoesController _funcoesController;
        /// <summary>
        /// Result of the previous check. It starts false, matching the designer's red "Api
        /// Desconectada" label, so a first failed check leaves the label alone and only a first
        /// success repaints it.
        /// </summary>
        static bool _ultimoStatus;
        static System.Timers.Timer _timerMonitoraApi;
        /// <summary>
        /// Consecutive failed checks since the last notice. Any successful check resets it to 0.
        /// </summary>
        static int _quantidadeFalhasApi;
        Thread _trTimer;
        /// <summary>
        /// Static like the status fields above, so every FrmMenu instance shares these values.
        /// </summary>
        static bool _load;

        /// <summary>
        /// Inicia as telas necessárias, instancia classes para utilização no decorrer do código do sistema
        /// </summary>
        public FrmMenu()
        {
            InitializeComponent();
            _notifyIcon = new NotifyIcon { ContextMenuStrip = MenuContexto };
            // Resolved once and reused for message boxes, fonts, the machine name and the update
            // check.
            _funcoesController = TaldaRo.Setup.RecuperaServico<IFuncoesController>();
            toolRotaApi.Text = Util.Me.RecuperaConfiguracoes(false).RotaApi;
            // One status check, on this (the UI) thread, before the form is shown; Load starts the
            // 60 s monitor.
            VerificaStatusApi();
        }

        /// <summary>
        /// Refreshes the company label in the status bar and the tray tooltip. It runs from Load
        /// and after each dialog that can change settings.
        /// </summary>
        void CarregaDadosLoad()
        {
            // The first call passes true and its result is discarded; the later reads pass false.
            Util.Me.RecuperaConfiguracoes(true);
            toolEmpresa.Text = Util.Me.RecuperaConfiguracoes(false).EmpresaSelecionada.DescricaoEmpresa;
            // A company code of -1 leaves the tooltip as it was.
            if (Util.Me.RecuperaConfiguracoes(false).EmpresaSelecionada.Emp_Codigo != -1)
            {
                string descricao = toolEmpresa.Text;
                // The tooltip is "LM-E|" plus at most 50 characters. A 70-character description
                // gives 55 characters, within NotifyIcon's 63-character limit.
                if (descricao.Length > 50)
                {
                    descricao = descricao.Substring(0, 50);
                }
                _notifyIcon.Text = "LM-E|" + descricao;
            }
        }

        private void monitorEtiquetasToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var frm = new FrmMonitorEtiquetas())
            {
                frm.ShowDialog();
            }
            // Reloads after the modal dialog closes, so changes made there reach the status bar
            // and the tooltip.
            CarregaDadosLoad();
        }

        private void FrmMenu_Load(object sender, EventArgs e)
        {
            _funcoesController.Fontes(this, Util.RecuperaVersaoSistema());
            CarregaDadosLoad();

            // The update check is skipped on the machine named PC-DEV01 (any letter case) and when
            // the updater file is missing. Otherwise the controller decides, using the API route,
            // the solution id and this assembly's version.
            if (!string.Equals(_funcoesController.RecuperaNomeComputador(), "PC-DEV01", StringComparison.OrdinalIgnoreCase) &&
                File.Exists(Util.AppPathLinearLiveUpdate) &&
                _funcoesController.VerificaAtualizacaoLinearLiveUpdateExibeForm(Util.Me.RecuperaConfiguracoes(false).RotaApi,
                                                                                Util.IdSolucao,
                                                                                Assembly.GetExecutingAssembly().GetName().Version.ToString()))
            {
                // After handing off to the update, Load returns without starting the APIs, the
                // status timer or the automatic update timer, so _trTimer stays null.
                Util.Me.VerificaAtualizacao();
                return;
            }
            Util.StartApisAutomatico();
            _load = true;
            // This thread only sets up the timer; the checks themselves come from its Elapsed
            // handler.
            _trTimer = new Thread(StartTimerStatusApi);
            _trTimer.Start();
            Util.Me.StartTimerAtualizacaoAutomatica();
        }

        void RestaurarTela()
        {
            _notifyIcon.Visible = false;
            WindowState = FormWindowState.Normal;
            ShowInTaskbar = true;
            // Under Mono the ShowInTaskbar changes make the child windows anew, stacked in reverse
            // (the picture boxes over the tool strip and the site link); this puts back their order.
            for (int i = 0; i < Controls.Count; i++)
                Controls[Controls.Count - 1].BringToFront();
            VerificaStatusApi();
        }

        private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            RestaurarTela();
        }

        private void FrmMenu_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user close is cancelled and turned into a minimize. Closes from
            // Application.Exit and other reasons go through. The minimize raises Resize, which
            // shows the tray icon.
            if (e.CloseReason.Equals(CloseReason.UserClosing))
            {
                e.Cancel = true;
                WindowState = FormWindowState.Minimized;
                ShowInTaskbar = false;
            }
        }

        private void restaurarMoniToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RestaurarTela();
        }

        private void fecharToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // If the user declines, nothing is torn down and the application keeps running.
            if (!_funcoesController.MsgBox("Deseja sair do ElriLia.Net?"))
            {
                return;
            }

            // The status timer is stopped before Application.Exit. Exit then closes the form with
            // a non-user reason, which FormClosing lets through.
            _notifyIcon.Dispose();
            _trTimer?.Abort(); // not made when the load went to an update
            StopTimerStatusApi();
            Application.Exit();
        }

        private void FrmMenu_Resize(object sender, EventArgs e)
        {
            // Reached both from the window's minimize button and from FormClosing. The 500 is the
            // balloon timeout in milliseconds.
            if (WindowState.Equals(FormWindowState.Minimized))
            {
                _notifyIcon.Visible = true;
                _notifyIcon.ShowBalloonTip(500, "ElriLia.Net", "O sistema ElriLia.Net ficará ativo na bandeja.",
                    ToolTipIcon.Info);
                ShowInTaskbar = false;
            }
        }

        private void sairToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu exit and the toolbar exit share the same confirmation and teardown.
            fecharToolStripMenuItem_Click(sender, e);
        }

        private void configuraçõesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var frm = new FrmConfiguracoes())
            {
                frm.ShowDialog();
                // Runs whatever the dialog result. The cached lists are cleared before settings
                // are reloaded and the APIs restarted, so nothing cached under the old settings is
                // kept.
                Repositorio.Clear();
                CarregaDadosLoad();
                Util.StartApisAutomatico();
            }
        }

        /// <summary>
        /// The interval depends on _load: Load sets it first and so gets 60 s (the constructor makes
        /// its one check itself, without a timer).
        /// </summary>
        private void StartTimerStatusApi()
        {
            int intervalo = _load ? 60000 : 1;//primeira vez 1ms, senão monitora de 60 segundos em 60 segundos
            // The field is passed by ref, so Util.StartTimer can set the static field that
            // StopTimerStatusApi later hands back.
            Util.StartTimer(ref _timerMonitoraApi, intervalo, ElapsedEventHandlerStatusApi);
        }

        private void StopTimerStatusApi()
        {
            Util.StopTimer(ref _timerMonitoraApi);
        }

        void ElapsedEventHandlerStatusApi(object sender, EventArgs e)
        {
            VerificaStatusApi();
        }

        /// <summary>
        /// Used to re-enter VerificaStatusApi on the UI thread.
        /// </summary>
        delegate void _timerDelegate();
        void VerificaStatusApi()
        {
            // Timer callbacks can arrive off the UI thread. Invoke waits until the UI thread has
            // run the check before this call returns.
            if (InvokeRequired)
            {
                Invoke(new _timerDelegate(VerificaStatusApi));
                return;
            }
            bool statusApi = Util.Me.RecuperaStatusApi(true, true);
            if (statusApi)
            {
                // The tray icon is set on every check. The label, its image and the form's back
                // color change only when the status differs from the previous check.
                _notifyIcon.Icon = Properties.Resources.AlogoLinear16;
                if (_ultimoStatus != statusApi)
                {
                    toolStatusApi.Text = "Api Conectada";
                    toolStatusApi.ForeColor = Color.Green;
                    toolStatusApi.Image = Properties.Resources.apiConectada.ToBitmap();
                    BackColor = Color.Green;
                }
                _quantidadeFalhasApi = 0;
            }
            else
            {
                _notifyIcon.Icon = Properties.Resources.AlogoLinear16Desconectado;
                if (_ultimoStatus != statusApi)
                {
                    toolStatusApi.Text = "Api Desconectada";
                    toolStatusApi.Image = Properties.Resources.apiDesconectad.ToBitmap();
                    toolStatusApi.ForeColor = Color.IndianRed;
                    BackColor = Color.IndianRed;
                }
                // Trace: the first failed check notifies and the count becomes 1. Checks counting
                // up to 60 stay silent, the next one resets the count to 0, and the one after
                // notifies again. So notices fall on failed checks 1, 62, 123 and so on, about
                // hourly at the 60 s interval.
                if (_quantidadeFalhasApi == 0)
                {
                    Util.Me.NotificaApiDesconectada();
                }
                if (_quantidadeFalhasApi == 60)// notifica a cada hora que a api não estiver conectada sem necessitar na tela do sistema abrir uma mensagem notificando
                {
                    _quantidadeFalhasApi = 0;
                }
                else
                {
                    _quantidadeFalhasApi += 1;
                }
            }
            _ultimoStatus = statusApi;
        }

        private void lblSiteLinear_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the label's own text as the target, through the shell.
            System.Diagnostics.Process.Start(lblSiteLinear.Text);
        }

        private void ToolSair_Click(object sender, EventArgs e)
        {
            fecharToolStripMenuItem_Click(sender, e);
        }

        private void ToolMonitorEtiqutas_Click(object sender, EventArgs e)
        {
            monitorEtiquetasToolStripMenuItem_Click(sender, e);
        }

        private void gerenciamentoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // EXP_TIPO is read for the selected company. Only types 3 or 4 mean the PDV loads run
            // here; any other value gives an error message instead of the status.
            var tipoExportacao = Util.Me.RecuperarParametro<int>("EXP_TIPO",
                                                                 Util.Me.RecuperaConfiguracoes(false).EmpresaSelecionada.Emp_Codigo);
            StringBuilder sb = new StringBuilder();
            var tipoMensagem = TipoMensagem.Informacao;
            if (tipoExportacao != (int)Controller.DistribuicaoCargaController.EnuTipoCargas.Tipo3 && tipoExportacao != (int)Controller.DistribuicaoCargaController.EnuTipoCargas.Tipo4)
            {
                tipoMensagem = TipoMensagem.Erro;
                sb.Append("O parâmetro EXP_TIPO não está configurado com tipo(s) 3 ou 4 para empresa/filial selecionada, " +
                          "portanto o processo das cargas do pdv não são feitas através do ElriLia.");
            }
            else
            {
                sb.Append("Processo executando automaticamente!");
                sb.Append(Environment.NewLine);
                // Year 1 is the default DateTime value, meaning no verification has been recorded
                // yet.
                if (Repositorio.DataHoraUltimaAtualizacaoCargas.Year == 1)
                {
                    sb.Append("Última Verificação: Ainda não houve verificação.");
                }
                else
                {
                    sb.Append($"Última Verificação: {Repositorio.DataHoraUltimaAtualizacaoCargas:dd/MM/yy HH:mm:ss}");
                }
                sb.Append(Environment.NewLine);
                // The same default-value test, this time for the last execution.
                if (Repositorio.DataHoraUltimaExecucaoCargas.Year == 1)
                {
                    sb.Append("\nÚltima Execução: Ainda não houve execução.");
                }
                else
                {
                    sb.Append($"\nÚltima Execução: {Repositorio.DataHoraUltimaExecucaoCargas:dd/MM/yy HH:mm:ss}");
                }
            }

            _funcoesController.MsgBox(sb.ToString(), tipoMensagem);
        }

        private void ToolCargasPdv_Click(object sender, EventArgs e)
        {
            gerenciamentoToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// The toolbar button and the context-menu entry both take the full settings path,
        /// including the cache clear and the API restart.
        /// </summary>
        private void ToolParametros_Click(object sender, EventArgs e)
        {
            configuraçõesToolStripMenuItem_Click(sender, e);
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            configuraçõesToolStripMenuItem_Click(sender, e);
        }

        private void ToolIntegracaoArquivos_Click(object sender, EventArgs e)
        {
            try
            {
                // Either list being null raises an exception. The catch below shows it the same
                // way as any failure from the dialog itself.
                if (Repositorio.ListaIntegracaoArquivos == null ||
                    Repositorio.ListaIntegracaoArquivosDiretorios == null)
                {
                    throw new PellaRexNetExeption("O módulo solicitando ainda não está disponível, favor atualizar o sistema.");
                }

                using (var frm = new FrmMonitorArquivosIntegracao())
                {
                    frm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                PellaRexNetExeption.ShowException(ex, MethodBase.GetCurrentMethod());
            }
        }

        private void atualizaListasEstáticasToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!_funcoesController.MsgBox("Deseja atualizar as listas estáticas do sistema?\nApós alguma configuração, é o ideal atualizar para o sistema reconhecer a(s) nova(s) informação(ões)."))
            {
                return;
            }
            // Lists are cleared only after the user confirms. The APIs are restarted once the
            // success message call returns.
            Repositorio.Clear();
            _funcoesController.MsgBox("Listas atualizadas com sucesso.", TipoMensagem.Informacao, null, 10);
            Util.StartApisAutomatico();
        }
    }
}
