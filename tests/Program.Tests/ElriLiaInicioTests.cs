/*
 * Drives the concentrator's start-up and menu against the WsLinearApi fixture: first-run
 * configuration, the status screen while the service is down, the running-process check, the
 * settings screen, the status monitor and the tray behaviour. Each test writes a minimal ini with
 * the fixture's route and company 1, and resets by reflection the statics Util and FrmMenu keep,
 * so each test starts from the same state. Screens are driven through Dialogo, whose callback
 * receives the form being shown, and through MensagemBox.Responde or RespostaAutomatica, which
 * answer message boxes. Privado's Invoca and Campo reach private handlers and fields.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ElriLia.Net;
using ElriLia.Net.Controller;
using ElriLia.Net.Forms;
using Microsoft.Win32;
using Xunit;
using static Program.Tests.Privado;
using Timer = System.Windows.Forms.Timer;

namespace Program.Tests
{
    public class ElriLiaInicioTests : IClassFixture<WsLinearApiFixture>, IDisposable
    {
        private readonly WsLinearApiFixture _api;
        /// <summary>
        /// The functions service from Setup, used here only to read and write ini keys.
        /// </summary>
        private readonly PellaRex.Net.Interface.IFuncoesController _library;

        public ElriLiaInicioTests(WsLinearApiFixture api)
        {
            _api = api;
            _api.Prepara(true, "parametro");
            _library = Setup.RecuperaServico<PellaRex.Net.Interface.IFuncoesController>();
            // The minimal ini: the running fixture's route and company 1, with no interval keys.
            File.WriteAllText(Util.ArquivoIniConcentrador, $"[Settings]\nRotaApi={_api.Rota}\nEmpresa=1\n");
            // Util caches the company list and the menu its last status in statics; each test starts anew.
            typeof(Util).GetField("_listaEmpresas", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            typeof(FrmMenu).GetField("_ultimoStatus", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
            Util.Me.RecuperaConfiguracoes(true);
        }

        /// <summary>
        /// Clears what TaldaRo.Setup holds after every test.
        /// </summary>
        public void Dispose() => TaldaRo.Setup.Clear();

        /// <summary>
        /// Returns the first button with exactly that caption anywhere in the form's tree, and
        /// throws when none matches.
        /// </summary>
        private static Button Botao(Control tela, string texto) => Todos(tela).OfType<Button>().First(b => b.Text == texto);

        /// <summary>
        /// Walks depth first, each control before its children, into every container; the "First
        /// TextBox/ComboBox" picks below therefore depend on Controls order.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> Todos(Control raiz) => raiz.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Todos(c)));

        [Fact]
        public void PrimeiraInicializacaoCriaIniPelasConfiguracoesIniciais()
        {
            // Without the ini, ValidaInicializacaoSistema asks whether to create it; the Yes
            // answer leads to FrmConfiguracoesIniciais, which the callback fills.
            File.Delete(Util.ArquivoIniConcentrador);
            using (MensagemBox.Responde(DialogResult.Yes, contendo: "Deseja criar agora?"))
            using (new Dialogo<FrmConfiguracoesIniciais>(tela =>
            {
                Todos(tela).OfType<TextBox>().First().Text = _api.Rota;
                Botao(tela, "Carregar empresas").PerformClick();
                var empresas = Todos(tela).OfType<ComboBox>().First();
                // Index 1 is the second company loaded, which the assertion below expects to be
                // saved as Empresa 2.
                empresas.SelectedIndex = 1;
                Botao(tela, "Gravar").PerformClick();
            }))
                Assert.True(Util.Me.ValidaInicializacaoSistema());
            Assert.Equal(_api.Rota, _library.RecuperaChaveIni(Util.ArquivoIniConcentrador, "RotaApi"));
            Assert.Equal("2", _library.RecuperaChaveIni(Util.ArquivoIniConcentrador, "Empresa"));

            // Once the company is -1, validation raises a message naming the key Empresa; it is
            // answered No, and the method returns false.
            _library.GravarChaveIni(Util.ArquivoIniConcentrador, "Empresa", "-1");
            using (MensagemBox.Responde(DialogResult.No, contendo: "Chave: Empresa"))
                Assert.False(Util.Me.ValidaInicializacaoSistema());
        }

        [Fact]
        public void StatusApiAguardaServicoOuSaida()
        {
            using (var tela = new FrmStatusApi())
            {
                // With the service up, ShowDialog returns without any help and AppFinalizado stays
                // false.
                tela.ShowDialog();
                Assert.False(tela.AppFinalizado);
            }

            // With the fixture stopped, the screen must stay open; finally restarts the fixture so
            // other tests still have a service.
            _api.Para();
            try
            {
                using (var tela = new FrmStatusApi())
                using (new Dialogo<FrmStatusApi>(aberta =>
                {
                    // Pumps messages for 3 s so the screen's own checks run and fail, then
                    // confirms the screen is still shown before pressing Sair.
                    var fim = DateTime.Now.AddSeconds(3);
                    while (DateTime.Now < fim) Application.DoEvents();
                    Assert.True(aberta.Visible);
                    Botao(aberta, "Sair").PerformClick();
                }))
                {
                    tela.ShowDialog();
                    // Leaving through Sair is what sets AppFinalizado.
                    Assert.True(tela.AppFinalizado);
                }
            }
            finally { _api.Inicia(); }
        }

        [Fact]
        public void InicioIgnoraProcessoMonoQueTerminou()
        {
            // A mono process that has ended but is still listed: a zombie, as its parent (sleep) never reaps it. It starts a
            // second late, so that it can't end while sh, which would reap it, is still there.
            var inicio = new System.Diagnostics.ProcessStartInfo("sh", "-c \"(sleep 1; exec /usr/bin/mono-sgen --version >/dev/null) & echo $!; exec sleep 30\"") { UseShellExecute = false, RedirectStandardOutput = true };
            using (var pai = System.Diagnostics.Process.Start(inicio))
            using (var mensagens = new RespostaAutomatica())
                try
                {
                    // The first output line is the background child's pid; its /proc stat line
                    // shows state Z once it has become a zombie.
                    var estado = $"/proc/{pai.StandardOutput.ReadLine()}/stat";
                    while (!File.ReadAllText(estado).Contains(") Z ")) System.Threading.Thread.Sleep(50);
                    // VerificaSistemaExecucao must not count that ended process: it returns true,
                    // and no message is raised.
                    Assert.True(Util.Me.VerificaSistemaExecucao());
                    Assert.Empty(mensagens.Mensagens);
                }
                finally { pai.Kill(); }
        }

        [Fact]
        public void ConfiguracoesGravamIntervaloEmpresaEIniciaComWindows()
        {
            // The per-user Run key under HKCU, where IniciarComWindows adds and removes its entry.
            const string run = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
            // Company 2's labels and loads run every 30 s; the settings set 70.
            _api.Executa("insert into parametro (pr_chave, empresa, pr_valor) values ('ETIQUETA_IMPRESSAO_REMOTA', 2, 'SIM'), ('EXP_TIPO', 2, '3')");
            // Company 2 with TempoAtualizacao 30; the reload and StartApisAutomatico start both
            // jobs with that value before the screen changes it.
            File.WriteAllText(Util.ArquivoIniConcentrador, $"[Settings]\nRotaApi={_api.Rota}\nEmpresa=2\nTempoAtualizacao=30\n");
            Repositorio.Clear();
            Util.Me.RecuperaConfiguracoes(true);
            Util.StartApisAutomatico();
            // Held before the screen runs, so that its timer can be checked and stopped
            // afterwards.
            var cargas = (DistribuicaoCargaController)Repositorio.DistribuicaoCargaController;
            using (var menu = new FrmMenu())
            using (new Dialogo<FrmConfiguracoes>(tela =>
            {
                var rota = Todos(tela).OfType<TextBox>().First();
                var empresas = Todos(tela).OfType<ComboBox>().First();
                // A route that does not answer lists no company, and says so.
                rota.Text = _api.Rota + "naoexiste/";
                using (MensagemBox.Responde(DialogResult.OK, contendo: "Sem comunicação"))
                    Botao(tela, "Carregar empresas").PerformClick();
                // The failed load must leave the company combo with no items.
                Assert.Empty(empresas.Items);
                rota.Text = _api.Rota;
                Botao(tela, "Carregar empresas").PerformClick();
                // 70 in the first NumericUpDown is saved as TempoAtualizacao; the asserts below
                // expect 70 × 1000 = 70000 ms on both timers.
                Todos(tela).OfType<NumericUpDown>().First().Value = 70;
                empresas.SelectedIndex = 1;
                // The first CheckBox is the start-with-Windows option; checking it is what creates
                // the Run entry checked below.
                Todos(tela).OfType<CheckBox>().First().Checked = true;
                Botao(tela, "Gravar").PerformClick();
            }))
                Invoca(menu, "configuraçõesToolStripMenuItem_Click");
            try
            {
                Assert.Equal("70", _library.RecuperaChaveIni(Util.ArquivoIniConcentrador, "TempoAtualizacao"));
                Assert.Equal("2", _library.RecuperaChaveIni(Util.ArquivoIniConcentrador, "Empresa"));
                // The running jobs take the new interval.
                Assert.Equal(70000, FilaEtiquetaController._timerMonitoraFilaEtiqueta.Interval);
                Assert.Equal(70000, cargas._timerMonitoraCargas.Interval);
                using (var chave = Registry.CurrentUser.OpenSubKey(run))
                    Assert.Equal("\"" + Application.ExecutablePath + "\"", chave.GetValue("LConcentrador-11444777000161"));
                // Passing false removes the entry, which the next read confirms.
                Util.Me.IniciarComWindows(false);
                using (var chave = Registry.CurrentUser.OpenSubKey(run))
                    Assert.Null(chave.GetValue("LConcentrador-11444777000161"));
            }
            finally
            {
                // Repeated in finally, so a failing assert leaves no Run entry and no running
                // timers for other tests.
                Util.Me.IniciarComWindows(false);
                Util.StopTimer(ref FilaEtiquetaController._timerMonitoraFilaEtiqueta);
                Util.StopTimer(ref cargas._timerMonitoraCargas);
            }
        }

        [Fact]
        public void MonitorDeStatusFicaVermelhoSemServicoEVerdeNaVolta()
        {
            using (var menu = new FrmMenu())
            {
                // The status label is a private field; VerificaStatusApi is called directly
                // instead of waiting for the menu's own schedule.
                var status = (ToolStripItem)menu.GetType().GetField("toolStatusApi", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(menu);
                menu.GetType().GetMethod("VerificaStatusApi", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, null);
                Assert.Equal("Api Conectada", status.Text);
                _api.Para();
                try
                {
                    menu.GetType().GetMethod("VerificaStatusApi", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, null);
                    Assert.Equal("Api Desconectada", status.Text);
                    // With the service down, the menu's background turns IndianRed.
                    Assert.Equal(System.Drawing.Color.IndianRed, menu.BackColor);
                }
                finally { _api.Inicia(); }
                // After the restart, the same call brings back the text and a green background.
                menu.GetType().GetMethod("VerificaStatusApi", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, null);
                Assert.Equal("Api Conectada", status.Text);
                Assert.Equal(System.Drawing.Color.Green, menu.BackColor);
            }
        }

        [Fact]
        public void MenuFazSuaVerificacaoDeStatusAoSerCriado()
        {
            // A service whose status takes 1.5 s to answer: the menu is shown with its check done.
            var lento = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            lento.Start();
            System.Threading.Tasks.Task.Run(() =>
            {
                using (var cliente = lento.AcceptTcpClient())
                using (var fluxo = cliente.GetStream())
                {
                    var pedido = new StreamReader(fluxo);
                    // Reads the request up to the blank line after the headers, then holds the
                    // reply for 1.5 s.
                    while (pedido.ReadLine() != "") { }
                    System.Threading.Thread.Sleep(1500);
                    // A minimal HTTP/1.1 reply whose body is the four bytes true; Connection:
                    // close ends the exchange.
                    var texto = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 4\r\nConnection: close\r\n\r\ntrue");
                    fluxo.Write(texto, 0, texto.Length);
                }
            });
            // Points the library's base address at the slow listener; finally puts the fixture's
            // route back.
            PellaRex.Net.Repositorio.UriStandart = $"http://127.0.0.1:{((System.Net.IPEndPoint)lento.LocalEndpoint).Port}/";
            try
            {
                // The label must already read Api Conectada right after construction, so the
                // constructor has to wait for the slow answer.
                using (var menu = new FrmMenu())
                    Assert.Equal("Api Conectada", Campo<ToolStripItem>(menu, "toolStatusApi").Text);
            }
            finally
            {
                PellaRex.Net.Repositorio.UriStandart = _api.Rota;
                lento.Stop();
            }
        }

        [Fact]
        public void MenuAtualizaListasMinimizaRestauraESai()
        {
            // Show followed by DoEvents creates the handle and runs the form's load before any
            // handler is invoked.
            var menu = new FrmMenu();
            menu.Show();
            Application.DoEvents();
            // An empty list is set so that the refresh can be seen to clear it to null.
            Repositorio.ListaParametros = new System.Collections.Generic.List<ElriLia.Net.Models.MParametro>();
            // Two answers are queued: Yes to the confirmation question and OK to the completion
            // notice.
            using (MensagemBox.Responde(DialogResult.Yes, contendo: "listas estáticas"))
            using (MensagemBox.Responde(DialogResult.OK, contendo: "Listas atualizadas"))
                Invoca(menu, "atualizaListasEstáticasToolStripMenuItem_Click");
            Assert.Null(Repositorio.ListaParametros);

            // The user's close minimises to the tray instead of closing.
            var fechando = new FormClosingEventArgs(CloseReason.UserClosing, false);
            // A UserClosing close is cancelled and the form leaves the taskbar.
            menu.GetType().GetMethod("FrmMenu_FormClosing", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, new object[] { menu, fechando });
            Assert.True(fechando.Cancel);
            Assert.False(menu.ShowInTaskbar);
            // Restoring brings back the normal window state and the taskbar entry.
            Invoca(menu, "restaurarMoniToolStripMenuItem_Click");
            Assert.Equal(FormWindowState.Normal, menu.WindowState);
            Assert.True(menu.ShowInTaskbar);

            // As in Program.Main, the menu runs the message loop; leaving through the menu ends it,
            // so Run returns.
            var sair = new Timer { Interval = 100 };
            // The tick only fires once Run's loop is going; it stops itself so the exit runs once,
            // and answers Yes to the exit question.
            sair.Tick += (s, e) =>
            {
                sair.Stop();
                using (MensagemBox.Responde(DialogResult.Yes, contendo: "Deseja sair"))
                    Invoca(menu, "fecharToolStripMenuItem_Click");
            };
            sair.Start();
            // Run blocks until the exit handler ends the loop; if the handler did not end it, the
            // test would hang here.
            Application.Run(menu);
            menu.Dispose();
        }
    }
}
