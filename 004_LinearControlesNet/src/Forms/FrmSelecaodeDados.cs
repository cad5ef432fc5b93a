/*
 * Shows a list of code/description items in a grid and lets the user either pick one row or mark
 * several, then writes the choice back into the model given to the constructor. The constructor
 * builds the columns. Load gets the list either from the model's ListaDados (filled through Add)
 * or from LinearSelecaoController, and pre-marks items from ItensSelecionados or
 * ListacomEmpresaSelecionada. CarregaGrid rebuilds the rows from _listaDados whenever the search
 * text or the display filter changes. Marks made in the grid are copied back into _listaDados so
 * they survive those rebuilds. Confirming fills the model's result properties and sets Checado;
 * closing any other way leaves Checado false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using Linear.Controles.Net.Core;
using System.Reflection;
using Linear.Controles.Net.Models;
using PellaRex.Net.Interface;
using TaldaRo;
using static PellaRex.Net.Enums;
using Linear.Controles.Net.Controller;

namespace Linear.Controles.Net.Forms
{
    public partial class FrmSelecaodeDados : Form
    {
        /// <summary>
        /// Serves as both input and output: the caller reads CampoCodigo, CampoDescricao,
        /// ItensSelecionados and the other results from it after the form closes.
        /// </summary>
        private MSelecaoDados _modelo;
        /// <summary>
        /// Wraps DBGrid1; every column index passed to it comes from Col.
        /// </summary>
        private readonly IGridController _grid1;
        private readonly IFuncoesController _funcoesController;
        /// <summary>
        /// Full unfiltered list and the only lasting store of each item's Checado mark; grid rows
        /// are thrown away on every CarregaGrid.
        /// </summary>
        private IList<MSelecaoDados> _listaDados;
        private readonly LinearSelecaoController _selecaoController;

        /// <summary>
        /// True when any of Tabela, CampoCodigo or CampoDescricao is blank; the items then come
        /// from ListaDados instead of the controller. Add uses the opposite test.
        /// </summary>
        private bool AdicionarItensManualmente =>
            string.IsNullOrWhiteSpace(this._modelo.Tabela) ||
            string.IsNullOrWhiteSpace(this._modelo.CampoCodigo) ||
            string.IsNullOrWhiteSpace(this._modelo.CampoDescricao);

        /// <summary>
        /// Must match the order of the AddHeader calls in CabecalhoGrid; changing one without the
        /// other puts values in the wrong cells.
        /// </summary>
        private enum Col
        {
            Sel = 0,
            Empresa = 1,
            Codigo = 2,
            Descricao = 3,
            ID = 4
        }

        public FrmSelecaodeDados(MSelecaoDados modelo)
        {
            InitializeComponent();

            _funcoesController = Setup.RecuperaServico<IFuncoesController>();
            _grid1 = _funcoesController.Grid(this.DBGrid1);

            if (modelo != null)
                _modelo = modelo;
            else
                _modelo = new MSelecaoDados();

            // Only a successful ToolConfirmar_Click sets this back to true, so the caller can tell
            // a confirm from a cancel.
            _modelo.Checado = false;

            _selecaoController = new LinearSelecaoController(modelo);

            Util.Me.Fontes(this);

            // The order of these three entries matches cases 0, 1 and 2 of the switch in
            // CarregaGrid.
            cboExibirRegistros.Items.Clear();
            cboExibirRegistros.Items.Add("Todos");
            cboExibirRegistros.Items.Add("Marcados");
            cboExibirRegistros.Items.Add("Desmarcados");

            // Fires SelectedIndexChanged, and so CarregaGrid. _listaDados is still null at this
            // point, so no rows are added.
            this.cboExibirRegistros.SelectedIndex = 0;

            this.CabecalhoGrid();
        }

        /// <summary>
        /// Always adds five columns, so the Col indices stay valid. The third argument is 00 for an
        /// unused column: Sel in single selection, Emp. without CampoEmpresa, and ID always. In
        /// multi-selection, Sel passes SomenteLeitura where every other column passes true.
        /// </summary>
        private void CabecalhoGrid()
        {
            this.DBGrid1.Columns.Clear();

            if (_modelo.MultiSelecao)
                _grid1.AddHeader(TipoInfo.Boleano, "Sel", 50, Alinhamento.Centro, _modelo.SomenteLeitura, true);
            else
                _grid1.AddHeader(TipoInfo.Boleano, "Sel", 00, Alinhamento.Esquerda, true, true);

            if (!string.IsNullOrWhiteSpace(_modelo.CampoEmpresa))
                _grid1.AddHeader(TipoInfo.Alfa, "Emp.", 60, Alinhamento.Centro, true, true);
            else
                _grid1.AddHeader(TipoInfo.Alfa, "Emp.", 00, Alinhamento.Esquerda, true, true);

            _grid1.AddHeader(TipoInfo.Alfa, "Código", 60, Alinhamento.Centro, true, true);
            _grid1.AddHeader(TipoInfo.Alfa, "Descrição", 400, Alinhamento.Esquerda, true, true);
            _grid1.AddHeader(TipoInfo.Alfa, "ID", 00, Alinhamento.Esquerda, true, true);

        }

        /// <summary>
        /// async void, so the form can appear before RecuperaListaAsync finishes; errors are caught
        /// here and passed to TrataErro.
        /// </summary>
        private async void SelecaodeDados_Load(object sender, EventArgs e)
        {
            ToolConfirmar.Visible = !_modelo.SomenteLeitura;
            toolStripSeparator2.Visible = !_modelo.SomenteLeitura;

            this.chSelecao.Visible = false;

            lblExibir.Visible = _modelo.MultiSelecao;
            cboExibirRegistros.Visible = _modelo.MultiSelecao;

            // The full width reaches the right edge of groupBox1. In multi-selection it shrinks to
            // 474: starting at x=9 it ends at 483, clear of lblExibir at 486 and the combo at 489.
            this.txtPesquisa.Size = new Size(589, 20);

            if (_modelo.MultiSelecao)
            {
                this.chSelecao.Visible = !_modelo.SomenteLeitura;
                this.txtPesquisa.Size = new Size(474, 20);
                this.linearBarraSuperior1.Campo1Descricao = "Seleção de dados";
                this.Text = "Seleção de dados";
            }
            else
            {
                this.linearBarraSuperior1.Campo1Descricao = "Pesquisa dados";
                this.Text = "Pesquisa dados";
            }

            if (_modelo.SomenteLeitura)
                this.linearBarraSuperior1.Campo2Descricao = "Somente Leitura - Visualização do(s) registro(s)";

            try
            {
                if (AdicionarItensManualmente)
                    this._listaDados = _modelo.ListaDados;
                else
                    this._listaDados = await _selecaoController.RecuperaListaAsync();

                // Without a company column, ItensSelecionados is split on commas and each entry
                // marks the first item whose code matches it, ignoring case; entries are compared
                // as split, without trimming.
                if (string.IsNullOrWhiteSpace(_modelo.CampoEmpresa))
                {
                    if (!string.IsNullOrEmpty(_modelo.ItensSelecionados) && _listaDados != null && _listaDados.Count > 0)
                    {
                        var split = _modelo.ItensSelecionados.Split(',');

                        foreach (var item in split)
                        {
                            foreach (var info in _listaDados.Where(p => string.Equals(item, p.CampoCodigo, StringComparison.OrdinalIgnoreCase)))
                            {
                                info.Checado = true;
                                break;
                            }
                        }
                    }
                }
                else if (_modelo.ListacomEmpresaSelecionada.Any())
                {
                    foreach (var item in _listaDados)
                    {
                        foreach (var info in _modelo.ListacomEmpresaSelecionada.Where(p => p.Item1 == Convert.ToInt32(item.CampoEmpresa) && p.Item2 == Convert.ToInt64(item.CampoCodigo)))
                        {
                            item.Checado = true;
                            break;
                        }
                    }
                }

                CarregaGrid();
            }
            catch (Exception excecao)
            {
                this._funcoesController.TrataErro(excecao, MethodBase.GetCurrentMethod());
            }
            finally
            {
                // Runs even after an error, leaving the search text selected so the next keystroke
                // replaces it.
                base.Select();
                this.Focus();
                this.txtPesquisa.SelectAll();
                txtPesquisa.Focus();
            }
        }

        /// <summary>
        /// Rebuilds every row from _listaDados, filtered first by the display combo
        /// (multi-selection only) and then by the search text.
        /// </summary>
        private void CarregaGrid()
        {
            IList<MSelecaoDados> listagrid = null;

            try
            {
                DBGrid1.Rows.Clear();

                if (_modelo.MultiSelecao)
                {
                    switch (cboExibirRegistros.SelectedIndex)
                    {
                        case -1:
                        case 0:
                            listagrid = _listaDados;
                            break;
                        case 1:
                            listagrid = _listaDados.Where(p => p.Checado).ToList();
                            break;
                        case 2:
                            listagrid = _listaDados.Where(p => !p.Checado).ToList();
                            break;
                    }
                }
                else
                {
                    listagrid = _listaDados;
                }

                if (listagrid != null)
                {
                    // Overwrites descriptions in the shared items, so the grid and any description
                    // returned on confirm have no accents.
                    foreach (var info in listagrid)
                        info.CampoDescricao = _funcoesController.RemoveAcentosString(info.CampoDescricao);

                    // Filters on "DESCRIPTION-code", so typing part of a code also matches. For
                    // example, "Caixa" with code "12" gives "CAIXA-12", which "XA-1" matches. The
                    // typed text loses its accents too, as the descriptions did.
                    // Codes sort as text, so "10" comes before "9".
                    var listagridsorted = listagrid
                         .Where(p => string.Format("{0}-{1}", p.CampoDescricao.ToUpper(System.Globalization.CultureInfo.InvariantCulture), p.CampoCodigo)
                         .Normalize(NormalizationForm.FormD)
                         .Contains(_funcoesController.RemoveAcentosString(txtPesquisa.Text).ToUpper(System.Globalization.CultureInfo.InvariantCulture).Normalize(NormalizationForm.FormD)))
                         .OrderBy(o => _modelo.Ordenacao == EnuTipoOrdenacao.descricao ? o.CampoDescricao.Normalize(NormalizationForm.FormD) : o.CampoCodigo.Normalize(NormalizationForm.FormD))
                         .ToList();
                    
                    DBGrid1.ClearSelection();

                    foreach (var item in listagridsorted)
                    {
                        DBGrid1.Rows.Add();

                        var linha = DBGrid1.Rows[DBGrid1.Rows.Count - 1];

                        // Empresa is left-padded to three digits ("5" becomes "005"), and Codigo
                        // to FormataCampoCodigo digits ("12" with 6 becomes "000012"). ID keeps
                        // the raw code, which is what gets matched back to _listaDados.
                        linha.Cells[(int)Col.Sel].Value = item.Checado;
                        if (!string.IsNullOrWhiteSpace(item.CampoEmpresa))
                            linha.Cells[(int)Col.Empresa].Value = item.CampoEmpresa.PadLeft(3, '0');

                        linha.Cells[(int)Col.Codigo].Value = item.CampoCodigo.PadLeft(_modelo.FormataCampoCodigo, '0');
                        linha.Cells[(int)Col.Descricao].Value = item.CampoDescricao;
                        linha.Cells[(int)Col.ID].Value = item.CampoCodigo;

                        // In single selection, the row whose code equals ItensSelecionados gets
                        // its Codigo cell selected, so the previous choice shows as current.
                        if (!_modelo.MultiSelecao && string.Equals(item.CampoCodigo, _modelo.ItensSelecionados, StringComparison.OrdinalIgnoreCase))
                        {
                            DBGrid1.ClearSelection();
                            linha.Cells[(int)Col.Codigo].Selected = true;
                        }
                    }
                }

                _grid1.ContarRegistroGrid(tbsRegistros);
            }
            catch (Exception excecao)
            {
                this._funcoesController.TrataErro(excecao, MethodBase.GetCurrentMethod());
            }
            finally
            {
                listagrid = null;
            }
        }

        private void txtPesquisa_TextChanged(object sender, EventArgs e)
        {
            CarregaGrid();
        }

        /// <summary>
        /// Changes only the rows currently shown; items hidden by the search text or the display
        /// filter keep their marks.
        /// </summary>
        private void chSelecao_CheckedChanged(object sender, EventArgs e)
        {
            if (DBGrid1.Rows.Count == 0)
                return;

            foreach (DataGridViewRow linhagrid in DBGrid1.Rows)
            {
                linhagrid.Cells[(int)Col.Sel].Value = chSelecao.Checked;
                ChecarColunaSelecao((string)linhagrid.Cells[(int)Col.ID].Value, chSelecao.Checked, (string)linhagrid.Cells[(int)Col.Empresa].Value);
            }
        }

        /// <summary>
        /// Updates only the first matching item. Without a company column, only the code is
        /// compared. With one, the companies are also compared as numbers, so the padded "005" from
        /// the grid matches a stored "5".
        /// </summary>
        private void ChecarColunaSelecao(string codigo, bool operacao, string empresa)
        {
            if (_listaDados == null || _listaDados.Count == 0)
                return;

            foreach (var item in _listaDados)
                if (string.IsNullOrWhiteSpace(_modelo.CampoEmpresa) && item.CampoCodigo == codigo)
                {
                    item.Checado = operacao;
                    break;
                }
                else if (item.CampoCodigo == codigo && Convert.ToInt32(item.CampoEmpresa) == Convert.ToInt32(empresa))
                {
                    item.Checado = operacao;
                    break;
                }
        }

        /// <summary>
        /// The four navigation buttons pass a direction to _grid1 along with tbsRegistros, the
        /// label that shows the position.
        /// </summary>
        private void TbsPrimeiro_Registro_Click(object sender, EventArgs e)
        {
            _grid1.NavegarGrid(TipoNavegacao.Primeiro, tbsRegistros);
        }

        private void TbsRegistro_Anterior_Click(object sender, EventArgs e)
        {
            _grid1.NavegarGrid(TipoNavegacao.Anterior, tbsRegistros);
        }

        private void TbsProximo_Registro_Click(object sender, EventArgs e)
        {
            _grid1.NavegarGrid(TipoNavegacao.Proximo, tbsRegistros);
        }

        private void TbsUltimo_Registro_Click(object sender, EventArgs e)
        {
            _grid1.NavegarGrid(TipoNavegacao.Ultimo, tbsRegistros);
        }

        private void ToolConfirmar_Click(object sender, EventArgs e)
        {
            // Read-only mode hides the button; Enter, Ctrl+C or a double-click do not confirm either.
            if (_modelo.SomenteLeitura)
                return;

            try
            {
                // The Codigo cell holds the padded value, so CampoCodigo receives "000012", not
                // "12". These same properties decide AdicionarItensManualmente, so a model reused
                // for another dialog carries the chosen values in them.
                if (DBGrid1.Rows.Count > 0)
                {
                    _modelo.CampoCodigo = _grid1.RecuperaInformacaoGrid<string>((int)Col.Codigo);
                    _modelo.CampoDescricao = _grid1.RecuperaInformacaoGrid<string>((int)Col.Descricao);
                }

                if (_modelo.MultiSelecao)
                {
                    // Distinct marked codes, sorted as text: marks on "9", "10" and "10" give
                    // "10,9".
                    _modelo.ItensSelecionados = string.Join(",", _listaDados.Where(p => p.Checado).GroupBy(g => g.CampoCodigo).OrderBy(o => o.Key).Select(s => s.Key).ToArray());
                    // Unmarked codes are sorted as numbers here; codes that are not numbers follow,
                    // in list order.
                    _modelo.ItensNaoSelecionados = string.Join(",", _listaDados.Where(p => !p.Checado).OrderBy(o => long.TryParse(o.CampoCodigo, out var numero) ? numero : long.MaxValue).Select(s => s.CampoCodigo).ToArray());

                    if (!string.IsNullOrWhiteSpace(_modelo.CampoEmpresa))
                    {
                        // Rebuilt from scratch on each confirm. A company or code that is not a
                        // number throws here, so Checado stays false and the form stays open.
                        _modelo.ListacomEmpresaSelecionada = new List<Tuple<int, long>>();

                        foreach (var item in _listaDados.Where(p => p.Checado))
                            _modelo.ListacomEmpresaSelecionada.Add(new Tuple<int, long>(Convert.ToInt32(item.CampoEmpresa), Convert.ToInt64(item.CampoCodigo)));
                    }
                }

                // Set last, so a confirm that fails above is not reported as one.
                _modelo.Checado = true;
                this.Close();
            }
            catch (Exception excecao)
            {
                this._funcoesController.TrataErro(excecao, MethodBase.GetCurrentMethod());
            }
        }

        private void TbsSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// KeyPreview is on, so these keys arrive before the focused control handles them. In the
        /// search box, Enter confirms even in multi-selection, and Ctrl+C is left to the text box.
        /// </summary>
        private void FrmSelecaodeDados_KeyDown(object sender, KeyEventArgs e)
        {
            // quando digitar o nome
            if (string.Equals(this.ActiveControl.Name, "txtPesquisa", StringComparison.OrdinalIgnoreCase))
            {
                switch (e.KeyCode)
                {
                    case Keys.Enter:
                        ToolConfirmar_Click(sender, e);
                        return;

                    case Keys.Escape:
                        TbsSair_Click(sender, e);
                        return;

                    case Keys.Down:
                    case Keys.Up:
                        DBGrid1.Focus();
                        return;
                }
            }
            else
            {
                switch (e.KeyCode)
                {
                    case Keys.Enter:
                        // In multi-selection, Enter on the grid does nothing, so marking rows is
                        // not ended by accident.
                        if (_modelo.MultiSelecao)
                            return;

                        ToolConfirmar_Click(sender, e);
                        return;

                    case Keys.Escape:
                        TbsSair_Click(sender, e);
                        return;
                }

                if (e.Control && e.KeyCode.Equals(Keys.C))
                    ToolConfirmar_Click(sender, e);
            }
        }

        /// <summary>
        /// Confirms only in single selection; in multi-selection, clicks are for marking rows.
        /// </summary>
        private void DBGrid1_DoubleClick(object sender, EventArgs e)
        {
            if (_modelo.MultiSelecao)
                return;

            ToolConfirmar_Click(sender, e);
        }

        /// <summary>
        /// Only a click in the Sel column of an editable multi-selection grid gets through these
        /// guards.
        /// </summary>
        private void DBGrid1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (DBGrid1.Rows.Count == 0)
                return;

            if (_modelo.SomenteLeitura)
                return;

            if (!_modelo.MultiSelecao)
                return;

            if (e.ColumnIndex != (int)Col.Sel)
                return;

            // _grid1 updates the Sel cell first; the values read back afterwards, including Sel,
            // reflect that update and are then copied into _listaDados.
            _grid1.ChecarColunaGrid((int)Col.Sel);

            var id = _grid1.RecuperaInformacaoGrid<string>((int)Col.ID);
            var empresa = _grid1.RecuperaInformacaoGrid<string>((int)Col.Empresa);
            var operacao = _grid1.RecuperaInformacaoGrid<bool>((int)Col.Sel);

            ChecarColunaSelecao(id, operacao, empresa);
        }

        private void DBGrid1_SelectionChanged(object sender, EventArgs e)
        {
            // Keeps the count label in step with the current row.
            _grid1.ContarRegistroGrid(tbsRegistros);
        }

        private void cboExibirRegistros_SelectedIndexChanged(object sender, EventArgs e)
        {
            CarregaGrid();
        }

        /// <summary>
        /// Ignored when the model names a table, a code field and a description field, because the
        /// list then comes from the controller. Load reads ListaDados once, so items added later
        /// reach the grid only if that list already existed and CarregaGrid runs again.
        /// </summary>
        public void Add(long codigo, string descricao)
        {
            if (!string.IsNullOrWhiteSpace(_modelo.Tabela) && !string.IsNullOrWhiteSpace(_modelo.CampoCodigo) && !string.IsNullOrWhiteSpace(_modelo.CampoDescricao))
                return;

            if (_modelo.ListaDados == null)
                _modelo.ListaDados = new List<MSelecaoDados>();

            // The code is stored as text (12 becomes "12"), and no company is set.
            var item = new MSelecaoDados { CampoCodigo = codigo.ToString(), CampoDescricao = descricao };

            _modelo.ListaDados.Add(item);
        }
    }
}
