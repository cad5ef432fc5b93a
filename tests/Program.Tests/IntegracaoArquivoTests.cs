/*
 * Runs the file-integration feature end to end: the register (save, filtered read, delete check),
 * the folder form, the monitor's item queries and the timed automatic transfer. Each test instance
 * writes settings with the fixture's route and a 1-second monitoring interval, deletes the
 * integration JSON, clears Repositorio and only then resolves the controller, so every test starts
 * from the same state. Rows the services would not create by themselves are inserted straight into
 * the tables with `Executa`. Dispose reverses the setup and removes the per-instance temp folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ElriLia.Net;
using ElriLia.Net.Forms;
using ElriLia.Net.Interface;
using ElriLia.Net.Models;
using Linear.Controles.Net.SelecaoDados;
using PellaRex.Net.Interface;
using Xunit;
using static Program.Tests.Privado;

namespace Program.Tests
{
    /// <summary>Integration files: register, folders, monitor listing and automatic transfer, against the WsLinearApi stand-in.</summary>
    public class IntegracaoArquivoTests : IClassFixture<WsLinearApiFixture>, IDisposable
    {
        /// <summary>
        /// The transfer test writes the integration and its folders here before starting the
        /// automatic run. The constructor deletes the file so a previous test's configuration
        /// cannot drive the monitor.
        /// </summary>
        private static readonly string ArquivoJson = Path.Combine(Util.AppPathElriLiaFiles, "ListaIntegracaoArquivosDB.json");
        private readonly WsLinearApiFixture _api;
        private readonly IIntegracaoArquivoController _controller;
        /// <summary>
        /// The GUID in "N" format (32 hex digits, no hyphens) gives every test instance its own
        /// folder tree. `Pasta` creates subfolders under it, and Dispose deletes the whole tree.
        /// </summary>
        private readonly string _pasta = Path.Combine(Path.GetTempPath(), "integracao_" + Guid.NewGuid().ToString("N"));

        public IntegracaoArquivoTests(WsLinearApiFixture api)
        {
            _api = api;
            // The three integration tables named here are the ones the inserts and assertions
            // below read and write.
            _api.Prepara(false, "integracao_arquivos", "integracao_arquivos_diretorio", "integracao_arquivos_item");
            // The settings are written and reloaded before the controller is resolved, so anything
            // it reads from them already holds the route and the 1-second interval.
            Configura(1);
            File.Delete(ArquivoJson);
            // This resets shared state, including the last-check timestamp that the transfer test
            // polls.
            Repositorio.Clear();
            _controller = Setup.RecuperaServico<IIntegracaoArquivoController>();
        }

        public void Dispose()
        {
            Configura(0);
            _controller.MonitoraIntegracaoArquivosAutomatica(); // interval 0 ends the running timer
            if (Directory.Exists(_pasta)) Directory.Delete(_pasta, true);
            TaldaRo.Setup.Clear();
        }

        private void Configura(int segundosMonitoramento)
        {
            // Empresa=1 matches the `filial` 1 used in the inserted rows and the `Filial` asserted
            // for saved folders. The interval is in seconds, and "\n" separates the INI lines.
            File.WriteAllText(Util.ArquivoIniConcentrador, $"[Settings]\nRotaApi={_api.Rota}\nEmpresa=1\nTempoMonitoramentoArquivos={segundosMonitoramento}\nTempoMonitoramentoArquivosTipo=0\n");
            // `Util.Me` is reloaded after every write, so the values just written are the ones in
            // use.
            Util.Me.RecuperaConfiguracoes(true);
        }

        /// <summary>
        /// CreateDirectory also succeeds when the folder already exists. The returned full path is
        /// what the form and transfer assertions compare against.
        /// </summary>
        private string Pasta(string nome) => Directory.CreateDirectory(Path.Combine(_pasta, nome)).FullName;

        /// <summary>
        /// Lowercase hex of SHA-256 is 64 characters; for example, byte 0x0A becomes "0a". The
        /// transfer test compares the stored `HashArquivo` with this, so the formats must match.
        /// </summary>
        private static string Hash(byte[] bytes) { using (var sha = SHA256.Create()) return string.Concat(sha.ComputeHash(bytes).Select(b => b.ToString("x2"))); }

        /// <summary>
        /// The saved object gets its new Id back from `Salvar`; callers use `integracao.Id`
        /// straight after.
        /// </summary>
        private MIntegracaoArquivo NovaIntegracao(string descricao, string extensao)
        {
            var integracao = new MIntegracaoArquivo { Descricao = descricao, Extensao = extensao, Ativo = true };
            _controller.Salvar(integracao);
            return integracao;
        }

        [Fact]
        public void CadastroIncluiAlteraEExcluiPeloServico()
        {
            var integracao = NovaIntegracao("Extrato", "txt");
            var outra = NovaIntegracao("Notas", "xml");
            Assert.True(integracao.Id > 0);
            Assert.NotEqual(integracao.Id, outra.Id);

            // The filter is SQL text. `Single` fails the test on zero or on several matches.
            var lida = _controller.GetListaIntegracao($"id = {integracao.Id}").Single();
            Assert.Equal(("Extrato", "txt", true), (lida.Descricao, lida.Extensao, lida.Ativo));
            lida.Descricao = "Extrato bancário";
            lida.Ativo = false;
            // Saving an object that already has an Id updates it: the next read still finds
            // exactly one row, with the new values.
            _controller.Salvar(lida);
            lida = _controller.GetListaIntegracao($"id = {integracao.Id}").Single();
            Assert.Equal(("Extrato bancário", false), (lida.Descricao, lida.Ativo));

            // One item pointing at `integracao` puts it in use, so it can no longer be deleted
            // while `outra`, with no items, can.
            _api.Executa("insert into integracao_arquivos_item (filial, nomearquivo, id_integracao_arquivos, tipodiretorio, erro, status) values (1, 'a.txt', @p0, 1, 'ok', 1)", integracao.Id);
            Assert.False(_controller.ValidaExclusao(integracao.Id));
            Assert.True(_controller.ValidaExclusao(outra.Id));
            Assert.True(_controller.Excluir(outra.Id));
            // Only the first integration survives the delete.
            Assert.Equal(new[] { integracao.Id }, _controller.GetListaIntegracao("id > 0").Select(p => p.Id));
        }

        /// <summary>PellaRex.Net's HTTP client as ElriLia.Net resolves it: the typed delete and the file upload.</summary>
        [Fact]
        public void HttpControllerExcluiTipadoEEnviaArquivosLiberandoOs()
        {
            var http = Setup.RecuperaServico<IHttpCoreNetController>();
            var integracao = NovaIntegracao("Extrato", "txt");
            // One past the only saved id names no record.
            Assert.False(http.DeleteAsync<bool>("api/integracaoarquivo/delete/" + (integracao.Id + 1))); // 404
            Assert.True(http.DeleteAsync<bool>("api/integracaoarquivo/delete/" + integracao.Id));

            var arquivo = Path.Combine(Pasta("tx"), "nota.txt");
            File.WriteAllText(arquivo, "nota");
            // The upload's result is not checked; only its effect on the file handle is checked
            // below.
            http.PostAsyncFile("api/integracaoarquivo/arquivos", new List<PellaRex.Net.Modelos.MArquivo> { new PellaRex.Net.Modelos.MArquivo { FileName = arquivo } });
            // FileShare.None throws IOException if any handle is still open, so a leaked handle
            // fails the test here.
            using (File.Open(arquivo, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { } // no handle left open on the file
        }

        [Fact]
        public void DiretoriosDaTelaSaoOsDaIntegracao()
        {
            var integracao = NovaIntegracao("Extrato", "txt");
            string tx = Pasta("tx"), rx = Pasta("rx");
            using (var tela = new FrmDiretoriosIntegracaoArquivos())
            {
                // The form is shown so its controls exist and its handlers run as they do at
                // runtime.
                tela.Show();
                Invoca(tela, "TbsIncluir_Click");
                ((LinearSelecaoDadosSimples)tela.Controls.Find("txtIntegracao", true)[0]).CarregaCampos(integracao.Id);
                AdicionaDiretorio(tela, tx, EnumTipoDiretorio.Transmissao);
                // Saving with only a transmission folder must raise the warning about the missing
                // reception folder, which is answered with OK.
                using (MensagemBox.Responde(DialogResult.OK, contendo: "nenhum diretório de recepção"))
                    Invoca(tela, "TbsGravar_Click");
                // The only folder, altered and confirmed unchanged, keeps its type.
                using (new Dialogo<FrmDiretoriosIntegracaoArquivosAdd>(add => Invoca(add, "TbsGravar_Click")))
                    Invoca(tela, "TbsAlterar1_Click");
                // With a reception folder added, the same record now has both directions.
                AdicionaDiretorio(tela, rx, EnumTipoDiretorio.Recepcao);
                // `Assert.Empty` on the collected messages proves this save went through without
                // any dialog.
                using (var mensagens = new RespostaAutomatica())
                {
                    Invoca(tela, "TbsGravar_Click");
                    Assert.Empty(mensagens.Mensagens);
                }
                // Ctrl+G while browsing, the saved record selected, saves nothing.
                var grade = (DataGridView)tela.Controls.Find("DBGrid1", true)[0];
                // The saved record is selected before the shortcut. The count of 2 asserted after
                // the form closes shows that Ctrl+G added no duplicate.
                grade.CurrentCell = grade.Rows[0].Cells[0];
                grade.Rows[0].Selected = true;
                Invoca(tela, "FrmDiretoriosIntegracaoArquivos_KeyDown", new KeyEventArgs(Keys.Control | Keys.G));
            }

            var diretorios = _controller.GetListaDiretoriosIntegracao();
            Assert.Equal(2, diretorios.Count);
            // Every folder belongs to the integration and to company 1, the company from the INI.
            Assert.All(diretorios, d => Assert.Equal((integracao.Id, 1), (d.Id_Integracao_Arquivos, d.Filial)));
            // `TrimEnd('/')` lets a stored path with a trailing slash still equal the full path
            // that `Pasta` returned.
            Assert.Equal(EnumTipoDiretorio.Transmissao, diretorios.Single(d => d.Diretorio.TrimEnd('/') == tx).TipoDiretorio);
            Assert.Equal(EnumTipoDiretorio.Recepcao, diretorios.Single(d => d.Diretorio.TrimEnd('/') == rx).TipoDiretorio);
        }

        /// <summary>
        /// The add dialog opens from `TbsIncluir1_Click`, and the callback fills it while it is
        /// modal. `SelectedIndex = (int)tipo` relies on the combo listing the types in enum order.
        /// </summary>
        private static void AdicionaDiretorio(Form tela, string pasta, EnumTipoDiretorio tipo)
        {
            using (new Dialogo<FrmDiretoriosIntegracaoArquivosAdd>(add =>
            {
                add.Controls.Find("txtDiretorio", true)[0].Text = pasta;
                ((ComboBox)add.Controls.Find("cboTipoDiretorio", true)[0]).SelectedIndex = (int)tipo;
                Invoca(add, "TbsGravar_Click");
            }))
                Invoca(tela, "TbsIncluir1_Click");
        }

        [Fact]
        public void MonitorListaItensPorDataEstadoEIntegracao()
        {
            var integracao = NovaIntegracao("Notas", "xml");
            // Using 10:00 keeps "today" inside today's range whatever time the test runs, and
            // keeps "yesterday" outside it.
            var hoje = DateTime.Today.AddHours(10);
            // Of the five rows, only hoje.xml and erro.xml pass the base filter: ontem.xml is out
            // of the period, recebido.xml has direction 0, and outra.xml belongs to company 2.
            _api.Executa("insert into integracao_arquivos_item (filial, nomearquivo, id_integracao_arquivos, tipodiretorio, datahoralog, erro, status) values " +
                         "(1, 'hoje.xml', @p0, 1, @p1, 'ok', 1), (1, 'ontem.xml', @p0, 1, @p2, 'ok', 1), (1, 'erro.xml', @p0, 1, @p1, 'Hash do arquivo não confere.', 1), " +
                         "(1, 'recebido.xml', @p0, 0, @p1, 'ok', 1), (2, 'outra.xml', @p0, 1, @p1, 'ok', 1)", integracao.Id, hoje, hoje.AddDays(-1));
            var funcoes = Setup.RecuperaServico<IFuncoesController>();
            // The monitor's filter: company, period, direction, error state, integration.
            var filtro = $"filial = 1 and datahoralog between {funcoes.DataMySQL(DateTime.Today, true)} and {funcoes.DataMySQL(DateTime.Today.AddDays(1).AddSeconds(-1), true)} and tipodiretorio = 1 ";

            // The names are sorted because the query's row order is not relied on.
            Assert.Equal(new[] { "erro.xml", "hoje.xml" }, _controller.GetListaItensIntegracao(filtro).Select(p => p.NomeArquivo).OrderBy(p => p));
            // An error state means `erro` is neither 'ok' nor empty.
            var comErro = _controller.GetListaItensIntegracao(filtro + "and erro <> 'ok' and erro <> '' ").Single();
            Assert.Equal(("erro.xml", "Hash do arquivo não confere.", true), (comErro.NomeArquivo, comErro.Erro, comErro.Status));
            Assert.Equal("hoje.xml", _controller.GetListaItensIntegracao(filtro + $"and erro = 'ok' and id_integracao_arquivos = {integracao.Id} ").Single().NomeArquivo);
        }

        [Fact]
        public void TransferenciaAutomaticaEnviaERecebe()
        {
            // Two extensions in one field; the transfer must accept both "txt" and "csv".
            var integracao = NovaIntegracao("Extrato", "txt; csv"); // what the register form stores for ".txt; .csv"
            string tx = Pasta("tx"), rx = Pasta("rx");
            // Integration 1 points at the saved record through `Id_Integracao`, with a
            // transmission folder and a reception folder.
            Setup.RecuperaServico<IFuncoesController>().SalvarJsonConfiguracao(new List<MIntegracaoArquivo>
            {
                new MIntegracaoArquivo { Id = 1, Id_Integracao = integracao.Id, Ativo = true, ListaDiretoriosArquivos = new List<MIntegracaoArquivoDiretorio>
                {
                    new MIntegracaoArquivoDiretorio { Id = 1, Id_Integracao_Arquivos = integracao.Id, Diretorio = tx, TipoDiretorio = EnumTipoDiretorio.Transmissao },
                    new MIntegracaoArquivoDiretorio { Id = 2, Id_Integracao_Arquivos = integracao.Id, Diretorio = rx, TipoDiretorio = EnumTipoDiretorio.Recepcao }
                } }
            }, ArquivoJson);
            var recebido = Encoding.UTF8.GetBytes("conteúdo recebido");
            // A pending reception item: direction 0, empty error, status 0, holding the content
            // and its hash. The transfer is expected to write it into `rx`.
            _api.Executa("insert into integracao_arquivos_item (filial, nomearquivo, id_integracao_arquivos, arquivo, tipodiretorio, hasharquivo, erro, status) " +
                         "values (1, 'recebido.csv', @p0, @p1, 0, @p2, '', 0)", integracao.Id, recebido, Hash(recebido));
            var enviado = Encoding.UTF8.GetBytes("conteúdo enviado");
            // The uppercase ".TXT" shows that extension matching ignores case.
            File.WriteAllBytes(Path.Combine(tx, "enviado.TXT"), enviado);
            // ".log" is not in the integration's list, so this file must stay where it is.
            File.WriteAllText(Path.Combine(tx, "outro.log"), "não é da integração");
            // `inicio` is taken before starting, so the poll below waits for a check that happened
            // after this point.
            var inicio = DateTime.Now;

            Util.StartApisAutomatico();
            // Sleeping 2.5 s spans more than two 1-second intervals. The file still being present
            // then shows that the pause holds.
            _controller.StartProcess(false); // the monitor screen's pause, through its own instance
            Thread.Sleep(2500);
            Assert.True(File.Exists(Path.Combine(tx, "enviado.TXT")));
            _controller.StartProcess(true);
            // The loop polls every 100 ms for at most 15 s. If the timestamp never passes
            // `inicio`, the assertions below fail on the untouched files.
            for (var fim = DateTime.Now.AddSeconds(15); DateTime.Now < fim && Repositorio.DataHoraUltimaVerificacaoArquivosIntegracao < inicio;)
                Thread.Sleep(100);

            Assert.False(File.Exists(Path.Combine(tx, "enviado.TXT")));
            Assert.True(File.Exists(Path.Combine(tx, "outro.log")));
            // The received file must be written byte for byte from the stored content.
            Assert.Equal(recebido, File.ReadAllBytes(Path.Combine(rx, "recebido.csv")));
            var itens = _controller.GetListaItensIntegracao($"filial = 1 and id_integracao_arquivos = {integracao.Id}");
            var transmitido = itens.Single(p => p.TipoDiretorio == EnumTipoDiretorio.Transmissao);
            // The transmitted item records the sent name as is and the hash of its bytes, and is
            // marked "ok".
            Assert.Equal(("enviado.TXT", Hash(enviado), "ok", true), (transmitido.NomeArquivo, transmitido.HashArquivo, transmitido.Erro, transmitido.Status));
            var recepcao = itens.Single(p => p.TipoDiretorio == EnumTipoDiretorio.Recepcao);
            // The pending reception row (empty error, status 0) ends as "ok" with status true.
            Assert.Equal(("recebido.csv", "ok", true), (recepcao.NomeArquivo, recepcao.Erro, recepcao.Status));
        }
    }
}
