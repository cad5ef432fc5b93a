/*
 * Drives PellaRex.Net's forms and user controls the way calling code would, and checks what they
 * show and return. The constructor gives each test instance its own temp folder, which Dispose
 * deletes, and builds and fills the dependency container anew. Dialogo<T> hands the dialog opened
 * inside its using block to a callback, and MensagemBox.Responde captures a message box's text.
 * Clicks, key presses and focus loss are raised by invoking the controls' protected On... methods
 * through reflection. Database cases call IniciarBanco first, insert companies 901 and 902, and
 * delete them in finally so a failed assertion leaves no rows behind.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PellaRex.Net;
using PellaRex.Net.Controller;
using PellaRex.Net.Forms;
using PellaRex.Net.Modelos;
using PellaRex.Net.UserControls;
using Xunit;
using static PellaRex.Net.Enums;

namespace Program.Tests
{
    /// <summary>
    /// PellaRex.Net's screens and controls under Xvfb, called as a caller calls them. The cases
    /// that read a table start PellaRex.Net against the local MariaDB as the README's example does
    /// (test.sh makes velrivel_teste and the security library's logins).
    /// </summary>
    public class PellaRexTelasTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives a GUID without hyphens, so the name is unique per instance. xUnit
        /// builds a new instance for every test, so each test gets its own folder.
        /// </summary>
        private readonly string _pasta = Path.Combine(Path.GetTempPath(), "pellarex_telas_" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Runs before every test. The folder must exist before IniciarNoBancoDeTeste uses it. The
        /// container is built and filled here in the same order as the setup test:
        /// InstanciaContainer, then InjetarDependencias.
        /// </summary>
        public PellaRexTelasTests()
        {
            Directory.CreateDirectory(_pasta);
            PellaRex.Net.Setup.InstanciaContainer();
            PellaRex.Net.Setup.InjetarDependencias();
        }

        public void Dispose()
        {
            // true makes the delete recursive, so whatever a test wrote into the folder goes with
            // it.
            Directory.Delete(_pasta, true);
        }

        private void IniciarBanco()
        {
            // Points PellaRex.Net at the test database using this test's folder. The connection
            // assert below fails fast, so a missing database shows up here rather than as a
            // puzzling screen failure later.
            PellaRexStartTests.IniciarNoBancoDeTeste(_pasta);
            Assert.True(PellaRexNet.Me.Helper.TestarConexaoBanco());
        }

        /// <summary>
        /// searchAllChildren is true, so nested panels are searched too. Single throws if the name
        /// is missing or repeated, and the cast throws if the control found is not a T.
        /// </summary>
        private static T Acha<T>(Control raiz, string nome) where T : Control => (T)raiz.Controls.Find(nome, true).Single();

        /// <summary>
        /// Toolbar buttons are ToolStripItems, not Controls, so Controls.Find can't reach them.
        /// This walks every ToolStrip in the form and returns the first item with that name; First
        /// throws if no strip has one.
        /// </summary>
        private static ToolStripItem Botao(Form tela, string nome) =>
            Todos(tela).OfType<ToolStrip>().Select(t => t.Items.Find(nome, true).FirstOrDefault()).First(i => i != null);

        /// <summary>
        /// Depth-first, with each control listed before its children, so Botao also reaches
        /// ToolStrips nested inside containers.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> Todos(Control raiz) =>
            raiz.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Todos(c)));

        // The user's click on a row's check box: the current row moves there and CellContentClick is raised.
        private static void Clica(DataGridView grid, int linha)
        {
            // Column 0 is the check-box column, as GridBasico lays it out and as the SelecaoDados
            // assertions read it.
            grid.CurrentCell = grid.Rows[linha].Cells[0];
            // OnCellContentClick is protected, so reflection calls it directly. This raises
            // CellContentClick for the same column and row without a real mouse event.
            typeof(DataGridView).GetMethod("OnCellContentClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, linha) });
        }

        /// <summary>
        /// SingleOrDefault returns null when no wait screen is open and throws if two are. The
        /// nested-start test relies on this to show that a second AguardeIniciar opens no second
        /// form.
        /// </summary>
        private static AguardeProcessando TelaAguarde() =>
            Application.OpenForms.OfType<AguardeProcessando>().SingleOrDefault();

        /// <summary>A screen's labels, top to bottom, as the user reads them (from the screen's own thread).</summary>
        private static string Textos(Form tela) =>
            (string)tela.Invoke(new Func<string>(() => string.Join("|", tela.Controls.OfType<Label>().OrderBy(l => l.Top).Select(l => l.Text))));

        // Wait and progress screens
        [Fact]
        public void AguardeMostraMensagemEmOutraThreadEFechaNoUltimoFinalizar()
        {
            // AguardeIniciar gets a shown parent form because the wait screen disables the parent
            // while it runs, which the Enabled asserts check.
            using (var pai = new Form())
            {
                pai.Show();
                var library = PellaRexNet.Me.Library;
                library.AguardeIniciar(pai, TipoMensagemAguarde.carregandoInformacoes);
                library.AguardeIniciar(pai, TipoMensagemAguarde.conexaoServidor, "outra"); // nested: the open form stays
                Assert.True(library.AguardeEmExecucao());
                Assert.False(pai.Enabled);
                var tela = TelaAguarde();
                Assert.NotNull(tela);
                Assert.True(tela.Visible);
                Assert.True(tela.InvokeRequired); // its own thread
                // Only the first start's message shows; the nested call with conexaoServidor and
                // "outra" does not replace it.
                Assert.Equal("Carregando Informações ...", Textos(tela));

                // The starts are counted: after two starts, the first AguardeFinalizar leaves the
                // wait running, and only the second re-enables the parent.
                library.AguardeFinalizar();
                Assert.True(library.AguardeEmExecucao());
                library.AguardeFinalizar();
                Assert.False(library.AguardeEmExecucao());
                Assert.True(pai.Enabled);
                // The form runs on its own thread, so finishing may dispose it or only hide it;
                // either outcome passes.
                Assert.True(tela.IsDisposed || !tela.Visible);
                library.AguardeFinalizar(); // harmless
            }
        }

        [Fact]
        public void ProgressMostraMensagensEAguardeEFinaliza()
        {
            var progresso = PellaRexNet.Me.Progress;
            progresso.ShowProgress("Lendo", true, "linha 2");
            frmProgresso tela = null;
            // The progress form appears asynchronously. The loop polls up to 100 times, 50 ms
            // apart (about 5 s), until a form is open and has a handle; Textos needs that handle
            // to Invoke.
            for (int i = 0; i < 100 && (tela == null || !tela.IsHandleCreated); i++)
            {
                Thread.Sleep(50);
                tela = Application.OpenForms.OfType<frmProgresso>().FirstOrDefault();
            }
            Assert.NotNull(tela);
            Assert.True(progresso.EmExecucao());
            Func<string> textos = () => Textos(tela);
            // The labels are set from the form's own thread, so each check polls up to 40 × 50 ms
            // = 2 s before the final assert.
            for (int i = 0; i < 40 && textos() != "Lendo|linha 2"; i++) Thread.Sleep(50);
            Assert.Equal("Lendo|linha 2", textos());

            // ShowAguarde reuses the open form: the first label takes the wait message and the
            // second, which held "linha 2", becomes empty.
            progresso.ShowAguarde(TipoMensagemAguarde.carregandoInformacoes);
            for (int i = 0; i < 40 && textos() != "Carregando Informações ...|"; i++) Thread.Sleep(50);
            Assert.Equal("Carregando Informações ...|", textos());

            progresso.Finaliza();
            Assert.False(progresso.EmExecucao());
            var seguidas = System.Threading.Tasks.Task.Run(() => { for (int i = 0; i < 5; i++) { progresso.ShowAguarde(); progresso.Finaliza(); } }); // at once, as ShowException does
            // All five show/finish pairs must complete within 10 s. After a 500 ms settle, no
            // visible progress form may remain.
            Assert.True(seguidas.Wait(10000));
            Thread.Sleep(500);
            Assert.Empty(Application.OpenForms.OfType<frmProgresso>().Where(f => !f.IsDisposed && f.Visible));
        }

        [Fact]
        public void ProgressDeDuasInstanciasCadaUmaComSuaMensagem()
        {
            var primeiro = new ShowProgressController();
            var segundo = new ShowProgressController();
            primeiro.ShowAguarde();
            segundo.ShowAguarde();
            // Finishing the second controller must leave exactly one visible progress form, the
            // first one's, which Single checks at the lookup below.
            segundo.Finaliza();
            primeiro.ShowProgress("Ainda lendo"); // the first keeps its own form and message
            Assert.True(primeiro.EmExecucao());
            var tela = Application.OpenForms.OfType<frmProgresso>().Single(f => !f.IsDisposed && f.Visible);
            for (int i = 0; i < 40 && Textos(tela) != "Ainda lendo|"; i++) Thread.Sleep(50);
            Assert.Equal("Ainda lendo|", Textos(tela));
            primeiro.Finaliza();
            Assert.False(primeiro.EmExecucao());
        }

        // Grids
        private static void GridBasico(DataGridView grid, Action<TipoInfo, string, int> header, Action<int, object> row)
        {
            // The header and row callbacks let LibraryGrid and the Library.Grid wrapper be fed
            // identically. Each row call takes a column index and a value, and three calls make
            // one row. The sample therefore yields three rows: (false, 1, Caixa), (false, 2,
            // Fardo), (false, 3, Pacote).
            header(TipoInfo.Marcacao, "Sel", 40);
            header(TipoInfo.Texto, "Código", 60);
            header(TipoInfo.Texto, "Descrição", 200);
            foreach (var (codigo, descricao) in new[] { (1, "Caixa"), (2, "Fardo"), (3, "Pacote") })
            {
                row(0, false);
                row(1, codigo);
                row(2, descricao);
            }
        }

        /// <summary>A whole-row, single-selection grid filling a shown form.</summary>
        private static DataGridView GradeNaTela(Form tela)
        {
            // With AllowUserToAddRows off, Rows.Count counts only data rows and no trailing
            // new-row. The form is shown so the grid has a handle and selection works.
            var grid = new DataGridView { Dock = DockStyle.Fill, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, AllowUserToAddRows = false };
            tela.Controls.Add(grid);
            tela.Show();
            return grid;
        }

        [Fact]
        public void LibraryGridCabecalhosLinhasNavegacaoEMarcacao()
        {
            using (var tela = new Form { Size = new Size(400, 300) })
            {
                var grid = GradeNaTela(tela);
                var lib = new LibraryGrid(grid);
                GridBasico(grid, (t, d, w) => lib.AddHeader(t, d, w), lib.AddRow);
                // Lets the shown form process pending layout and handle messages before selection
                // and navigation are checked.
                Application.DoEvents();

                Assert.Equal(new[] { "Sel", "Código", "Descrição" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
                Assert.IsType<DataGridViewCheckBoxColumn>(grid.Columns[0]);
                Assert.Equal(3, grid.Rows.Count);
                var rotulo = new ToolStripLabel();
                grid.Rows[0].Selected = true;
                // From row 0, Ultimo selects index 2. Proximo from the last row then wraps to 0,
                // and the label reads "1 de 3": the 1-based position out of the row count.
                lib.NavegarGrid(TipoNavegacao.Ultimo, rotulo);
                Assert.Equal(2, lib.RecuperaIndexSelecionado());
                // The argument is a column index, so column 2 of the selected row is the
                // description.
                Assert.Equal("Pacote", lib.RecuperaInformacaoGrid<string>(2));
                lib.NavegarGrid(TipoNavegacao.Proximo, rotulo); // wraps
                Assert.Equal(0, lib.RecuperaIndexSelecionado());
                Assert.Contains("1 de 3", rotulo.Text);
                // Looks for id 3 in column 1, the code column, and selects that row, leaving
                // exactly one row selected.
                lib.PosicionaGridPorId(grid, 3, 1); // from row 0
                Assert.Equal("Pacote", lib.RecuperaInformacaoGrid<string>(2));
                Assert.Single(grid.SelectedRows);

                Assert.False(lib.PossuiColunaChecada(0));
                // Every check box starts false, as GridBasico added it. After ticking all of
                // column 0, PossuiColunaChecada turns true.
                lib.ChecarTodosRegistrosColuna(0, true);
                Assert.True(lib.PossuiColunaChecada(0));
            }
        }

        [Fact]
        public void LibraryGridDoFuncoesCabecalhosLinhasNavegacaoEMarcacao()
        {
            using (var tela = new Form { Size = new Size(400, 300) })
            {
                var grid = GradeNaTela(tela);
                var g = PellaRexNet.Me.Library.Grid(grid);
                GridBasico(grid, (t, d, w) => g.AddHeader(t, d, w), g.AddRow);
                Application.DoEvents();

                Assert.Equal(new[] { "Sel", "Código", "Descrição" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
                Assert.Equal(3, grid.Rows.Count);
                grid.Rows[0].Selected = true;
                var rotulo = new ToolStripLabel();
                // Proximo from 0 goes to 1 (Fardo). The two Anterior steps below go 1 → 0 → 2, and
                // the label shows the 1-based "3 de 3".
                g.NavegarGrid(TipoNavegacao.Proximo, rotulo);
                Assert.Equal(1, g.RecuperaIndexSelecionado());
                Assert.Equal("Fardo", g.RecuperaInformacaoGrid<string>(2));
                g.NavegarGrid(TipoNavegacao.Anterior, rotulo);
                g.NavegarGrid(TipoNavegacao.Anterior, rotulo); // wraps to the last
                Assert.Equal(2, g.RecuperaIndexSelecionado());
                Assert.Contains("3 de 3", rotulo.Text);
                // Selects the row whose column 1 holds id 2, which is index 1.
                g.PosicionaGridPorId(2, 1);
                Assert.Equal(1, g.RecuperaIndexSelecionado());

                // Ticking column 0 is enough for PossuiColunaChecada. ChecarTodosRegistrosColuna
                // with false then clears every row, so the check turns false again.
                g.ChecarColunaGrid(0);
                Assert.True(g.PossuiColunaChecada(0));
                g.ChecarTodosRegistrosColuna(0, false);
                Assert.False(g.PossuiColunaChecada(0));
            }
        }

        [Fact]
        public void GridDuasGradesNaMesmaTelaCadaUmaComSeuControle()
        {
            using (var tela = new Form { Size = new Size(400, 300) })
            {
                var grade1 = GradeNaTela(tela);
                var grade2 = new DataGridView { Dock = DockStyle.Bottom, AllowUserToAddRows = false };
                tela.Controls.Add(grade2);
                var g1 = PellaRexNet.Me.Library.Grid(grade1);
                var g2 = PellaRexNet.Me.Library.Grid(grade2);
                foreach (var cabecalho in new[] { "Código", "Descrição" })
                {
                    g1.AddHeader(TipoInfo.Texto, cabecalho, 100);
                    g2.AddHeader(TipoInfo.Texto, cabecalho, 100);
                }
                // Each grid keeps its own expected total. With 3 rows added out of 3,
                // GridEmPreenchimento is false; raising g2's total to 4 makes only g2 report true.
                g1.AddTotalCount(3);
                g2.AddTotalCount(3);
                foreach (var (codigo, descricao) in new[] { (1, "Caixa"), (2, "Fardo"), (3, "Pacote") })
                {
                    // Each tag lands on the row that the following AddRow calls fill, as the Tag
                    // assertions show: codes on grade1, descriptions on grade2.
                    g1.AddTag(codigo);
                    g2.AddTag(descricao);
                    g1.AddRow(0, codigo);
                    g1.AddRow(1, descricao);
                    g2.AddRow(0, codigo);
                    g2.AddRow(1, descricao);
                }

                Assert.Equal(new object[] { 1, 2, 3 }, grade1.Rows.Cast<DataGridViewRow>().Select(r => r.Tag));
                Assert.Equal(new object[] { "Caixa", "Fardo", "Pacote" }, grade2.Rows.Cast<DataGridViewRow>().Select(r => r.Tag));
                Assert.False(g1.GridEmPreenchimento());
                g2.AddTotalCount(4);
                Assert.False(g1.GridEmPreenchimento()); // the other grid's total
                Assert.True(g2.GridEmPreenchimento());
            }
        }

        [Fact]
        public void GridMultiSelecaoNavegaMovendoASelecao()
        {
            using (var tela = new Form { Size = new Size(400, 300) })
            {
                var grid = GradeNaTela(tela);
                grid.MultiSelect = true;
                var g = PellaRexNet.Me.Library.Grid(grid);
                GridBasico(grid, (t, d, w) => g.AddHeader(t, d, w), g.AddRow);
                Application.DoEvents();

                grid.Rows[0].Selected = true;
                g.NavegarGrid(TipoNavegacao.Proximo);
                // With MultiSelect on, navigation moves the selection rather than extending it, so
                // exactly one row is selected after each step.
                Assert.Equal(new[] { 1 }, grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index));
                g.NavegarGrid(TipoNavegacao.Anterior);
                Assert.Equal(new[] { 0 }, grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index));
            }
        }

        // Pick lists
        [Fact]
        public void SelecaoDadosDeListaMarcaEConfirma()
        {
            // ItensSelecionados "7" pre-ticks the row with code 7 (Fardo), which the second assert
            // in the callback confirms.
            var modelo = new MSelecaoDados
            {
                MultiSelecao = true,
                ItensSelecionados = "7",
                ListaDados = new[] { ("12", "Caixa"), ("7", "Fardo"), ("3", "Pacote") }
                    .Select(t => new MSelecaoDados { CampoCodigo = t.Item1, CampoDescricao = t.Item2 }).ToList()
            };
            // The callback receives the SelecaoDados form that ShowDialog opens in the using body,
            // and confirms from there.
            using (new Dialogo<SelecaoDados>(tela =>
            {
                Application.DoEvents();
                var grid = Acha<DataGridView>(tela, "DBGridSelecaoDados");
                Assert.Equal(new[] { "Caixa", "Fardo", "Pacote" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[2].Value));
                Assert.Equal(new[] { false, true, false }, grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToBoolean(r.Cells[0].Value)));
                Clica(grid, 0); // tick Caixa
                Botao(tela, "ToolConfirmar").PerformClick();
            }))
            using (var frm = new SelecaoDados(modelo))
                frm.ShowDialog();
            // Ticked codes 7 and 12 come back as "7,12". As strings, "12" would sort before "7",
            // so the order is numeric.
            Assert.Equal("7,12", modelo.ItensSelecionados);

            // Without MultiSelecao, confirming the preselected code fills the model's own
            // CampoDescricao rather than returning a code list.
            var unico = new MSelecaoDados { ItensSelecionados = "7", ListaDados = modelo.ListaDados }; // one pick, confirmed at once
            using (new Dialogo<SelecaoDados>(tela => { Application.DoEvents(); Botao(tela, "ToolConfirmar").PerformClick(); }))
            using (var frm = new SelecaoDados(unico))
                frm.ShowDialog();
            Assert.Equal("Fardo", unico.CampoDescricao);

            // Codes that are not numbers (a text column) confirm too.
            var texto = new MSelecaoDados { MultiSelecao = true, ListaDados = new[] { ("CX", "Caixa"), ("FD", "Fardo") }
                .Select(t => new MSelecaoDados { CampoCodigo = t.Item1, CampoDescricao = t.Item2 }).ToList() };
            using (new RespostaAutomatica())
            using (new Dialogo<SelecaoDados>(tela => { Application.DoEvents(); Clica(Acha<DataGridView>(tela, "DBGridSelecaoDados"), 1); Botao(tela, "ToolConfirmar").PerformClick(); }))
            using (var frm = new SelecaoDados(texto))
                frm.ShowDialog();
            // Text codes come back as text: ticking row 1 selects FD and leaves CX unselected.
            Assert.Equal(("FD", "CX", true), (texto.ItensSelecionados, texto.ItensNaoSelecionados, texto.Checado));
        }

        [Fact]
        public void TelaPesquisaDadosLeTabela()
        {
            IniciarBanco();
            PellaRexNet.Me.Helper.ExecutaInstrucaoSQL("delete from empresa where emp_codigo in (901, 902)");
            PellaRexNet.Me.Helper.ExecutaInstrucaoSQL("insert into empresa (emp_codigo, emp_razao) values (901, 'Tela Um'), (902, 'Tela Dois')");
            try
            {
                MSelecaoDados modelo;
                using (new Dialogo<SelecaoDados>(tela =>
                {
                    var grid = Acha<DataGridView>(tela, "DBGridSelecaoDados");
                    // The grid fills from the database after the form opens. The loop pumps
                    // messages up to 100 × 20 ms = 2 s until rows appear.
                    for (int i = 0; i < 100 && grid.Rows.Count == 0; i++) { Application.DoEvents(); Thread.Sleep(20); }
                    // Rows are ordered by description ("Tela Dois" before "Tela Um"), not by code.
                    Assert.Equal(new[] { "Tela Dois", "Tela Um" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[2].Value));
                    Clica(grid, 0);
                    Botao(tela, "ToolConfirmar").PerformClick();
                }))
                    modelo = PellaRexNet.Me.Library.TelaPesquisaDados("empresa", "emp_codigo", "emp_razao", "emp_codigo in (901, 902)", "901");
                // The preselection "901" was already ticked, and clicking row 0 (Tela Dois, 902)
                // adds 902, giving "901,902".
                Assert.Equal("901,902", modelo.ItensSelecionados);
            }
            finally
            {
                // Cleanup sits in finally so the rows are removed even when an assertion inside
                // the dialog fails.
                PellaRexNet.Me.Helper.ExecutaInstrucaoSQL("delete from empresa where emp_codigo in (901, 902)");
            }
        }

        // Pick lists, the controls
        private static Form Mostra(params Control[] controles)
        {
            // Stacks the controls 30 px apart from y = 5, each 400 px wide. The form is shown and
            // messages are pumped so every control has its handle before the test uses it.
            var tela = new Form { Size = new Size(600, 200) };
            for (int i = 0; i < controles.Length; i++) { controles[i].Top = 5 + 30 * i; controles[i].Width = 400; }
            tela.Controls.AddRange(controles);
            tela.Show();
            Application.DoEvents();
            return tela;
        }

        /// <summary>
        /// Looks up the protected On&lt;evento&gt; overload whose one parameter is exactly the
        /// runtime type of args, then calls it. This raises the event as a key press or focus loss
        /// would.
        /// </summary>
        private static void Dispara(Control controle, string evento, EventArgs args) =>
            controle.GetType().GetMethod("On" + evento, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new[] { args.GetType() }, null).Invoke(controle, new object[] { args });

        private static void InsereEmpresas()
        {
            // Deletes before inserting, so a run after an interrupted test still starts with
            // exactly these two rows.
            PellaRexNet.Me.Helper.ExecutaInstrucaoSQL("delete from empresa where emp_codigo in (901, 902)");
            PellaRexNet.Me.Helper.ExecutaInstrucaoSQL("insert into empresa (emp_codigo, emp_razao) values (901, 'Tela Um'), (902, 'Tela Dois')");
        }

        [Fact]
        public void CoreNetComboDeListaPosicionaEBuscaComMais()
        {
            // CodigoDescricao shows each item as "code-description", such as "7-Fardo", both in
            // the combo and in its search grid.
            var combo = new CoreNetCombo { ExibeInformacaoCombo = EnuExibeCombo.CodigoDescricao };
            using (Mostra(combo))
            {
                combo.Add(12, "Caixa");
                combo.Add(7, "Fardo");
                // The code is passed as text. RecuperaValor returns the code as a long (7L) for
                // codigo, or the displayed text for descricao.
                combo.CarregaControle("7");
                Assert.Equal(7L, combo.RecuperaValor(CoreNetCombo.EnuTipoCarregamento.codigo));
                Assert.Equal("7-Fardo", combo.RecuperaValor(CoreNetCombo.EnuTipoCarregamento.descricao));

                // Oemplus ("+") pressed in the inner cboCombo opens the search over the combo's
                // own items.
                using (new Dialogo<SelecaoDados>(tela =>
                {
                    Application.DoEvents();
                    var grid = Acha<DataGridView>(tela, "DBGridSelecaoDados");
                    Assert.Equal(new[] { "12-Caixa", "7-Fardo" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[2].Value));
                    // The single-pick search takes the current row rather than a check box, so row
                    // 0 (12-Caixa) becomes the value.
                    grid.CurrentCell = grid.Rows[0].Cells[1];
                    Botao(tela, "ToolConfirmar").PerformClick();
                }))
                    Dispara(Acha<ComboBox>(combo, "cboCombo"), "KeyDown", new KeyEventArgs(Keys.Oemplus));
                Assert.Equal(12L, combo.RecuperaValor(CoreNetCombo.EnuTipoCarregamento.codigo));

                // A later search left with Sair keeps the choice.
                using (new Dialogo<SelecaoDados>(tela => Botao(tela, "TbsSair").PerformClick()))
                    Dispara(Acha<ComboBox>(combo, "cboCombo"), "KeyDown", new KeyEventArgs(Keys.Oemplus));
                Assert.Equal(12L, combo.RecuperaValor(CoreNetCombo.EnuTipoCarregamento.codigo));

                // After Clear the search offers only what was added since.
                combo.Clear();
                combo.Add(20, "Palete");
                using (new Dialogo<SelecaoDados>(tela =>
                {
                    Application.DoEvents();
                    Assert.Equal(new[] { "20-Palete" }, Acha<DataGridView>(tela, "DBGridSelecaoDados").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[2].Value));
                }))
                    Dispara(Acha<ComboBox>(combo, "cboCombo"), "KeyDown", new KeyEventArgs(Keys.Oemplus));
            }
        }

        [Fact]
        public void CoreNetComboDaTabela()
        {
            IniciarBanco();
            InsereEmpresas();
            try
            {
                var combo = new CoreNetCombo { CampoTabela = "empresa", CampoCodigo = "emp_codigo", CampoDescricao = "emp_razao", CriterioQuery = "emp_codigo in (901, 902)" };
                using (Mostra(combo))
                {
                    // Only rows matching CriterioQuery are loaded from the table, so ListCount is
                    // 2.
                    Assert.Equal(2, combo.ListCount);
                    combo.CarregaControle("901");
                    // ExibeInformacaoCombo is left unset here, and the description comes back as
                    // the bare emp_razao, "Tela Um".
                    Assert.Equal("Tela Um", combo.RecuperaValor(CoreNetCombo.EnuTipoCarregamento.descricao));
                }
            }
            finally { PellaRexNet.Me.Helper.ExecutaInstrucaoSQL("delete from empresa where emp_codigo in (901, 902)"); }
        }

        [Fact]
        public void CoreNetComboMultiSelecaoDeListaDevolveMarcados()
        {
            var multi = new CoreNetComboMultiSelecao();
            using (var janela = Mostra(multi))
            {
                multi.Add(12, "Caixa");
                multi.Add(7, "Fardo");
                multi.Add(3, "Pacote");
                using (new Dialogo<SelecaoDados>(tela =>
                {
                    Application.DoEvents();
                    var grid = Acha<DataGridView>(tela, "DBGridSelecaoDados");
                    Clica(grid, 0); // Caixa
                    Clica(grid, 2); // Pacote
                    Botao(tela, "ToolConfirmar").PerformClick();
                }))
                    Acha<Button>(multi, "btnAbrirTela").PerformClick();
                // Ticked 12 and 3 come back as "3,12", in numeric order, and the unticked 7 comes
                // back as the only unselected code.
                Assert.Equal("3,12", multi.RegistrosSelecionados());
                Assert.Equal("7", multi.RegistrosNaoSelecionados());
                var caixa = Acha<TextBox>(multi, "txtVisualizacao");
                Assert.Equal("3,12", caixa.Text);
                Assert.True(caixa.Width > 300 && caixa.Parent.Right <= Acha<Button>(multi, "btnAbrirTela").Left); // beside the button, readable

                // A second such control keeps its own selection.
                var outro = new CoreNetComboMultiSelecao();
                outro.Add(2, "Fardo");
                janela.Controls.Add(outro);
                using (new Dialogo<SelecaoDados>(t => { Clica(Acha<DataGridView>(t, "DBGridSelecaoDados"), 0); Botao(t, "ToolConfirmar").PerformClick(); }))
                    Acha<Button>(outro, "btnAbrirTela").PerformClick();
                Assert.Equal(("3,12", "2"), (multi.RegistrosSelecionados(), outro.RegistrosSelecionados()));
            }
        }

        [Fact]
        public void CoreNetSelecaoSimplesDeListaEDaTabela()
        {
            var lista = new CoreNetSelecaoSimples();
            using (Mostra(lista))
            {
                lista.Add(42, "Caixa");
                lista.CarregaCampos(42);
                Assert.Equal((42L, "Caixa"), (lista.RecuperaCampoId(), lista.RecuperaCampoDescricao()));
                // txtCodigo shows the code zero-padded to six digits: 42 becomes "000042".
                Assert.Equal("000042", Acha<TextBox>(lista, "txtCodigo").Text);
            }

            IniciarBanco();
            InsereEmpresas();
            try
            {
                var tabela = new CoreNetSelecaoSimples { CampoTabela = "empresa", CampoCodigo = "emp_codigo", CampoDescricao = "emp_razao", CriterioQuery = "emp_codigo in (901, 902)" };
                using (Mostra(tabela))
                {
                    tabela.CarregaCampos(902);
                    Assert.Equal((902L, "Tela Dois"), (tabela.RecuperaCampoId(), tabela.RecuperaCampoDescricao()));

                    string texto = null;
                    // 903 is outside the criterion, so loading it raises the captured message box
                    // and leaves the id at 0.
                    using (MensagemBox.Responde(DialogResult.OK, t => texto = t))
                        tabela.CarregaCampos(903);
                    Assert.Equal("Item inexistente ou inativo.", texto);
                    Assert.Equal(0L, tabela.RecuperaCampoId());

                    using (new Dialogo<SelecaoDados>(tela =>
                    {
                        var grid = Acha<DataGridView>(tela, "DBGridSelecaoDados");
                        for (int i = 0; i < 100 && grid.Rows.Count == 0; i++) { Application.DoEvents(); Thread.Sleep(20); }
                        Assert.Equal(new[] { "Tela Dois", "Tela Um" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[2].Value));
                        // After the description sort, row 1 is Tela Um, so picking it sets 901.
                        grid.CurrentCell = grid.Rows[1].Cells[1];
                        Botao(tela, "ToolConfirmar").PerformClick();
                    }))
                        Acha<Button>(tabela, "btnBusca").PerformClick();
                    Assert.Equal((901L, "Tela Um"), (tabela.RecuperaCampoId(), tabela.RecuperaCampoDescricao()));
                    using (new Dialogo<SelecaoDados>(tela => Botao(tela, "TbsSair").PerformClick())) // a later search left with Sair
                        Acha<Button>(tabela, "btnBusca").PerformClick();
                    Assert.Equal((901L, "Tela Um"), (tabela.RecuperaCampoId(), tabela.RecuperaCampoDescricao()));
                }
            }
            finally { PellaRexNet.Me.Helper.ExecutaInstrucaoSQL("delete from empresa where emp_codigo in (901, 902)"); }
        }

        [Fact]
        public void CoreNetDateCompletaLimitaECalendario()
        {
            // Date text depends on culture: pt-BR gives dd/MM/yyyy. The previous culture is
            // restored in finally so later tests on this thread are unaffected.
            var cultura = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("pt-BR");
            try
            {
                var data = new CoreNetDate { DataMinima = new DateTime(2020, 1, 1), DataMaxima = new DateTime(2030, 12, 31) };
                using (Mostra(data))
                {
                    var mascara = Acha<MaskedTextBox>(data, "mskControle");
                    data.Text = "050324"; // typed as the mask takes it: 05/03/24
                    // Leave is where the control completes the date, so the two-digit year 24
                    // becomes 2024.
                    Dispara(mascara, "Leave", EventArgs.Empty);
                    Assert.Equal("05/03/2024", data.Text);
                    // 1 Jan 2019 is before DataMinima, so on Leave it is replaced by 1 Jan 2020.
                    data.Text = "01012019";
                    Dispara(mascara, "Leave", EventArgs.Empty);
                    Assert.Equal("01/01/2020", data.Text); // clamped

                    using (new Dialogo<FrmCalendario>(tela =>
                    {
                        var calendario = Acha<MonthCalendar>(tela, "Calendario");
                        // The calendar opens on the control's current date, here the clamped 1 Jan
                        // 2020.
                        Assert.Equal(new DateTime(2020, 1, 1), calendario.SelectionStart);
                        calendario.SetDate(new DateTime(2025, 6, 15));
                        // Raising DateSelected after SetDate hands 15 Jun 2025 back to the
                        // control.
                        Dispara(calendario, "DateSelected", new DateRangeEventArgs(calendario.SelectionStart, calendario.SelectionEnd));
                    }))
                        Acha<Button>(data, "btnCalendario").PerformClick();
                    Assert.Equal("15/06/2025", data.Text);
                }

                // Limits never set do not clamp, and the calendar opens.
                var livre = new CoreNetDate();
                using (Mostra(livre))
                {
                    livre.Text = "150625";
                    Dispara(Acha<MaskedTextBox>(livre, "mskControle"), "Leave", EventArgs.Empty);
                    Assert.Equal("15/06/2025", livre.Text);
                    // An empty callback: the calendar opening without any limits set is all this
                    // checks.
                    using (new Dialogo<FrmCalendario>(tela => { }))
                        Acha<Button>(livre, "btnCalendario").PerformClick();
                }
            }
            finally { Thread.CurrentThread.CurrentCulture = cultura; }
        }

        [Fact]
        public void CoreNetBarraInformacaoMostraCampos()
        {
            var barra = new CoreNetBarraInformacao();
            using (Mostra(barra))
            {
                barra.Campo1Descricao = "Loja Centro";
                barra.Campo2Descricao = "Caixa 1";
                barra.Campo1ForeColor = Color.Blue;
                Application.DoEvents();
                // The getters return each text with a leading space, while lblCampo2 shows "Caixa
                // 1" without one.
                Assert.Equal((" Loja Centro", " Caixa 1"), (barra.Campo1Descricao, barra.Campo2Descricao));
                var campo1 = Acha<Label>(barra, "lblCampo1");
                Assert.True(campo1.Visible && campo1.Width > 0);
                Assert.Equal(Color.Blue, campo1.ForeColor);
                Assert.Equal("Caixa 1", Acha<Label>(barra, "lblCampo2").Text);
            }
        }

        // Text viewer
        [Fact]
        public void VisualizaTextoJsonIndentadoEColorido()
        {
            using (new Dialogo<FrmVisualizaTexto>(tela =>
            {
                Application.DoEvents();
                // Json is shown in a FastColoredTextBox, which the OfType lookup requires; XML
                // uses a RichTextBox.
                var caixa = tela.Controls.Find("txtTexto", true).OfType<FastColoredTextBoxNS.FastColoredTextBox>().Single();
                // Both sides are normalised to Environment.NewLine, so the check holds whichever
                // line ending the viewer produces. The expected Json is indented by two spaces.
                Assert.Equal("{\r\n  \"codigo\": 12,\r\n  \"nome\": \"Caixa\"\r\n}".Replace("\r\n", Environment.NewLine), caixa.Text.Replace("\r\n", Environment.NewLine).Replace("\n", Environment.NewLine));
                Assert.Contains(@"\red255\green165\blue0", caixa.Rtf); // the keys in orange
            }))
                PellaRexNet.Me.Library.VisualizaTextosLinguagem("{\"codigo\":12,\"nome\":\"Caixa\"}", TipoLinguagem.Json);
        }

        [Fact]
        public void VisualizaTextoXmlIndentadoEColorido()
        {
            using (new Dialogo<FrmVisualizaTexto>(tela =>
            {
                Application.DoEvents();
                var caixa = tela.Controls.Find("txtTexto", true).OfType<RichTextBox>().Single();
                Assert.Contains("<a>" , caixa.Text);
                // The child element is indented two spaces under its parent, and its attribute is
                // kept.
                Assert.Contains("\n  <b x=\"1\">texto</b>", caixa.Text);
                Assert.Contains(@"\red0\green0\blue255", caixa.Rtf); // the tags in blue
            }))
                PellaRexNet.Me.Library.VisualizaTextosLinguagem("<a><b x=\"1\">texto</b></a>", TipoLinguagem.XML);
        }

        // Errors and logs
        [Fact]
        public void ShowExceptionAlertaMostraMensagem()
        {
            string texto = null;
            using (MensagemBox.Responde(DialogResult.OK, t => texto = t))
            {
                // An Alerta exception shows exactly its message, "Código inválido".
                try { throw new PellaRexNetExeption("Código inválido", PellaRexNetExeption.ExceptionEnum.Alerta); }
                catch (Exception ex) { PellaRexNetExeption.ShowException(ex); }
            }
            Assert.Equal("Código inválido", texto);

            using (MensagemBox.Responde(DialogResult.OK, t => texto = t)) // a later error shows its own text
            {
                try { throw new InvalidOperationException("falha posterior"); }
                catch (Exception ex) { PellaRexNetExeption.ShowException(ex); }
            }
            // For a plain exception, the text only has to contain the message, not equal it.
            Assert.Contains("falha posterior", texto);
        }

        [Fact]
        public void TrataErroMostraEGravaLog()
        {
            string texto = null;
            string log = Path.Combine(_pasta, "erro.log");
            // TrataErro writes to LogSistema.Log beside the executable, not to the test folder.
            // Recording the file's length first lets the assert read only what this test appended.
            string padrao = Path.Combine(Repositorio.AppPathDiretorioExe, "LogSistema.Log");
            long antes = File.Exists(padrao) ? new FileInfo(padrao).Length : 0;
            using (MensagemBox.Responde(DialogResult.OK, t => texto = t))
            {
                try { throw new InvalidOperationException("falhou a leitura"); }
                catch (Exception ex) { PellaRexNet.Me.Library.TrataErro(ex, System.Reflection.MethodBase.GetCurrentMethod(), "obs 1"); }
            }
            Assert.Contains("falhou a leitura", texto);
            // The text names the calling method, which is passed in through
            // MethodBase.GetCurrentMethod.
            Assert.Contains("TrataErroMostraEGravaLog", texto);
            Assert.True(File.Exists(padrao), padrao);
            // Reading from the earlier length skips entries left by previous runs; a missing file
            // counts as length 0.
            Assert.Contains("falhou a leitura", File.ReadAllText(padrao).Substring((int)antes));

            using (MensagemBox.Responde(DialogResult.OK, t => texto = t))
            {
                // This overload also takes the method, an observation and two flags; the test
                // checks only that the message text contains "erro grave".
                try { throw new PellaRexNetExeption("erro grave", PellaRexNetExeption.ExceptionEnum.Erro); }
                catch (Exception ex) { PellaRexNetExeption.ShowException(ex, System.Reflection.MethodBase.GetCurrentMethod(), "obs 2", true, true); }
            }
            Assert.Contains("erro grave", texto);
        }
    }
}
