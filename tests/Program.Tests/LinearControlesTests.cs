/*
 * Covers the custom WinForms controls and the selection form: combos, date and money boxes, the
 * top bar, multi and simple selection, FrmSelecaodeDados and the Util helpers, then the same
 * controls backed by a database table. Each test switches to pt-BR, starts the container and shows
 * controls on real forms, which `_telas` tracks for disposal. User input is simulated by setting
 * text, clicking, or invoking the protected On<event> methods through reflection, and modal
 * dialogs are driven by `Dialogo` callbacks while they are open. The table-backed tests insert
 * companies 911 and 912 and always delete them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Linear.Controles.Net.Core;
using Linear.Controles.Net.Forms;
using Linear.Controles.Net.Geral;
using Linear.Controles.Net.Models;
using Linear.Controles.Net.SelecaoDados;
using PellaRex.Net.Controller;
using PellaRex.Net.Forms;
using Xunit;
using static PellaRex.Net.Enums;
using Timer = System.Windows.Forms.Timer;

namespace Program.Tests
{
    public class LinearControlesTests : IDisposable
    {
        /// <summary>
        /// A field initializer runs before the constructor body, so this captures the culture in
        /// effect before pt-BR is set, and Dispose restores it.
        /// </summary>
        private readonly CultureInfo _cultura = Thread.CurrentThread.CurrentCulture;
        private readonly List<Form> _telas = new List<Form>();

        public LinearControlesTests()
        {
            // pt-BR gives the comma decimal separator and dd/MM/yyyy, which assertions such as
            // "99,50" and "05/03/2024" depend on.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            // The container is created first; the dependencies are injected into it on the next
            // line.
            PellaRex.Net.Setup.InstanciaContainer();
            PellaRex.Net.Setup.InjetarDependencias();
        }

        public void Dispose()
        {
            _telas.ForEach(t => t.Dispose());
            Thread.CurrentThread.CurrentCulture = _cultura;
            TaldaRo.Setup.Clear();
        }

        /// <summary>
        /// `DoEvents` lets handle creation and Load run before the caller starts asserting.
        /// </summary>
        private Form Mostra(Form tela, params Control[] controles)
        {
            tela.Controls.AddRange(controles);
            _telas.Add(tela);
            tela.Show();
            Application.DoEvents();
            return tela;
        }

        /// <summary>
        /// The search includes nested controls. `Single` fails loudly if the name is missing or
        /// repeated.
        /// </summary>
        private static T Acha<T>(Control raiz, string nome) where T : Control => (T)raiz.Controls.Find(nome, true).Single();

        // Raises a control's event as the user would, through its protected On<evento> method.
        private static void Dispara(Control controle, string evento, EventArgs args) =>
            controle.GetType().GetMethod("On" + evento, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null).Invoke(controle, new object[] { args });

        /// <summary>
        /// The toolbar item is looked up by name in the Items collection and clicked as the user
        /// would.
        /// </summary>
        private static void Confirma(Form tela) => Acha<ToolStrip>(tela, "toolbar").Items["ToolConfirmar"].PerformClick();

        /// <summary>
        /// Typing filters the list first; the tests rely on checking `chSelecao` marking only the
        /// rows the filter leaves.
        /// </summary>
        private static void Marca(Form tela, string pesquisa)
        {
            Acha<TextBox>(tela, "txtPesquisa").Text = pesquisa;
            Acha<CheckBox>(tela, "chSelecao").Checked = true;
        }

        /// <summary>
        /// `Convert.ToString` turns a null cell into "", so empty cells compare as empty strings.
        /// </summary>
        private static string[] Coluna(DataGridView grid, int coluna) => grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[coluna].Value)).ToArray();

        [Fact]
        public void LinearComboAddExibeConformeModoEPosicionaPorCodigo()
        {
            var combo = new LinearCombo { ExibeInformacaoCombo = EnuExibeCombo.TEnuExibeCodigoeDescricao };
            Mostra(new Form(), combo);
            // The display mode at the time of `Add` decides the stored text. Changing the mode
            // later does not rewrite earlier items, which gives "12-Caixa", "Fardo-7", "3" and
            // "Unidade".
            combo.Add(12, "Caixa");
            combo.ExibeInformacaoCombo = EnuExibeCombo.TEnuExibeDescricaoeCodigo;
            combo.Add(7, "Fardo");
            combo.ExibeInformacaoCombo = EnuExibeCombo.TEnuExibeCodigo;
            combo.Add(3, "Pacote");
            combo.ExibeInformacaoCombo = EnuExibeCombo.TEnuExibeDescricao;
            combo.Add(5, "Unidade");

            Assert.Equal(4, combo.Count());
            Assert.Equal(new[] { "12-Caixa", "Fardo-7", "3", "Unidade" }, combo.ListaDados.Select(m => m.CampoDescricao));
            // With no load type given, the value is taken as a code.
            combo.CarregaControle("7");
            // The code comes back as a long (7L), and the description as the stored display text.
            Assert.Equal(7L, combo.RecuperaValor(LinearCombo.EnuTipoCarregamento.codigo));
            Assert.Equal("Fardo-7", combo.RecuperaValor(LinearCombo.EnuTipoCarregamento.descricao));
            // "Unidade" is the fourth item added, so it sits at index 3.
            combo.CarregaControle("Unidade", LinearCombo.EnuTipoCarregamento.descricao);
            Assert.Equal(3, combo.SelectedIndex);
            // Loading null clears the selection: the code reads -1 and the description "".
            combo.CarregaControle(null);
            Assert.Equal(-1, combo.RecuperaValor(LinearCombo.EnuTipoCarregamento.codigo));
            Assert.Equal("", combo.RecuperaValor(LinearCombo.EnuTipoCarregamento.descricao));

            // With table, code and description set, Add is ignored (the items come from the table).
            var ligado = new LinearCombo { CampoTabela = "produto", CampoCodigo = "id", CampoDescricao = "nome" };
            ligado.Add(1, "Caixa");
            Assert.Equal(0, ligado.Count());
        }

        [Fact]
        public void LinearComboTeclaMaisAbrePesquisaEPosicionaNoEscolhido()
        {
            var combo = new LinearCombo();
            Mostra(new Form(), combo);
            combo.Add(1, "Caixa");
            combo.Add(2, "Fardo");
            combo.Add(3, "Pacote");
            combo.CarregaControle("1");

            // Keys.Oemplus is the '+' key. Inside the search, "FAR" leaves only Fardo at row 0,
            // and column 2 holds its code.
            using (new Dialogo<FrmSelecaodeDados>(tela =>
            {
                Acha<TextBox>(tela, "txtPesquisa").Text = "FAR";
                var grid = Acha<DataGridView>(tela, "DBGrid1");
                grid.CurrentCell = grid.Rows[0].Cells[2];
                Confirma(tela);
            }))
                Dispara(Acha<ComboBox>(combo, "cboCombo"), "KeyDown", new KeyEventArgs(Keys.Oemplus));

            Assert.Equal(2L, combo.RecuperaValor(LinearCombo.EnuTipoCarregamento.codigo));

            // After Clear the search offers only what was added since.
            combo.Clear();
            // Only "Palete" is offered, so nothing added before `Clear` remains in the search
            // list.
            combo.Add(4, "Palete");
            using (new Dialogo<FrmSelecaodeDados>(tela => Assert.Equal(new[] { "Palete" }, Coluna(Acha<DataGridView>(tela, "DBGrid1"), 3))))
                Dispara(Acha<ComboBox>(combo, "cboCombo"), "KeyDown", new KeyEventArgs(Keys.Oemplus));
        }

        [Fact]
        public void LinearDateCompletaEAjustaALimitesAoSair()
        {
            // The century and clamping rules below are checked against these limits.
            var data = new LinearDate { DataMinima = new DateTime(1900, 1, 1), DataMaxima = new DateTime(2090, 12, 31) };
            Mostra(new Form(), data);
            var mascara = Acha<MaskedTextBox>(data, "mskControle");
            // Completion happens on Leave of the inner mask, so the text is read back after
            // raising it.
            string Sai(string texto)
            {
                data.Text = texto;
                Dispara(mascara, "Leave", EventArgs.Empty);
                return data.Text;
            }

            // `seculo` floors the year to its century and `aa` is the two-digit year; for example,
            // 2025 gives 2000 and 25.
            var seculo = DateTime.Now.Year / 100 * 100;
            var aa = DateTime.Now.Year % 100;
            Assert.Equal("05/03/2024", Sai("5 3 2024"));
            // A one-digit year, 7, becomes 2007.
            Assert.Equal("05/03/2007", Sai("05037"));
            // A three-digit year, 024, becomes 2024.
            Assert.Equal("05/03/2024", Sai("0503024"));
            // Two-digit years up to nine ahead stay in this century; in 2025, "34" gives 2034.
            Assert.Equal($"05/03/{seculo + aa + 9}", Sai($"0503{aa + 9:00}"));
            // Ten or more ahead fall to the previous century; in 2025, "35" gives 1935.
            Assert.Equal($"05/03/{seculo - 100 + aa + 10}", Sai($"0503{aa + 10:00}"));
            // A date below the minimum becomes the minimum itself, 01/01/1900, not just that year.
            Assert.Equal("01/01/1900", Sai("01011899"));
            Assert.Equal("31/12/2090", Sai("01012099"));
            // Without a year the date falls back to today; an impossible date is left as typed.
            Assert.Equal(DateTime.Now.ToString("dd/MM/yyyy"), Sai("0503"));
            Assert.Equal("31/02/2024", Sai("31022024"));

            // A DataMaxima of year 1 means "no maximum": DataMinima plus 3000 years.
            data.DataMaxima = default(DateTime);
            // 01/01/1900 plus 3000 years gives 01/01/4900.
            Assert.Equal(new DateTime(4900, 1, 1), data.DataMaxima);

            // Limits never set do not clamp, and the calendar opens.
            data = new LinearDate();
            Mostra(new Form(), data);
            mascara = Acha<MaskedTextBox>(data, "mskControle");
            // With no limits set, 2025 is kept as typed.
            Assert.Equal("15/06/2025", Sai("15062025"));
            // The only requirement is that FrmCalendario opens from the button.
            using (new Dialogo<FrmCalendario>(tela => { }))
                Acha<Button>(data, "btnCalendario").PerformClick();
        }

        [Fact]
        public void LinearDateMarcaDataInvalidaEmVermelhoEUsaCalendario()
        {
            var data = new LinearDate { DataMinima = new DateTime(2000, 1, 1), DataMaxima = new DateTime(2030, 12, 31) };
            Mostra(new Form(), data);
            var mascara = Acha<MaskedTextBox>(data, "mskControle");
            // 29/02/2024 is a valid leap day and shows black; 30/02 and a date without a year show
            // red while typing.
            data.Text = "29022024";
            Assert.Equal(Color.Black, mascara.ForeColor);
            data.Text = "30022024";
            Assert.Equal(Color.Red, mascara.ForeColor);
            data.Text = "2902";
            Assert.Equal(Color.Red, mascara.ForeColor);

            // F3 fills in today's date.
            Dispara(mascara, "KeyDown", new KeyEventArgs(Keys.F3));
            Assert.Equal(DateTime.Now.ToString("dd/MM/yyyy"), data.Text);

            using (new Dialogo<FrmCalendario>(tela =>
            {
                var calendario = Acha<MonthCalendar>(tela, "Calendario");
                calendario.SetDate(new DateTime(2025, 6, 15));
                // `DateSelected` is raised with the calendar's own range, the way a user pick
                // would raise it.
                Dispara(calendario, "DateSelected", new DateRangeEventArgs(calendario.SelectionStart, calendario.SelectionEnd));
            }))
                Acha<Button>(data, "btnCalendario").PerformClick();
            Assert.Equal("15/06/2025", data.Text);

            // Escape closes the calendar without changing the date.
            using (new Dialogo<FrmCalendario>(tela => Dispara(tela, "KeyDown", new KeyEventArgs(Keys.Escape))))
                Dispara(mascara, "KeyDown", new KeyEventArgs(Keys.F5));
            // F5 also opens the calendar, and closing it with Escape keeps 15/06/2025.
            Assert.Equal("15/06/2025", data.Text);
        }

        [Fact]
        public void LinearMoedaFiltraTeclasFormataEConfereLimites()
        {
            var moeda = new LinearMoeda { ValorMinimoPermitido = -10, ValorMaximoPermitido = 100 };
            Mostra(new Form(), moeda);
            var caixa = Acha<TextBox>(moeda, "txtBase");
            // `Handled` true means the control blocked the key.
            bool Barra(string texto, char tecla)
            {
                moeda.Text = texto;
                var args = new KeyPressEventArgs(tecla);
                Dispara(caixa, "KeyPress", args);
                return args.Handled;
            }

            Assert.False(Barra("", 'a'));
            Assert.False(Barra("12", ','));
            // With a separator already present, a second comma or a dot is blocked.
            Assert.True(Barra("12,5", ','));
            Assert.True(Barra("12,5", '.'));
            Assert.True(Barra("12", 'a'));
            // A minus is blocked until `AceitaValoresNegativos` is set, and even then it is
            // accepted only once.
            Assert.True(Barra("12", '-'));
            moeda.AceitaValoresNegativos = true;
            Assert.False(Barra("12", '-'));
            Assert.True(Barra("-12", '-'));

            // A dot typed as separator is reformatted on Leave to "99,50" with the default two
            // decimals. The value is 99.5, and `GvGpt` gives it with a dot.
            moeda.Text = "99.5";
            Dispara(caixa, "Leave", EventArgs.Empty);
            Assert.Equal("99,50", moeda.Text);
            Assert.Equal(99.5m, moeda.Value);
            Assert.Equal("99.50", moeda.GvGpt());
            // After `Decimais` becomes 3, `Clear` shows zero with three decimals.
            moeda.Decimais = 3;
            moeda.Clear();
            Assert.Equal("0,000", moeda.Text);

            moeda.Text = "100";
            // Exactly 100 passes, so the maximum is inclusive.
            moeda.ValidaValoresMinimoeMaximo();
            moeda.Text = "100,01";
            // The message shows the limit with two decimals even though `Decimais` is now 3.
            Assert.Equal("O valor máximo permitido é de: 100,00.", Assert.Throws<PellaRexNetExeption>(() => moeda.ValidaValoresMinimoeMaximo()).Message);
            moeda.Text = "-10,5";
            Assert.Equal("O valor mínimo permitido é de: -10,00.", Assert.Throws<PellaRexNetExeption>(() => moeda.ValidaValoresMinimoeMaximo()).Message);
            // 32 digits exceed decimal's range (at most 29 digits, about 7.9e28), so the
            // invalid-value message comes instead of the maximum message.
            moeda.Text = "99999999999999999999999999999999";
            Assert.Equal("O valor informado é inválido, verifique.", Assert.Throws<PellaRexNetExeption>(() => moeda.ValidaValoresMinimoeMaximo()).Message);
        }

        [Fact]
        public void LinearBarraSuperiorAjustaOsDoisCamposAoTexto()
        {
            var barra = new LinearBarraSuperior { Width = 400 };
            Mostra(new Form { Width = 500 }, barra);
            var campo1 = Acha<Label>(barra, "lblCampo1");
            var campo2 = Acha<Label>(barra, "lblCampo2");
            barra.Campo1Descricao = "Pesquisa";
            // The width for the short text is kept to check that the longer text widens the label.
            var curto = campo1.Width;
            barra.Campo1Descricao = "Pesquisa de dados  ";
            barra.Campo2Descricao = "Somente leitura";

            // The setter trims the trailing spaces and adds one leading space.
            Assert.Equal(" Pesquisa de dados", barra.Campo1Descricao);
            Assert.Equal(" Somente leitura", barra.Campo2Descricao);
            Assert.True(campo1.Width > curto);
            // The first label is sized from `lblMedeCampo` plus 2 pixels.
            Assert.Equal(Acha<Label>(barra, "lblMedeCampo").Width + 2, campo1.Width);
            // The second label starts one pixel inside the first, so their borders overlap.
            Assert.Equal(campo1.Right - 1, campo2.Left);
            // The second label fills the rest of the 400-pixel bar plus the overlap pixel; for
            // example, a 120-pixel first label leaves 281.
            Assert.Equal(400 - campo1.Width + 1, campo2.Width);
            Assert.Equal(campo1.Height, barra.Height);
        }

        [Fact]
        public void LinearComboMultiSelecaoDevolveCodigosMarcadosEDesmarcados()
        {
            var multi = new LinearComboMultiSelecao();
            Mostra(new Form(), multi);
            multi.Add(1, "Caixa");
            multi.Add(2, "Fardo");
            multi.Add(3, "Pacote");
            // Code 2 starts out selected.
            multi.RegistrosSelecionados = "2";

            // Marking "PAC" adds Pacote (3) and keeps the preselected 2.
            using (new Dialogo<FrmSelecaodeDados>(tela => { Marca(tela, "PAC"); Confirma(tela); }))
                Acha<Button>(multi, "btnAbrirTela").PerformClick();

            // Codes are comma-joined in ascending order, and the unselected list holds the rest.
            Assert.Equal("2,3", multi.RegistrosSelecionados);
            Assert.Equal("1", multi.RegistrosNaoSelecionados);
            Assert.Equal("2,3", Acha<TextBox>(multi, "txtVisualizacao").Text);

            // With a company per item, the marked (company, code) pairs come back too.
            var porEmpresa = new LinearComboMultiSelecao();
            Mostra(new Form(), porEmpresa);
            // The third argument gives each item a company.
            porEmpresa.Add(1, "Caixa", 3);
            porEmpresa.Add(2, "Fardo", 4);
            using (new Dialogo<FrmSelecaodeDados>(tela => { Marca(tela, "FARDO"); Confirma(tela); }))
                Acha<Button>(porEmpresa, "btnAbrirTela").PerformClick();
            // Each pair is (company, code): Fardo was added with company 4 and code 2.
            Assert.Equal(new[] { Tuple.Create(4, 2L) }, porEmpresa.RegistrosEmpresasSelecionadas);
        }

        [Fact]
        public void LinearSelecaoDadosSimplesAchaCodigoNaLista()
        {
            var simples = new LinearSelecaoDadosSimples();
            Mostra(new Form(), simples);
            simples.Add(1, "Caixa");
            simples.Add(42, "Fardo");

            // The code box pads to six digits: 42 gives "000042".
            simples.CarregaCampos(42);
            Assert.Equal("000042", Acha<TextBox>(simples, "txtCodigo").Text);
            Assert.Equal("Fardo", simples.RecuperaCampoDescricao());
            Assert.Equal(42L, simples.RecuperaCampoId());

            // Code 0 clears the fields without a warning, since no dialog is set up for it.
            simples.CarregaCampos(0);
            Assert.Equal(0L, simples.RecuperaCampoId());
            Assert.Equal("", simples.RecuperaCampoDescricao());

            // An unknown code clears both boxes after the warning (closed here).
            using (new Dialogo<Form>(tela => { }))
                simples.CarregaCampos(7);
            Assert.Equal("", Acha<TextBox>(simples, "txtCodigo").Text);
            Assert.Equal("", simples.RecuperaCampoDescricao());
        }

        [Fact]
        public void FrmSelecaodeDadosSelecaoSimplesFiltraEDevolveOEscolhido()
        {
            var modelo = new MSelecaoDados { ItensSelecionados = "2" };
            var tela = new FrmSelecaodeDados(modelo);
            tela.Add(1, "Caixa");
            tela.Add(2, "Fardo");
            tela.Add(10, "Pão");
            Mostra(tela);
            var grid = Acha<DataGridView>(tela, "DBGrid1");

            // Codes are shown padded to 6 and sorted as text; the preselected code's row is selected.
            Assert.Equal(new[] { "000001", "000010", "000002" }, Coluna(grid, 2));
            // Code 2's row is at index 2 after that sort.
            Assert.Equal(new[] { 2 }, grid.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex));
            // The filter also matches the code after the description.
            Acha<TextBox>(tela, "txtPesquisa").Text = "-1";
            Assert.Equal(new[] { "Caixa", "Pao" }, Coluna(grid, 3));
            // Typed accents match the descriptions shown without them.
            Acha<TextBox>(tela, "txtPesquisa").Text = "pão";
            Assert.Equal(new[] { "Pao" }, Coluna(grid, 3));
            Acha<TextBox>(tela, "txtPesquisa").Text = "fardo";
            // Only Fardo is left, at row 0, so that row is the one confirmed.
            grid.CurrentCell = grid.Rows[0].Cells[2];
            Confirma(tela);

            Assert.True(modelo.Checado);
            // The chosen code comes back padded, as it is shown.
            Assert.Equal("000002", modelo.CampoCodigo);
            Assert.Equal("Fardo", modelo.CampoDescricao);
        }

        [Fact]
        public void FrmSelecaodeDadosMultiplaMarcaSoOsExibidos()
        {
            var modelo = new MSelecaoDados { MultiSelecao = true, ItensSelecionados = "2" };
            var tela = new FrmSelecaodeDados(modelo);
            tela.Add(1, "Caixa");
            tela.Add(2, "Fardo");
            tela.Add(3, "Pacote");
            tela.Add(4, "Palete");
            Mostra(tela);
            var grid = Acha<DataGridView>(tela, "DBGrid1");
            var exibir = Acha<ComboBox>(tela, "cboExibirRegistros");

            // Index 1 shows only the selected items, index 2 only the unselected ones, and index 0
            // all of them.
            exibir.SelectedIndex = 1;
            Assert.Equal(new[] { "Fardo" }, Coluna(grid, 3));
            exibir.SelectedIndex = 2;
            Assert.Equal(new[] { "Caixa", "Pacote", "Palete" }, Coluna(grid, 3));
            exibir.SelectedIndex = 0;
            // "PA" leaves Pacote and Palete, and both get their check column set to True.
            Marca(tela, "PA");
            Assert.Equal(new[] { "True", "True" }, Coluna(grid, 0));
            Confirma(tela);

            // The preselected 2 plus the marked 3 and 4 are selected; only 1 stays unselected.
            Assert.Equal("2,3,4", modelo.ItensSelecionados);
            Assert.Equal("1", modelo.ItensNaoSelecionados);

            // Codes that are not numbers (a text column) confirm too.
            var texto = new MSelecaoDados { MultiSelecao = true, ListaDados = new List<MSelecaoDados> { new MSelecaoDados { CampoCodigo = "CX", CampoDescricao = "Caixa" }, new MSelecaoDados { CampoCodigo = "FD", CampoDescricao = "Fardo" } } };
            var outra = Mostra(new FrmSelecaodeDados(texto));
            // Any message raised while marking or confirming is answered automatically.
            using (new RespostaAutomatica())
            {
                Marca(outra, "FARDO");
                Confirma(outra);
            }
            // Text codes come back as given: FD selected and CX not.
            Assert.Equal(("FD", "CX", true), (texto.ItensSelecionados, texto.ItensNaoSelecionados, texto.Checado));
        }

        [Fact]
        public void UtilSelecaoDadosShowFormPesquisaPosicionaOGrid()
        {
            // No new-row line, so row indices match the three data rows; FullRowSelect selects
            // every cell of the chosen row.
            var grid = new DataGridView { AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };
            grid.Columns.Add("id", "Id");
            grid.Columns.Add("descricao", "Descrição");
            grid.Rows.Add(1, "Caixa");
            grid.Rows.Add(2, "Fardo");
            grid.Rows.Add(3, "Pacote");
            Mostra(new Form(), grid);
            // The grid starts at row 0 so that the move to the chosen row is visible.
            grid.CurrentCell = grid.Rows[0].Cells[0];
            var pesquisa = new UtilSelecaoDados();
            pesquisa.Add(1, "Caixa");
            pesquisa.Add(2, "Fardo");
            pesquisa.Add(3, "Pacote");

            using (new Dialogo<FrmSelecaodeDados>(tela =>
            {
                // "PACOTE" leaves one row, and confirming it picks id 3, which sits at grid row 2.
                Acha<TextBox>(tela, "txtPesquisa").Text = "PACOTE";
                var lista = Acha<DataGridView>(tela, "DBGrid1");
                lista.CurrentCell = lista.Rows[0].Cells[2];
                Confirma(tela);
            }))
                pesquisa.ShowFormPesquisa(grid, 0);

            // `Distinct` collapses the two selected cells of the same row into one index.
            Assert.Equal(new[] { 2 }, grid.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).Distinct()); // the whole row in FullRowSelect
        }

        [Fact]
        public void UtilFontesEDataValida()
        {
            var tela = new Form { Text = "Cadastro", Font = new Font("Arial", 12F) };
            Util.Me.Fontes(tela);
            // `Fontes` resets the 12-point font to 8.25.
            Assert.Equal(8.25F, tela.Font.Size);
            // The title keeps its text and gains " - Versão: " with the assembly version.
            Assert.StartsWith("Cadastro - Versão: " + typeof(Util).Assembly.GetName().Version, tela.Text);

            // 2024 is a leap year and 2023 is not, and text that is not a date fails. Null counts
            // as valid.
            Assert.True(Util.Me.IsDataValida("29/02/2024"));
            Assert.False(Util.Me.IsDataValida("29/02/2023"));
            Assert.False(Util.Me.IsDataValida("abc"));
            Assert.True(Util.Me.IsDataValida(null));
        }
        // The jobs that read a table: PellaRex.Net started against the local MariaDB as the README's example does.
        private static readonly string Pasta = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "linear_controles_banco");

        /// <summary>Runs a test on the companies 911 and 912, deleting them afterwards.</summary>
        private static void ComEmpresas(Action teste)
        {
            // This must run before `Helper` is read on the next line.
            PellaRexStartTests.IniciarNoBancoDeTeste(Pasta);
            var helper = PellaRex.Net.PellaRexNet.Me.Helper;
            // Deleting first means rows left by an interrupted run cannot collide with the insert.
            helper.ExecutaInstrucaoSQL("delete from empresa where emp_codigo in (911, 912)");
            helper.ExecutaInstrucaoSQL("insert into empresa (emp_codigo, emp_razao) values (911, 'Controle Um'), (912, 'Controle Dois')");
            // The companies are removed even when the test's assertions fail.
            try { teste(); }
            finally { helper.ExecutaInstrucaoSQL("delete from empresa where emp_codigo in (911, 912)"); }
        }

        [Fact]
        public void UtilConectadoBancoDadosComPellaRexIniciado()
        {
            ComEmpresas(() => Assert.True(Util.ConectadoBancoDados));
        }

        [Fact]
        public void LinearComboDaTabelaPelaPellaRex()
        {
            ComEmpresas(() =>
            {
                // `CriterioQuery` limits the list to the two test companies, so exactly 2 items
                // are expected.
                var combo = new LinearCombo { CampoTabela = "empresa", CampoCodigo = "emp_codigo", CampoDescricao = "emp_razao", CriterioQuery = "emp_codigo in (911, 912)" };
                Mostra(new Form(), combo);
                Assert.Equal(2, combo.Count());
                // The code is given as text and matched against `emp_codigo`.
                combo.CarregaControle("912");
                Assert.Equal("Controle Dois", combo.RecuperaValor(LinearCombo.EnuTipoCarregamento.descricao));
            });
        }

        [Fact]
        public void LinearSelecaoDadosSimplesAchaCodigoNaTabela()
        {
            ComEmpresas(() =>
            {
                var selecao = new LinearSelecaoDadosSimples { CampoTabela = "empresa", CampoCodigo = "emp_codigo", CampoDescricao = "emp_razao", CriterioQuery = "emp_codigo in (911, 912)" };
                Mostra(new Form(), selecao);
                // The id and description are both read from the table row for 911.
                selecao.CarregaCampos(911);
                Assert.Equal((911L, "Controle Um"), (selecao.RecuperaCampoId(), selecao.RecuperaCampoDescricao()));
            });
        }

        [Fact]
        public void FuncoesPesquisaDadosFormLeTabela()
        {
            ComEmpresas(() =>
            {
                MSelecaoDados modelo;
                using (new Dialogo<FrmSelecaodeDados>(tela =>
                {
                    var grid = Acha<DataGridView>(tela, "DBGrid1");
                    // Rows may arrive after the form opens; this waits up to 100 × 20 ms = 2 s,
                    // pumping messages.
                    for (int i = 0; i < 100 && grid.Rows.Count == 0; i++) { Application.DoEvents(); Thread.Sleep(20); }
                    // The rows come in code order, 911 before 912.
                    Assert.Equal(new[] { "Controle Um", "Controle Dois" }, Coluna(grid, 3)); // by code
                    Marca(tela, "DOIS");
                    Confirma(tela);
                }))
                    modelo = Linear.Controles.Net.Funcoes.PesquisaDadosForm("empresa", "emp_codigo", "emp_razao", "emp_codigo in (911, 912)");
                // The marked company's code comes back as text.
                Assert.Equal("912", modelo.ItensSelecionados);

                // Without a criterion the whole table is read.
                var todas = new Linear.Controles.Net.Controller.LinearSelecaoController(new MSelecaoDados { Tabela = "empresa", CampoCodigo = "emp_codigo", CampoDescricao = "emp_razao" }).RecuperaListaAsync().Result;
                Assert.Contains(todas, m => m.CampoDescricao == "Controle Dois");
            });
        }
    }
}
