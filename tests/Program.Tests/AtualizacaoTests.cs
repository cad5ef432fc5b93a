using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ElriLia.Net;
using ElriLia.Net.Forms;
using Xunit;
using static Program.Tests.Privado;

namespace Program.Tests
{
    /// <summary>The update check against WsLinearApi and the updater's run (stubs/LinearLiveUpdate) from the menu's load and Util's timer.</summary>
    public class AtualizacaoTests : IClassFixture<WsLinearApiFixture>, IDisposable
    {
        /// <summary>
        /// Climbs five folders from the test output to the updater stub's build output; if it is
        /// not built there, File.Copy in the constructor throws.
        /// </summary>
        private static readonly string Atualizador = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "stubs", "LinearLiveUpdate", "bin", "Debug", "net48", "Linear.Live.Update.Net.exe"));
        private static readonly string Registro = Path.Combine(Path.GetDirectoryName(Util.AppPathLinearLiveUpdate), "Linear.Live.Update.Net.log");
        private readonly WsLinearApiFixture _api;
        private readonly FrmMenu _menu;

        public AtualizacaoTests(WsLinearApiFixture api)
        {
            _api = api;
            _api.Prepara(false, "atualizacao_versao");
            // Written before RecuperaConfiguracoes(true) below, so the reload reads this route and
            // Empresa 1.
            File.WriteAllText(Util.ArquivoIniConcentrador, $"[Settings]\nRotaApi={_api.Rota}\nEmpresa=1\n");
            // The company list, the updater's once-per-process flag and its timer are statics: each test starts anew.
            Estatico(typeof(Util), "_listaEmpresas", null);
            Estatico(typeof(Util), "_atualizandoVersao", false);
            Estatico(typeof(Util), "_timerAtualizacaoApp", null);
            File.Copy(Atualizador, Util.AppPathLinearLiveUpdate, true);
            File.Delete(Registro);
            Util.Me.RecuperaConfiguracoes(true);
            _menu = new FrmMenu();
        }

        /// <summary>
        /// Waits for the menu's _trTimer thread before stopping timers and clearing statics, so the
        /// next test's constructor finds nothing still running.
        /// </summary>
        public void Dispose()
        {
            ((Thread)typeof(FrmMenu).GetField("_trTimer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_menu))?.Join();
            typeof(FrmMenu).GetMethod("StopTimerStatusApi", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_menu, null);
            Estatico(typeof(FrmMenu), "_load", false);
            ((System.Timers.Timer)typeof(Util).GetField("_timerAtualizacaoApp", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))?.Dispose();
            Estatico(typeof(Util), "_timerAtualizacaoApp", null);
            _menu.Dispose();
            File.Delete(Util.AppPathLinearLiveUpdate);
            File.Delete(Registro);
            TaldaRo.Setup.Clear();
        }

        private static void Estatico(Type tipo, string campo, object valor) => tipo.GetField(campo, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, valor);

        /// <summary>
        /// Matched as a substring of the updater's log, including the trailing semicolon; 34 is the
        /// solution id the tests' rows use.
        /// </summary>
        private static string Esperado => $"1 argument(s){Environment.NewLine}  [0] --download_e_Atualizacao;{Util.Me.RecuperaConfiguracoes().RotaApi};34;{Application.ExecutablePath};{Process.GetCurrentProcess().Id};";

        private void Carrega() => typeof(FrmMenu).GetMethod("FrmMenu_Load", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_menu, new object[] { _menu, EventArgs.Empty });

        /// <summary>Loads the menu, answering No to an offer if one comes, and checks that none came.</summary>
        private void CarregaSemOferta()
        {
            var oferta = MensagemBox.Responde(DialogResult.No, contendo: "Deseja atualizar agora?");
            Carrega();
            // Assert.Throws needs exactly Exception, so this passes only when Dispose throws a
            // plain Exception, which marks the prepared answer as never used.
            Assert.Throws<Exception>(() => oferta.Dispose());
        }

        [Fact]
        public void NovaVersaoOfereceEExecutaAtualizador()
        {
            _api.Executa("insert into atualizacao_versao (id_solucao, versao) values (34, '1.0.0.0'), (34, '999.0.0.0')");
            // As Program.Main runs it: the menu's loop, where the update is accepted and then "Fechar aplicação" ends it.
            _menu.Shown += (s, e) =>
            {
                using (MensagemBox.Responde(DialogResult.Yes, contendo: "Deseja sair"))
                    Invoca(_menu, "ToolSair_Click");
            };
            using (MensagemBox.Responde(DialogResult.Yes, contendo: "Deseja atualizar agora?"))
                Application.Run(_menu);
            Assert.Contains(Esperado, File.ReadAllText(Registro));
            // Accepting the update does not leave Util's timer started.
            Assert.Null(typeof(Util).GetField("_timerAtualizacaoApp", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));
        }

        [Fact]
        public void SemNovaVersaoIniciaRotinasEOTimerAtualizaDepois()
        {
            _api.Executa("insert into atualizacao_versao (id_solucao, versao) values (34, '0.0.0.1'), (35, '999.0.0.0')");
            CarregaSemOferta();
            Assert.False(File.Exists(Registro));
            Assert.NotNull(typeof(Util).GetField("_timerAtualizacaoApp", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));

            // Util's timer runs the updater, without asking, once a newer version is published.
            _api.Executa("insert into atualizacao_versao (id_solucao, versao) values (34, '999.0.0.0')");
            // Calls the timer's handler directly instead of waiting for its interval.
            typeof(Util).GetMethod("ElapsedEventHandlerAtualizacaoApp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Util.Me, new object[] { null, EventArgs.Empty });
            // The updater runs as its own process, so its log is polled for up to 20 s while
            // messages are pumped.
            for (var fim = DateTime.Now.AddSeconds(20); !File.Exists(Registro) && DateTime.Now < fim; Thread.Sleep(100)) Application.DoEvents();
            Assert.Contains(Esperado, File.ReadAllText(Registro));
        }

        [Fact]
        public void SemAtualizadorNadaEPerguntado()
        {
            File.Delete(Util.AppPathLinearLiveUpdate);
            _api.Executa("insert into atualizacao_versao (id_solucao, versao) values (34, '999.0.0.0')");
            CarregaSemOferta();
            Assert.False(File.Exists(Registro));
            Assert.Null(typeof(Util).GetField("_timerAtualizacaoApp", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));
        }
    }
}
