/*
 * Exercises the automatic distribution of PDV loads end to end. Each test seeds the WsLinearApi
 * fixture's parametro, carga_diretorio and carga_pdv tables. It then writes the concentrator ini
 * with the fixture's route and company 1, and reloads Util's settings. IniciaEAguarda starts the
 * jobs and polls the service's own MySQL database, so assertions run only once processing is done
 * or 20 s have passed. Results are checked on the temp PDV folder, the final carga_pdv status and
 * the ordered carga_pdv_log events. Dispose stops the controller's timer so it can't fire into the
 * next test's data.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using ElriLia.Net;
using ElriLia.Net.Controller;
using ElriLia.Net.Forms;
using MySql.Data.MySqlClient;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// PDV loads: the menu's start (Util.StartApisAutomatico) distributes the pending loads of the stand-in's carga_pdv
    /// to the PDV folders of carga_diretorio and reports each outcome back.
    /// </summary>
    public class DistribuicaoCargaTests : IClassFixture<WsLinearApiFixture>, IDisposable
    {
        private readonly WsLinearApiFixture _api;
        /// <summary>
        /// A GUID-named folder per test instance, so another test's files never appear in a
        /// Directory.GetFiles check here; Dispose deletes it recursively.
        /// </summary>
        private readonly string _pastaPdv = Path.Combine(Path.GetTempPath(), "elrilia_pdv_" + Guid.NewGuid().ToString("N"));

        public DistribuicaoCargaTests(WsLinearApiFixture api)
        {
            _api = api;
            // The same companies as ElriLiaInicioTests: Util caches the list for the whole run.
            _api.Prepara(true, "parametro", "carga_diretorio", "carga_pdv", "carga_pdv_log");
            Directory.CreateDirectory(_pastaPdv);
            // Company 1's EXP_TIPO is set to '3', the same value given as tipo_carga to every load
            // InsereCarga inserts.
            _api.Executa("insert into parametro (pr_chave, empresa, pr_valor) values ('EXP_TIPO', 1, '3')");
            // Registers the temp folder as company 1's directory 1 (caminho_rx), where a good load
            // is expected to be written.
            _api.Executa("insert into carga_diretorio (emp_codigo, codigo, caminho_rx) values (1, 1, @p0)", _pastaPdv);
            // The ini must be written before Repositorio.Clear and RecuperaConfiguracoes, so that
            // the reload reads this route, company 1 and the short refresh setting the 20 s wait
            // relies on.
            File.WriteAllText(Util.ArquivoIniConcentrador, $"[Settings]\nRotaApi={_api.Rota}\nEmpresa=1\nTempoAtualizacao=1\nTipoTempo=0\n");
            Repositorio.Clear();
            Util.Me.RecuperaConfiguracoes(true);
        }

        public void Dispose()
        {
            // The timer field lives on the concrete controller, so the one held by Repositorio is
            // cast; StopTimer takes the field by ref.
            var controller = (DistribuicaoCargaController)Repositorio.DistribuicaoCargaController;
            Util.StopTimer(ref controller._timerMonitoraCargas);
            Directory.Delete(_pastaPdv, true);
            TaldaRo.Setup.Clear();
        }

        /// <summary>
        /// Lowercase hex SHA-256, two characters per byte; this is the form the tests store in
        /// arquivo_hash.
        /// </summary>
        private static string Sha256(byte[] dados) =>
            string.Concat(SHA256.Create().ComputeHash(dados).Select(b => b.ToString("x2")));

        private void InsereCarga(string nome, byte[] arquivo, string hash) =>
            _api.Executa("insert into carga_pdv (emp_codigo, status, caixas_envio, arquivo_hash, arquivo_nome, tipo_carga, arquivo) " +
                         "values (1, 1, '1', @p0, @p1, 3, @p2)", hash, nome, arquivo);

        /// <summary>A value of the stand-in's tables, read with the service's own setting.</summary>
        private static string Valor(string sql)
        {
            // Climbs five levels from the test binaries to the WsLinearApi build folder under
            // stubs, so this path depends on the repository layout.
            var pasta = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "stubs", "WsLinearApi", "bin", "Debug", "net48"));
            // Takes the value of the first add element whose key is WSLINEARAPI_DB; First throws
            // if the config has no such key.
            var conexao = XDocument.Load(Path.Combine(pasta, "WsLinearApi.exe.config")).Descendants("add").First(a => (string)a.Attribute("key") == "WSLINEARAPI_DB").Attribute("value").Value;
            // An environment variable of the same name, when set, wins over the config file's
            // connection string.
            using (var banco = new MySqlConnection(Environment.GetEnvironmentVariable("WSLINEARAPI_DB") ?? conexao))
            using (var comando = new MySqlCommand(sql, banco))
            {
                banco.Open();
                // ExecuteScalar gives the first column of the first row, and Convert.ToString
                // turns it into text, so callers compare strings such as "0" or "5".
                return Convert.ToString(comando.ExecuteScalar());
            }
        }

        /// <summary>Starts the jobs as the menu's load does and waits until the service has no pending or running load.</summary>
        private static void IniciaEAguarda()
        {
            Util.StartApisAutomatico();
            // Polls every 200 ms for at most 20 s; on timeout it returns silently, and the test's
            // assertions then report what was left undone.
            var fim = DateTime.Now.AddSeconds(20);
            while (Valor("select count(*) from carga_pdv where status in (1, 2)") != "0" && DateTime.Now < fim)
                Thread.Sleep(200);
        }

        [Fact]
        public void CargaBoaEGravadaNaPastaDoPdvEFinalizadaNoServicoEOMenuMostraOsHorarios()
        {
            var arquivo = Encoding.UTF8.GetBytes("PRODUTO;7891000100103;4,99\n");
            InsereCarga("carga.txt", arquivo, Sha256(arquivo));

            IniciaEAguarda();

            // The file must land byte for byte, under its arquivo_nome, in the PDV folder.
            Assert.Equal(arquivo, File.ReadAllBytes(Path.Combine(_pastaPdv, "carga.txt")));
            // A good load ends at status 5 and is logged as RegistrarExecucao for caixa 1 with
            // status 2, then AtualizaProcessamento with no caixa and status 5; order by id fixes
            // that sequence.
            Assert.Equal("5", Valor("select status from carga_pdv"));
            Assert.Equal("RegistrarExecucao/1/2;AtualizaProcessamento//5",
                Valor("select group_concat(concat(evento, '/', coalesce(caixa, ''), '/', status) order by id separator ';') from carga_pdv_log"));

            string texto = null;
            // The private menu handler is invoked by reflection, while Responde answers with OK
            // the box containing "Última Execução" and captures its text.
            using (var menu = new FrmMenu())
            using (MensagemBox.Responde(DialogResult.OK, t => texto = t, "Última Execução"))
                menu.GetType().GetMethod("gerenciamentoToolStripMenuItem_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(menu, new object[] { menu, EventArgs.Empty });
            // Both timestamps must be filled in the two-digit day/month/year hour:minute:second
            // form.
            Assert.Matches(@"Última Verificação: \d\d/\d\d/\d\d \d\d:\d\d:\d\d", texto);
            Assert.Matches(@"Última Execução: \d\d/\d\d/\d\d \d\d:\d\d:\d\d", texto);
        }

        [Fact]
        public void CargaComHashQueNaoConfereEFalhaENaoEGravada()
        {
            var arquivo = Encoding.UTF8.GetBytes("PRODUTO;7891000100103;4,99\n");
            // The stored hash is computed from different content, so the downloaded bytes can't
            // match it.
            InsereCarga("ruim.txt", arquivo, Sha256(Encoding.UTF8.GetBytes("outro conteúdo")));

            IniciaEAguarda();

            Assert.False(File.Exists(Path.Combine(_pastaPdv, "ruim.txt")));
            // No file under any other name may be left behind either.
            Assert.Empty(Directory.GetFiles(_pastaPdv));
            // A hash mismatch ends at status 4 and is logged as RegistrarFalha with caixa 0 and
            // status 4, followed by AtualizaProcessamento.
            Assert.Equal("4", Valor("select status from carga_pdv"));
            Assert.Equal("RegistrarFalha/0/4;AtualizaProcessamento//4",
                Valor("select group_concat(concat(evento, '/', coalesce(caixa, ''), '/', status) order by id separator ';') from carga_pdv_log"));
            Assert.Contains("Hash", Valor("select mensagem from carga_pdv_log where evento = 'RegistrarFalha'"));
        }
    }
}
