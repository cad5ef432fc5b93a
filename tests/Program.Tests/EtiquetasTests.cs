/*
 * Covers the label queue: FrmMonitorEtiquetas filtering, printing, reprinting and deleting;
 * failures from a port that can't be opened or a printer that isn't registered; and the automatic
 * printing started from the menu. The constructor seeds printer 1 with its port set to a temp
 * file, one product and five queued labels spread over dates, states and companies. It then writes
 * a company-1 ini without an interval. Printed output is read back from that file, and the ids
 * still unprinted come from IFilaEtiquetaController. Dispose disposes and nulls the static queue
 * timer so no tick reaches the next test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ElriLia.Net;
using ElriLia.Net.Controller;
using ElriLia.Net.Forms;
using ElriLia.Net.Interface;
using Xunit;
using static Program.Tests.Privado;

namespace Program.Tests
{
    /// <summary>The label queue screen and automatic printing, into a printer whose Porta is a temp file.</summary>
    public class EtiquetasTests : IClassFixture<WsLinearApiFixture>, IDisposable
    {
        private readonly WsLinearApiFixture _api;
        /// <summary>
        /// Unique per test and created only by printing, so its absence shows that nothing was
        /// printed.
        /// </summary>
        private readonly string _porta = Path.Combine(Path.GetTempPath(), "etiqueta_" + Guid.NewGuid().ToString("N"));

        public EtiquetasTests(WsLinearApiFixture api)
        {
            _api = api;
            _api.Prepara(true, "parametro", "etiquetas", "es1", "fila_etiqueta");
            _api.Executa("insert into etiquetas (id, descricao, porta) values (1, 'Zebra balcão', @p0)", _porta);
            _api.Executa("insert into es1 (es1_cod, es1_desc) values (10, 'ARROZ 5KG')");
            // Labels are dated from today's midnight so the screen's default range lists them; in
            // the texts, ¤ is expected to reach the port as a line break and ø as an apostrophe.
            var hoje = DateTime.Today;
            // 1, 2 unprinted today; 3 printed today; 4 unprinted yesterday; 5 another company's.
            _api.Executa("insert into fila_etiqueta (id, es1_cod, filial, texto, datahoralog, impresso, impressora) values " +
                         "(1, 10, 1, '^XA¤A¤^XZ', @p0, 0, 1), (2, 10, 1, '^XA¤Bø¤^XZ', @p1, 0, 1), (3, 10, 1, '^XA¤C¤^XZ', @p2, 1, 1), " +
                         "(4, 10, 1, '^XA¤D¤^XZ', @p3, 0, 1), (5, 10, 2, '^XA¤E¤^XZ', @p0, 0, 1)",
                         hoje.AddHours(10), hoje.AddHours(11), hoje.AddHours(9), hoje.AddDays(-1).AddHours(10));
            // Forces Util to reload its cached company list.
            typeof(Util).GetField("_listaEmpresas", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            // An empty string adds no interval line after Empresa.
            Configura("");
        }

        public void Dispose()
        {
            FilaEtiquetaController._timerMonitoraFilaEtiqueta?.Dispose();
            FilaEtiquetaController._timerMonitoraFilaEtiqueta = null;
            File.Delete(_porta);
            TaldaRo.Setup.Clear();
        }

        private void Configura(string intervalo)
        {
            File.WriteAllText(Util.ArquivoIniConcentrador, $"[Settings]\nRotaApi={_api.Rota}\nEmpresa=1\n{intervalo}");
            // The ini is written first, then the cached lists are cleared and the settings
            // reloaded, so the new values take effect.
            Repositorio.Clear();
            Util.Me.RecuperaConfiguracoes(true);
        }

        private static long[] NaoImpressas() =>
            Setup.RecuperaServico<IFilaEtiquetaController>().GetListaEtiquetas(default, default, null, 0).Select(p => p.Id).OrderBy(p => p).ToArray();

        /// <summary>
        /// Controls.Find searches the whole tree; [0] throws if the name is absent.
        /// </summary>
        private static T Campo<T>(Form tela, string nome) => (T)(object)tela.Controls.Find(nome, true)[0];

        /// <summary>Filters with the given state (0 unprinted, 1 printed, 2 all) and answers the listed ids.</summary>
        private static long[] Filtra(Form tela, int exibicao)
        {
            Campo<ComboBox>(tela, "cboExibicao").SelectedIndex = exibicao;
            Invoca(tela, "btnFiltrar_Click");
            // Cell 5 holds the label id; the grid's own row order is kept, which is why lists such
            // as 3, 1, 2 appear unsorted.
            return Campo<DataGridView>(tela, "DBGrid1").Rows.Cast<DataGridViewRow>().Select(r => Convert.ToInt64(r.Cells[5].Value)).ToArray();
        }

        /// <summary>Ticks the Sel box of one row, as a click on it does.</summary>
        private static void Marca(Form tela, int linha)
        {
            var grid = Campo<DataGridView>(tela, "DBGrid1");
            // The current cell and selection are set as a click would set them, before the
            // content-click handler runs.
            grid.CurrentCell = grid.Rows[linha].Cells[0];
            grid.Rows[linha].Selected = true;
            Invoca(tela, "DBGrid1_CellContentClick", new DataGridViewCellEventArgs(0, linha));
        }

        [Fact]
        public void TelaListaPorDataEEstadoImprimeReimprimeEExclui()
        {
            using (var tela = new FrmMonitorEtiquetas())
            {
                tela.Show();
                Application.DoEvents();
                // State 0 lists only today's unprinted labels of company 1: 1 and 2.
                Assert.Equal(new long[] { 1, 2 }, Filtra(tela, 0));
                Assert.Equal("Zebra balcão", Campo<DataGridView>(tela, "DBGrid1").Rows[0].Cells[2].Value);

                // With chMarcacao checked, printing takes every listed row, here 1 and 2.
                Campo<CheckBox>(tela, "chMarcacao").Checked = true;
                using (MensagemBox.Responde(DialogResult.Yes, contendo: "Deseja imprimir"))
                    Invoca(tela, "toolImprimir_Click");
                Assert.Equal("^XA\nA\n^XZ\n^XA\nB'\n^XZ\n", File.ReadAllText(_porta));
                // 4 (yesterday) and 5 (company 2) were not listed, so they remain unprinted.
                Assert.Equal(new long[] { 4, 5 }, NaoImpressas());
                Assert.Empty(Filtra(tela, 0));

                // Reprint of one printed label.
                Assert.Equal(new long[] { 3, 1, 2 }, Filtra(tela, 1));
                Marca(tela, 0);
                using (MensagemBox.Responde(DialogResult.Yes, contendo: "Deseja imprimir"))
                    Invoca(tela, "toolImprimir_Click");
                // Reprinting appends, so the port file keeps the earlier output.
                Assert.Equal("^XA\nA\n^XZ\n^XA\nB'\n^XZ\n^XA\nC\n^XZ\n", File.ReadAllText(_porta));

                // Moving the start back a day brings in label 4; state 2 lists printed and
                // unprinted alike, and 4 comes first as the oldest.
                Campo<DateTimePicker>(tela, "dtpInicio").Value = DateTime.Today.AddDays(-1);
                Assert.Equal(new long[] { 4, 3, 1, 2 }, Filtra(tela, 2));
                Marca(tela, 0);
                using (MensagemBox.Responde(DialogResult.Yes, contendo: "Deseja excluir"))
                    Invoca(tela, "TbsExcluir_Click");
                // The deleted row leaves the grid at once, before any refilter.
                Assert.Equal(3, Campo<DataGridView>(tela, "DBGrid1").Rows.Count);
                Assert.Equal(new long[] { 3, 1, 2 }, Filtra(tela, 2));
                // Label 4 is gone from the queue, leaving only company 2's label unprinted.
                Assert.Equal(new long[] { 5 }, NaoImpressas());

                // A printer registered after the list was read shows once the lists are refreshed (the menu's Repositorio.Clear).
                _api.Executa("insert into etiquetas (id, descricao, porta) values (2, 'Argox depósito', @p0)", _porta);
                _api.Executa("insert into fila_etiqueta (id, es1_cod, filial, texto, datahoralog, impresso, impressora) values (6, 10, 1, '^XA¤F¤^XZ', @p0, 0, 2)", DateTime.Today.AddHours(12));
                Repositorio.Clear();
                Assert.Equal(new long[] { 6 }, Filtra(tela, 0));
                Assert.Equal("Argox depósito", Campo<DataGridView>(tela, "DBGrid1").Rows[0].Cells[2].Value);
            }
        }

        [Fact]
        public void TelaNaoDaComoImpressaAEtiquetaQueFalhaEAvisaDoErro()
        {
            // Printer 2's port can't be opened; printer 3 was never registered.
            _api.Executa("insert into etiquetas (id, descricao, porta) values (2, 'Zebra desligada', @p0)", Path.Combine(_porta, "naoexiste", "porta"));
            _api.Executa("insert into fila_etiqueta (id, es1_cod, filial, texto, datahoralog, impresso, impressora) values " +
                         "(6, 10, 1, '^XA¤F¤^XZ', @p0, 0, 2), (7, 10, 1, '^XA¤G¤^XZ', @p1, 0, 3)", DateTime.Today.AddHours(12), DateTime.Today.AddHours(13));
            // Answers Yes to every question and records each message it receives.
            using (var mensagens = new RespostaAutomatica { Sim = true })
            using (var tela = new FrmMonitorEtiquetas())
            {
                tela.Show();
                Application.DoEvents();
                Assert.Equal(new long[] { 1, 2, 6, 7 }, Filtra(tela, 0));
                // Row 2 is label 6, whose port can't be opened; it stays unprinted, and so do all
                // the others.
                Marca(tela, 2);
                Invoca(tela, "toolImprimir_Click");
                Assert.Equal(new long[] { 1, 2, 4, 5, 6, 7 }, NaoImpressas());

                // The error at label 7 is shown, and 1 and 2, printed before it, are marked printed.
                Campo<CheckBox>(tela, "chMarcacao").Checked = true;
                Invoca(tela, "toolImprimir_Click");
                Assert.Equal("^XA\nA\n^XZ\n^XA\nB'\n^XZ\n", File.ReadAllText(_porta));
                Assert.Equal(new long[] { 4, 5, 6, 7 }, NaoImpressas());
                // Three messages were raised across the two print attempts.
                Assert.Equal(3, mensagens.Mensagens.Count);
            }
        }

        [Fact]
        public void InicioDoMenuImprimeAFilaSozinhoEATelaPausa()
        {
            // Turns on remote label printing for company 1, so the menu start includes the queue
            // job.
            _api.Executa("insert into parametro (pr_chave, empresa, pr_valor) values ('ETIQUETA_IMPRESSAO_REMOTA', 1, 'SIM')");
            Configura("TempoAtualizacao=1\nTipoTempo=0\n");

            Util.StartApisAutomatico();
            var outra = Setup.RecuperaServico<IFilaEtiquetaController>(); // the screen's own instance
            // StartProcess(false) on another instance pauses the shared job: after 2.5 s, no port
            // file exists and the queue is unchanged.
            outra.StartProcess(false);
            Thread.Sleep(2500);
            Assert.False(File.Exists(_porta));
            Assert.Equal(new long[] { 1, 2, 4, 5 }, NaoImpressas());

            // StartProcess(true) resumes it; polling stops once only one label is left, or after
            // 15 s.
            outra.StartProcess(true);
            for (var fim = DateTime.Now.AddSeconds(15); DateTime.Now < fim && NaoImpressas().Length > 1;)
                Thread.Sleep(200);
            Assert.Equal(new long[] { 5 }, NaoImpressas());
            // All of company 1's unprinted labels are printed, yesterday's 4 first, and company
            // 2's 5 is left.
            Assert.Equal("^XA\nD\n^XZ\n^XA\nA\n^XZ\n^XA\nB'\n^XZ\n", File.ReadAllText(_porta));
        }
    }
}
