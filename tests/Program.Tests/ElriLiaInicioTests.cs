using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ElriLia.Net;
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
        private readonly PellaRex.Net.Interface.IFuncoesController _library;

        public ElriLiaInicioTests(WsLinearApiFixture api)
        {
            _api = api;
            _api.Prepara(true);
            _library = Setup.RecuperaServico<PellaRex.Net.Interface.IFuncoesController>();
            File.WriteAllText(Util.ArquivoIniConcentrador, $"[Settings]\nRotaApi={_api.Rota}\nEmpresa=1\n");
            // Util caches the company list and the menu its last status in statics; each test starts anew.
            typeof(Util).GetField("_listaEmpresas", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            typeof(FrmMenu).GetField("_ultimoStatus", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
            Util.Me.RecuperaConfiguracoes(true);
        }

        public void Dispose() => TaldaRo.Setup.Clear();

        private static Button Botao(Control tela, string texto) => Todos(tela).OfType<Button>().First(b => b.Text == texto);

        private static System.Collections.Generic.IEnumerable<Control> Todos(Control raiz) => raiz.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Todos(c)));

        [Fact]
        public void PrimeiraInicializacaoCriaIniPelasConfiguracoesIniciais()
        {
            File.Delete(Util.ArquivoIniConcentrador);
            using (MensagemBox.Responde(DialogResult.Yes, contendo: "Deseja criar agora?"))
            using (new Dialogo<FrmConfiguracoesIniciais>(tela =>
            {
                Todos(tela).OfType<TextBox>().First().Text = _api.Rota;
                Botao(tela, "Carregar empresas").PerformClick();
                var empresas = Todos(tela).OfType<ComboBox>().First();
                empresas.SelectedIndex = 1;
                Botao(tela, "Gravar").PerformClick();
            }))
                Assert.True(Util.Me.ValidaInicializacaoSistema());
            Assert.Equal(_api.Rota, _library.RecuperaChaveIni(Util.ArquivoIniConcentrador, "RotaApi"));
            Assert.Equal("2", _library.RecuperaChaveIni(Util.ArquivoIniConcentrador, "Empresa"));

            _library.GravarChaveIni(Util.ArquivoIniConcentrador, "Empresa", "-1");
            using (MensagemBox.Responde(DialogResult.No, contendo: "Chave: Empresa"))
                Assert.False(Util.Me.ValidaInicializacaoSistema());
        }

        [Fact]
        public void StatusApiAguardaServicoOuSaida()
        {
            using (var tela = new FrmStatusApi())
            {
                tela.ShowDialog();
                Assert.False(tela.AppFinalizado);
            }

            _api.Para();
            try
            {
                using (var tela = new FrmStatusApi())
                using (new Dialogo<FrmStatusApi>(aberta =>
                {
                    var fim = DateTime.Now.AddSeconds(3);
                    while (DateTime.Now < fim) Application.DoEvents();
                    Assert.True(aberta.Visible);
                    Botao(aberta, "Sair").PerformClick();
                }))
                {
                    tela.ShowDialog();
                    Assert.True(tela.AppFinalizado);
                }
            }
            finally { _api.Inicia(); }
        }

        [Fact]
        public void ConfiguracoesGravamIntervaloEmpresaEIniciaComWindows()
        {
            const string run = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
            using (var menu = new FrmMenu())
            using (new Dialogo<FrmConfiguracoes>(tela =>
            {
                Todos(tela).OfType<NumericUpDown>().First().Value = 7;
                Todos(tela).OfType<ComboBox>().First().SelectedIndex = 1;
                Todos(tela).OfType<CheckBox>().First().Checked = true;
                Botao(tela, "Gravar").PerformClick();
            }))
                Invoca(menu, "configuraçõesToolStripMenuItem_Click");
            try
            {
                Assert.Equal("7", _library.RecuperaChaveIni(Util.ArquivoIniConcentrador, "TempoAtualizacao"));
                Assert.Equal("2", _library.RecuperaChaveIni(Util.ArquivoIniConcentrador, "Empresa"));
                Assert.Equal(7000, Util.Me.RecuperaConfiguracoes().TempoAtualizacaoEtiquetasSegundos);
                using (var chave = Registry.CurrentUser.OpenSubKey(run))
                    Assert.Equal("\"" + Application.ExecutablePath + "\"", chave.GetValue("LConcentrador-11444777000161"));
                Util.Me.IniciarComWindows(false);
                using (var chave = Registry.CurrentUser.OpenSubKey(run))
                    Assert.Null(chave.GetValue("LConcentrador-11444777000161"));
            }
            finally { Util.Me.IniciarComWindows(false); }
        }

        [Fact]
        public void MonitorDeStatusFicaVermelhoSemServicoEVerdeNaVolta()
        {
            using (var menu = new FrmMenu())
            {
                var status = (ToolStripItem)menu.GetType().GetField("toolStatusApi", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(menu);
                menu.GetType().GetMethod("VerificaStatusApi", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, null);
                Assert.Equal("Api Conectada", status.Text);
                _api.Para();
                try
                {
                    menu.GetType().GetMethod("VerificaStatusApi", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, null);
                    Assert.Equal("Api Desconectada", status.Text);
                    Assert.Equal(System.Drawing.Color.IndianRed, menu.BackColor);
                }
                finally { _api.Inicia(); }
                menu.GetType().GetMethod("VerificaStatusApi", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, null);
                Assert.Equal("Api Conectada", status.Text);
                Assert.Equal(System.Drawing.Color.Green, menu.BackColor);
            }
        }

        [Fact]
        public void MenuAtualizaListasMinimizaRestauraESai()
        {
            var menu = new FrmMenu();
            menu.Show();
            Application.DoEvents();
            Repositorio.ListaParametros = new System.Collections.Generic.List<ElriLia.Net.Models.MParametro>();
            using (MensagemBox.Responde(DialogResult.Yes, contendo: "listas estáticas"))
            using (MensagemBox.Responde(DialogResult.OK, contendo: "Listas atualizadas"))
                Invoca(menu, "atualizaListasEstáticasToolStripMenuItem_Click");
            Assert.Null(Repositorio.ListaParametros);

            // The user's close minimises to the tray instead of closing.
            var fechando = new FormClosingEventArgs(CloseReason.UserClosing, false);
            menu.GetType().GetMethod("FrmMenu_FormClosing", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, new object[] { menu, fechando });
            Assert.True(fechando.Cancel);
            Assert.False(menu.ShowInTaskbar);
            Invoca(menu, "restaurarMoniToolStripMenuItem_Click");
            Assert.Equal(FormWindowState.Normal, menu.WindowState);
            Assert.True(menu.ShowInTaskbar);

            // As in Program.Main, the menu runs the message loop; leaving through the menu ends it,
            // so Run returns.
            var sair = new Timer { Interval = 100 };
            sair.Tick += (s, e) =>
            {
                sair.Stop();
                using (MensagemBox.Responde(DialogResult.Yes, contendo: "Deseja sair"))
                    Invoca(menu, "fecharToolStripMenuItem_Click");
            };
            sair.Start();
            Application.Run(menu);
            menu.Dispose();
        }
    }
}
