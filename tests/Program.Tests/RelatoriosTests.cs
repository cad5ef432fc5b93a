/*
 * Drives the report controller reached through PellaRexNet.Me.CrystalReport end to end. Before
 * each test there is a fresh folder with a small text report definition, a company row whose name
 * and tax number feed the xRazao formula, and a one-row data table filtered by a selection
 * formula. Each test then exports, prints to a file used as the printer, or opens the preview. The
 * WinForms dialogs are driven through Dialogo and the Campo/Invoca helpers. Tests check the
 * written text and the messages collected by RespostaAutomatica. The queue test chains preview,
 * printer registration, default choice, enqueuing and the queue screen in the order a user would.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PellaRex.Net;
using PellaRex.Net.Controller;
using PellaRex.Net.Forms;
using PellaRex.Net.Modelos;
using Xunit;
using static Program.Tests.Privado;

namespace Program.Tests
{
    /// <summary>
    /// Reports: Me.CrystalReport exports, prints and shows a report (a text report file read by
    /// stubs/CrystalDecisions) with its selection, formulas and data. The print queue: from the preview, a
    /// printer is registered and made the default, the report is queued in filarelatorios, and
    /// the queue screen lists, reprints and deletes it.
    /// </summary>
    public class RelatoriosTests : IClassFixture<PellaRexDadosFixture>, IDisposable
    {
        /// <summary>
        /// Ends with a directory separator, so file names are appended by plain concatenation, as
        /// Modelo and every test do.
        /// </summary>
        private readonly string _pasta;
        /// <summary>
        /// Collects the messages the code under test shows; tests read Mensagens and set Sim when a
        /// confirmation must be accepted.
        /// </summary>
        private readonly RespostaAutomatica _respostas;
        private static int Usuario => Repositorio.CodigoUsuario;

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test: it rewrites
        /// the definition, replaces the login company row and resets the shared CrystalReport
        /// state.
        /// </summary>
        public RelatoriosTests(PellaRexDadosFixture fx)
        {
            _pasta = Directory.CreateDirectory(Path.Combine(fx.Pasta, "rel")).FullName + Path.DirectorySeparatorChar;
            // One table with typed fields, a sort on nome and two formulas; AssertRelatorio
            // depends on the table and formula named here.
            File.WriteAllText(_pasta + "rel_teste.rpt", "table dados_teste_produto nome:StringField valor:NumberField\nsort nome\nformula xTitulo\nformula xRazao\n");
            var h = PellaRexNet.Me.Helper;
            // Deleting first keeps the insert from colliding with a row left by an earlier test.
            h.ExecutaInstrucaoSQL("delete from empresa where emp_codigo = " + Repositorio.CodigoEmpresaLogin);
            h.ExecutaInstrucaoSQL($"insert into empresa (emp_codigo, emp_razao, emp_cgc) values ({Repositorio.CodigoEmpresaLogin}, 'Mercado Teste', '11.222.333/0001-81')");
            var cr = PellaRexNet.Me.CrystalReport;
            // CrystalReport is shared across tests; Clear drops earlier tables, formulas and sorts
            // so nothing leaks into this test.
            cr.Clear();
            var dt = new DataTable();
            dt.Columns.Add("nome"); dt.Columns.Add("valor", typeof(decimal));
            // The only row has valor 12.5, which passes the selection valor > 10, so outputs hold
            // 'Arroz | 12.5'; an empty table makes Show refuse, as Recusas checks.
            dt.Rows.Add("Arroz", 12.5m);
            cr.AddDataTable(dt, "dados_teste_produto");
            cr.AddRecordSelectionFormula("{dados_teste_produto.valor} > 10", "");
            _respostas = new RespostaAutomatica();
        }

        public void Dispose() => _respostas.Dispose();

        /// <summary>
        /// Preview-mode model for rel_teste: a file path as impressora sends the print into that
        /// file (Imprime reads it back), while the empty default opens the preview window.
        /// </summary>
        private mCrystalObject Modelo(string impressora = "") => new mCrystalObject
        {
            NomeRelatorio = "rel_teste", TituloRelatorio = "Produtos", LocalArquivoRelatorio = _pasta,
            TipoOperacaoCrystal = Enums.TipoOperacaoCrystalReport.visualizacao, Impressora = impressora
        };

        /// <summary>
        /// Checks what every output must show: the selection, the filtered row and xRazao, which
        /// joins the razão and CNPJ of the company row inserted in the constructor.
        /// </summary>
        private static void AssertRelatorio(string texto)
        {
            Assert.Contains("Record selection: {dados_teste_produto.valor} > 10", texto);
            Assert.Contains("Arroz | 12.5", texto);
            Assert.Contains("Formula xRazao (StringField): 'Mercado Teste CNPJ: 11.222.333/0001-81'", texto);
        }

        [Fact]
        public void Exporta_ArquivoComSelecaoEDados()
        {
            PellaRexNet.Me.CrystalReport.AddOrdenacao("valor", CrystalDecisions.Shared.SortDirection.DescendingOrder);
            // The target is given without an extension; the export type adds it, here .txt for
            // enuTXT.
            string arquivo = PellaRexNet.Me.CrystalReport.ExportarRelatorio(_pasta + "rel_teste.rpt", CrystalReportController.EnuTipoExportacao.enuTXT, _pasta + "saida");
            Assert.Empty(_respostas.Mensagens);
            Assert.Equal(_pasta + "saida.txt", arquivo);
            string texto = File.ReadAllText(arquivo);
            Assert.Contains("Format: Text", texto);
            Assert.Contains("Sort: valor DescendingOrder", texto);
            AssertRelatorio(texto);
        }

        [Fact]
        public void Exporta_OutroArquivoSemClearEPorEmail()
        {
            var cr = PellaRexNet.Me.CrystalReport;
            cr.ExportarRelatorio(_pasta + "rel_teste.rpt", CrystalReportController.EnuTipoExportacao.enuTXT, _pasta + "primeiro");
            // Second export with no Clear between: the returned path must be this call's file,
            // with .html because enuEMAIL exports as HTML40.
            string arquivo = cr.ExportarRelatorio(_pasta + "rel_teste.rpt", CrystalReportController.EnuTipoExportacao.enuEMAIL, _pasta + "email");
            Assert.Equal(_pasta + "email.html", arquivo); // the new call's file, not the earlier model's
            Assert.Contains("Format: HTML40", File.ReadAllText(arquivo));
            Assert.Empty(_respostas.Mensagens);
        }

        [Fact]
        public void Exporta_CriaATabelaComOTipoDeCadaCampoEFormulaInteiraVazia()
        {
            var h = PellaRexNet.Me.Helper;
            // Dropping both tables makes the export create them again, so their columns reflect
            // the field types declared in rel_tipos.rpt.
            h.ExecutaInstrucaoSQL("drop table if exists temp_rel_tipos, temp_rel_tipos2");
            // obs_rel has no type, and xQtd is a NumberField formula given an empty value, which
            // the output prints as 0.
            File.WriteAllText(_pasta + "rel_tipos.rpt", "table temp_rel_tipos qtd_rel:NumberField desc_rel:StringField\ntable temp_rel_tipos2 obs_rel\nformula xQtd NumberField\n");
            PellaRexNet.Me.CrystalReport.AddFormula("xQtd", "");
            string arquivo = PellaRexNet.Me.CrystalReport.ExportarRelatorio(_pasta + "rel_tipos.rpt", CrystalReportController.EnuTipoExportacao.enuTXT, _pasta + "tipos");
            Assert.Contains("Formula xQtd (NumberField): 0", File.ReadAllText(arquivo));
            // A StringField becomes a varchar column.
            Assert.Equal("varchar", h.RecuperaShemaTabela("temp_rel_tipos").Single(c => c.Column_Name == "desc_rel").Data_Type);
            Assert.Equal(new[] { "obs_rel" }, h.RecuperaShemaTabela("temp_rel_tipos2").Select(c => c.Column_Name)); // its own fields only
            Assert.Empty(_respostas.Mensagens);
        }

        [Fact]
        public void ExportaPelaTela_NoFormatoEscolhido()
        {
            var modelo = Modelo();
            using (new Dialogo<frmExportacao>(f =>
            {
                Campo<ComboBox>(f, "cboFormato").SelectedIndex = 4; // CSV
                // The typed .pdf extension is replaced by the chosen format's, giving tela.csv.
                Campo<TextBox>(f, "txtArquivo").Text = _pasta + "tela.pdf";
                Campo<Button>(f, "cmdExportar").PerformClick();
                // The export runs while the dialog is open; pumping messages for at most 100 × 20
                // ms, about 2 seconds, lets it finish and close before the handler returns.
                for (int i = 0; i < 100 && f.Visible; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            }))
                PellaRexNet.Me.CrystalReport.ExportarcomStatus(ref modelo);
            Assert.Equal(_pasta + "tela.csv", modelo.LocalExportacaoArquivo);
            Assert.Contains("Format: CharacterSeparatedValues", File.ReadAllText(_pasta + "tela.csv"));
            Assert.Contains(_respostas.Mensagens, m => m.StartsWith("Relatório exportado com sucesso"));
        }

        [Fact]
        public void Imprime_NaImpressoraDoModelo()
        {
            string impressora = _pasta + "impressora.txt";
            // With a file path as printer, Show prints into it without any message; xTitulo
            // receives the title 'Produtos' in upper case.
            PellaRexNet.Me.CrystalReport.Show(Modelo(impressora));
            Assert.Empty(_respostas.Mensagens);
            string texto = File.ReadAllText(impressora);
            Assert.StartsWith("Report: " + _pasta + "rel_teste.rpt", texto);
            Assert.Contains("Formula xTitulo (StringField): 'PRODUTOS'", texto);
            AssertRelatorio(texto);
        }

        [Fact]
        public void Visualiza_MostraORelatorioNaTela()
        {
            string mostrado = null, titulo = null;
            using (new Dialogo<frmVisualizacao>(f =>
            {
                titulo = f.Text;
                // The viewer's first child control carries the rendered report text.
                mostrado = Campo<CrystalDecisions.Windows.Forms.CrystalReportViewer>(f, "crystalReportViewer1").Controls[0].Text;
            }))
                PellaRexNet.Me.CrystalReport.Show(Modelo());
            // The caption starts with the report title followed by '|'.
            Assert.StartsWith("Produtos|", titulo);
            AssertRelatorio(mostrado);
        }

        [Fact]
        public void Recusas_ArquivoAusenteSemDadosEImpressoraNaoCadastrada()
        {
            var cr = PellaRexNet.Me.CrystalReport;
            string impressora = _pasta + "recusa.txt";
            // A missing file gives version -1 and leaves the first expected message.
            Assert.Equal(-1, cr.VersaoRelatorio(_pasta + "nao_existe.rpt"));
            // Each refusal leaves exactly one message, in the order checked below, and none writes
            // the printer file.
            cr.Show(new mCrystalObject { NomeRelatorio = "nao_existe", LocalArquivoRelatorio = _pasta, Impressora = impressora });
            cr.Clear();
            cr.AddDataTable(new DataTable(), "dados_teste_produto");
            cr.Show(Modelo(impressora)); // no rows: nothing printed
            // With no printer registered, no id exists for 'Laser Fiscal', so the send is refused.
            PellaRexNet.Me.Helper.ExecutaInstrucaoSQL("delete from impressora_de_relatorio where id > 0");
            PellaRexNet.Me.Util.EnviarImpressaoLinearPrint("outra", "Laser Fiscal", _pasta + "rel_teste.rpt");
            Assert.False(File.Exists(impressora));
            Assert.Collection(_respostas.Mensagens,
                m => Assert.StartsWith("Arquivo de relatório não encontrado no caminho: " + _pasta + "nao_existe.rpt", m),
                m => Assert.StartsWith("Arquivo: nao_existe.rpt não encontrado no diretório:\n" + _pasta, m),
                m => Assert.Equal("Não foram encontradas informações para a opção de filtro informada.", m),
                m => Assert.Equal("Id de impressora não encontrado, selecione outra impressora.", m));
        }

        [Fact]
        public void FilaDeImpressao_CadastraEnfileiraListaReimprimeEApaga()
        {
            var h = PellaRexNet.Me.Helper;
            string host = PellaRexNet.Me.Library.RecuperaNomeComputador();
            // Starts from an empty queue and printer list, and recreates the user with
            // uselinearprint = 1 and a usuariomulti row.
            h.ExecutaInstrucaoSQL("delete from filarelatorios where id > 0");
            h.ExecutaInstrucaoSQL("delete from impressora_de_relatorio where id > 0");
            h.ExecutaInstrucaoSQL($"delete from usuario where us_cod = {Usuario}");
            h.ExecutaInstrucaoSQL($"insert into usuario (us_cod, us_nome, uselinearprint) values ({Usuario}, 'Operador', 1)");
            h.ExecutaInstrucaoSQL($"delete from usuariomulti where us_cod = {Usuario}");
            h.ExecutaInstrucaoSQL($"insert into usuariomulti (us_cod, acesso, permissao) values ({Usuario}, 22, 1)");
            _respostas.Sim = true;
            // Filled inside the using block and asserted after it, once the queue form is
            // disposed.
            int listadas = -1, impressas = -1;

            // Handlers nest in the order the dialogs open: the preview's print button opens the
            // printer list, whose toolbar opens registration and later the print dialog, each
            // while its parent is modal.
            using (new Dialogo<frmVisualizacao>(visualizacao =>
            {
                using (new Dialogo<FrmListaImpressorasRelatorio>(lista =>
                {
                    using (new Dialogo<frmCadastrarImpressoras>(cadastro =>
                    {
                        Campo<ComboBox>(cadastro, "cboImpressora").Text = "Laser Fiscal";
                        Campo<Button>(cadastro, "cmdSalvar").PerformClick();
                    }))
                        Invoca(lista, "toolImpressoras_Click");
                    var impressoras = Campo<DataGridView>(lista, "DBGrid1");
                    // Row 0 is the only registered printer; it is made both the current cell and
                    // the selected row.
                    Action escolhe = () => { impressoras.CurrentCell = impressoras.Rows[0].Cells[1]; impressoras.Rows[0].Selected = true; };
                    escolhe(); // the user picks the printer
                    Invoca(lista, "toolImpressoraPadrao_Click");
                    // Column 5 holds the default flag that toolImpressoraPadrao_Click sets.
                    Assert.True((bool)impressoras.Rows[0].Cells[5].Value);
                    escolhe();
                    using (new Dialogo<frmImprimirRelatorio>(imprimir =>
                    {
                        // Two copies become two queue rows, as the count below checks.
                        Campo<NumericUpDown>(imprimir, "numCopias").Value = 2;
                        Campo<Button>(imprimir, "cmdImprimir").PerformClick();
                    }))
                        Invoca(lista, "ToolConfirmar_Click");
                }))
                    Campo<ToolStripItem>(visualizacao, "ToolImprimir").PerformClick();
            }))
                PellaRexNet.Me.CrystalReport.Show(Modelo());

            // Each copy is queued for this machine and printer as a pending PDF with its content
            // stored.
            Assert.Equal(2L, h.RecuperaQuantidadeRegistroTabela("filarelatorios", $"nomemaquina = '{host}' and impressora = 'Laser Fiscal' and statusimpressao = 0 and nomearquivo like '%.pdf' and arquivo is not null"));
            // Marking all as printed makes the screen's initial filter list none.
            h.ExecutaInstrucaoSQL("update filarelatorios set statusimpressao = 1 where id > 0");

            using (var fila = new frmListarImpressoes())
            {
                var grade = Campo<DataGridView>(fila, "DBGrid1");
                listadas = grade.Rows.Count; // the not-printed filter: none
                // Index 2 lists printed rows too.
                Campo<ComboBox>(fila, "cboTipo").SelectedIndex = 2;
                Invoca(fila, "cmdConfirmar_Click");
                Assert.Equal(2, grade.Rows.Count);
                Assert.Equal("Laser Fiscal", grade.Rows[0].Cells[4].Value);
                Assert.Equal(true, grade.Rows[0].Cells[5].Value); // printed: ticked
                grade.Rows[0].Cells[0].Value = true;
                // Ticking column 0 and confirming reprints: that row goes back to status 0,
                // leaving one pending.
                Invoca(fila, "ToolConfirmar_Click");
                impressas = (int)h.RecuperaQuantidadeRegistroTabela("filarelatorios", "statusimpressao = 0");
                grade.Rows[0].Cells[0].Value = true;
                grade.Rows[1].Cells[0].Value = true;
                // Both ticked rows are deleted, leaving the table empty.
                Invoca(fila, "TbsCancelar_Click");
            }
            Assert.Equal(0, listadas);
            Assert.Equal(1, impressas);
            Assert.Equal(0L, h.RecuperaQuantidadeRegistroTabela("filarelatorios", "1 = 1"));
            // Setting the default also stores the printer name in config_sistema under
            // PADRAOIMPRESSAO_PRINT for this user.
            Assert.Equal("Laser Fiscal", (object)h.LerNome("config_sistema", "valor", "C", $"chave = 'PADRAOIMPRESSAO_PRINT' and usuario = {Usuario}")[0].Value);
        }
    }
}
