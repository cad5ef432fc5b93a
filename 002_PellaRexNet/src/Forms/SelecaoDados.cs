/*
 * Shows code and description pairs from an MSelecaoDados model in a grid, with text search,
 * optional multi-selection by check marks, and a confirm step that writes the choice back into
 * that same model object. The constructor resolves services and builds the columns, but rows
 * appear only when CarregaGrid runs. CarregaGrid is triggered by the search box's TextChanged and
 * the display combo's SelectedIndexChanged; Load setting SelectedIndex to 0 fires the latter. The
 * first run fills _listaDados, either from the model's own list or from a query built through the
 * filter controller, and later runs only re-filter that cached list. Check marks are stored on the
 * list items, so they survive refiltering.
 */
using TaldaRo;
using PellaRex.Net.Interface;
using PellaRex.Net.Modelos;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PellaRex.Net.Forms
{
    public partial class SelecaoDados : Form
    {
        #region Variaveis Globais
        private readonly IFuncoesController _funcoesController;
        private readonly IFiltrosController _filtrosController;
        private readonly IDalController<MSelecaoDados> _dalController;
        /// <summary>
        /// Cached source rows for the dialog. Each item's Checado flag holds its mark, and the grid
        /// is rebuilt from this list on every search or display change.
        /// </summary>
        private IList<MSelecaoDados> _listaDados;
        private readonly IGridController _grid1;
        private MSelecaoDados _modelo;
        /// <summary>
        /// Set after the first CarregaListaBanco call returns, whether or not that load failed
        /// inside its own catch, so a failed load is not retried.
        /// </summary>
        private bool _listaLoad = false;
        /// <summary>
        /// These indexes must match the order in which CabecalhoGrid adds headers: Sel, Código,
        /// Descrição, ID.
        /// </summary>
        private enum Col
        {
            Sel = 0,
            Codigo = 1,
            Descricao = 2,
            ID = 3
        }
        /// <summary>
        /// The query path is used only when Tabela, CampoCodigo and CampoDescricao are all
        /// non-blank. For example, Tabela "x", CampoCodigo "c" and a blank CampoDescricao give
        /// true, and the rows then come from _modelo.ListaDados.
        /// </summary>
        private bool AdicionarItensManualmente
        {
            get { return !(!string.IsNullOrWhiteSpace(_modelo.Tabela) && !string.IsNullOrWhiteSpace(_modelo.CampoCodigo)) || String.IsNullOrWhiteSpace(_modelo.CampoDescricao); }
        }
        #endregion

        #region Construtores
        /// <summary>
        /// _grid1 and _modelo must both be set before CabecalhoGrid, because it reads MultiSelecao
        /// and SomenteLeitura and adds headers through _grid1.
        /// </summary>
        public SelecaoDados(MSelecaoDados modelo)
        {
            InitializeComponent();

            _funcoesController = Setup.RecuperaServico<IFuncoesController>();
            _filtrosController = Setup.RecuperaServico<IFiltrosController>();
            _dalController = Setup.RecuperaServico<IDalController<MSelecaoDados>>();
            _grid1 = _funcoesController.Grid(DBGridSelecaoDados);
            _funcoesController.Fontes(this, null);
            _modelo = modelo;

            CabecalhoGrid();
        }
        #endregion

        #region method
        /// <summary>
        /// In multi-select mode the search box shrinks from 589 to 474 pixels so that it stops
        /// before the display combo at x=489.
        /// </summary>
        private void SelecaoDados_Load(object sender, EventArgs e)
        {
            cboExibirRegistros.Items.Clear();
            cboExibirRegistros.Items.Add("Todos");
            cboExibirRegistros.Items.Add("Marcados");
            cboExibirRegistros.Items.Add("Desmarcados");
            cboExibirRegistros.SelectedIndex = 0;

            ToolConfirmar.Visible = !_modelo.SomenteLeitura;
            toolStripSeparator2.Visible = !_modelo.SomenteLeitura;

            chSelecao.Visible = false;
            lblExibir.Visible = _modelo.MultiSelecao;
            cboExibirRegistros.Visible = _modelo.MultiSelecao;

            txtPesquisa.Size = new System.Drawing.Size(589, 20);
            if (_modelo.MultiSelecao)
            {
                chSelecao.Visible = !_modelo.SomenteLeitura;
                txtPesquisa.Size = new System.Drawing.Size(474, 20);
            }

            lblInformacao.Text = _modelo.SomenteLeitura ? "Somente Leitura - Visualização do(s) registro(s)" : "";
        }
        /// <summary>
        /// The single-select Sel column and the ID column get 0 where the visible columns get 50,
        /// 60 and 400. The ID column keeps the unpadded code, which is used to match rows back to
        /// _listaDados.
        /// </summary>
        private void CabecalhoGrid()
        {
            DBGridSelecaoDados.Columns.Clear();


            if (_modelo.MultiSelecao) _grid1.AddHeader(Enums.TipoInfo.Marcacao, "Sel", 50, Enums.Alinhamento.Center, _modelo.SomenteLeitura, true);
            else _grid1.AddHeader(Enums.TipoInfo.Marcacao, "Sel", 00, Enums.Alinhamento.Left, true, true);
            _grid1.AddHeader(Enums.TipoInfo.Texto, "Código", 60, Enums.Alinhamento.Center, true, true);
            _grid1.AddHeader(Enums.TipoInfo.Texto, "Descrição", 400, Enums.Alinhamento.Left, true, true);
            _grid1.AddHeader(Enums.TipoInfo.Texto, "ID", 00, Enums.Alinhamento.Left, true, true);
        }
        /// <summary>
        /// Starts the wait message here, and CarregaGrid's finally block ends it. If the load
        /// throws, the error goes to TrataErro and _listaDados keeps its previous value, which is
        /// null on the first load.
        /// </summary>
        private async Task CarregaListaBanco()
        {
            try
            {
                _funcoesController.AguardeIniciar(this, Enums.TipoMensagemAguarde.preparandoExecutando);

                if (AdicionarItensManualmente) _listaDados = _modelo.ListaDados;
                else
                {
                    // The query's columns are aliased to campocodigo and campodescricao whatever
                    // the source field names are.
                    _filtrosController.SelectCampos($"{_modelo.CampoCodigo} campocodigo," +
                                                    $"{_modelo.CampoDescricao} campodescricao ");

                    _filtrosController.Where(_modelo.CriterioQuery);
                    _filtrosController.Tabela(_modelo.Tabela);
                    _listaDados = await _dalController.RecuperaListaAsync(_filtrosController);
                }

                // ItensSelecionados is a comma-separated list of codes. Each entry marks the first
                // item whose code matches it, ignoring case. Entries are not trimmed, so "1, 5"
                // marks "1" but not "5", because the second entry is " 5".
                if (!string.IsNullOrEmpty(_modelo.ItensSelecionados) && _listaDados != null && _listaDados.Count != 0)
                {
                    var arrayItem = _modelo.ItensSelecionados.Split(',');

                    foreach (var item in arrayItem)
                    {
                        foreach (var itemX in _listaDados.Where(p => string.Equals(item, p.CampoCodigo, StringComparison.OrdinalIgnoreCase)))
                        {
                            itemX.Checado = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception er)
            {
                _funcoesController.TrataErro(er, MethodBase.GetCurrentMethod());
            }
        }
        private async void CarregaGrid()
        {
            if (!_listaLoad)
            {
                await CarregaListaBanco();
                _listaLoad = true;
            }

            // This counts the rows left by the previous fill, before they are cleared, so only a
            // large earlier result shows the wait message.
            if (DBGridSelecaoDados.Rows.Count > 3000)
            {
                if (!_funcoesController.AguardeEmExecucao()) _funcoesController.AguardeIniciar(this, Enums.TipoMensagemAguarde.preparandoExecutando);
            }

            IList<MSelecaoDados> listaTmpX = null;
            try
            {
                DBGridSelecaoDados.Rows.Clear();

                // Any combo index other than -1 through 2 leaves listaTmpX null. The early return
                // below still passes through the finally block.
                if (_modelo.MultiSelecao)
                    switch (cboExibirRegistros.SelectedIndex)
                    {
                        case -1:
                        case 0:
                            listaTmpX = _listaDados;
                            break;

                        case 1:
                            listaTmpX = _listaDados.Where(p => p.Checado).ToList();
                            break;

                        case 2:
                            listaTmpX = _listaDados.Where(p => !p.Checado).ToList();
                            break;
                    }
                else listaTmpX = _listaDados;

                if (listaTmpX == null) return;

                // Each item is searched as "DESCRIPTION-code". For example, "Banana" with code
                // "12" becomes "BANANA-12", which the search "a-1" matches. Only the description
                // is uppercased, so a lowercase letter in a code never matches a search. Results
                // are ordered by description.
                var listaTmp = listaTmpX.Where(p => string.Format("{0}-{1}", p.CampoDescricao.ToUpper(CultureInfo.InvariantCulture), p.CampoCodigo).Contains(txtPesquisa.Text.ToUpper(CultureInfo.InvariantCulture))).OrderBy(o => o.CampoDescricao).ToList();

                foreach (var item in listaTmp)
                {
                    DBGridSelecaoDados.Rows.Add();
                    var row = DBGridSelecaoDados.Rows[DBGridSelecaoDados.Rows.Count - 1];
                    row.Cells[(int)Col.Sel].Value = item.Checado;
                    // The code is padded for display, so "7" with FormataCampoCodigo 3 shows
                    // "007", while the ID column keeps "7".
                    row.Cells[(int)Col.Codigo].Value = item.CampoCodigo.PadLeft(_modelo.FormataCampoCodigo, '0');
                    row.Cells[(int)Col.Descricao].Value = item.CampoDescricao;
                    row.Cells[(int)Col.ID].Value = item.CampoCodigo;
                    if (!_modelo.MultiSelecao)
                    {
                        // In single-select mode ItensSelecionados holds one code, and the row with
                        // that code, ignoring case, becomes the highlighted current row.
                        if (string.Equals(item.CampoCodigo, _modelo.ItensSelecionados, StringComparison.OrdinalIgnoreCase))
                        {
                            DBGridSelecaoDados.ClearSelection();
                            row.Cells[(int)Col.Codigo].Selected = true;
                            row.Selected = true; // Mono selects only the cell
                        }
                    }
                }
                _grid1.ContarRegistroGrid(tbsRegistros);
            }
            catch (Exception er)
            {
                _funcoesController.TrataErro(er, MethodBase.GetCurrentMethod());
            }
            finally
            {
                if (_funcoesController.AguardeEmExecucao()) _funcoesController.AguardeFinalizar();
            }
        }
        #endregion

        #region events
        private void TbsPrimeiro_Registro_Click(object sender, EventArgs e)
        {
            _grid1.NavegarGrid(Enums.TipoNavegacao.Primeiro, tbsRegistros);
        }

        private void TbsRegistro_Anterior_Click(object sender, EventArgs e)
        {
            _grid1.NavegarGrid(Enums.TipoNavegacao.Anterior, tbsRegistros);
        }

        private void TbsProximo_Registro_Click(object sender, EventArgs e)
        {
            _grid1.NavegarGrid(Enums.TipoNavegacao.Proximo, tbsRegistros);
        }

        private void TbsUltimo_Registro_Click(object sender, EventArgs e)
        {
            _grid1.NavegarGrid(Enums.TipoNavegacao.Ultimo, tbsRegistros);
        }
        private void TbsSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// CampoCodigo is read from the Código column, so it receives the padded value, such as
        /// "007", while ItensSelecionados uses the raw codes. With an empty grid, CampoCodigo and
        /// CampoDescricao keep their incoming values.
        /// </summary>
        private void ToolConfirmar_Click(object sender, EventArgs e)
        {
            // Read-only mode hides the button; Enter, Ctrl+C or a double-click do not confirm either.
            if (_modelo.SomenteLeitura) return;

            try
            {
                if (DBGridSelecaoDados.Rows.Count != 0)
                {
                    _modelo.CampoCodigo = _grid1.RecuperaInformacaoGrid<string>((int)Col.Codigo);
                    _modelo.CampoDescricao = _grid1.RecuperaInformacaoGrid<string>((int)Col.Descricao);
                }

                if (_modelo.MultiSelecao)
                {
                    // These lists cover all of _listaDados, not just the rows on screen, and they
                    // are sorted numerically; codes that are not numbers follow, in list order.
                    _modelo.ItensSelecionados = string.Join(",", _listaDados.Where(p => p.Checado).OrderBy(o => long.TryParse(o.CampoCodigo, out var numero) ? numero : long.MaxValue).Select(s => s.CampoCodigo).ToArray());
                    // Ordering example: codes "10", "2" and "A" join as "2,10,A".
                    _modelo.ItensNaoSelecionados = string.Join(",", _listaDados.Where(p => !p.Checado).OrderBy(o => long.TryParse(o.CampoCodigo, out var numero) ? numero : long.MaxValue).Select(s => s.CampoCodigo).ToArray());
                }
                // Checado marks that the dialog was confirmed, set last so a failure above is not
                // reported as one. Leaving through Sair or Esc does not set it.
                _modelo.Checado = true;
                Close();
            }
            catch (Exception er)
            {
                _funcoesController.TrataErro(er, MethodBase.GetCurrentMethod());
            }
        }

        private void txtPesquisa_TextChanged(object sender, EventArgs e)
        {
            CarregaGrid();
        }
        /// <summary>
        /// Matches with ordinal, case-sensitive equality and updates only the first matching item.
        /// CarregaListaBanco, by contrast, matches ignoring case.
        /// </summary>
        private void ChecarColunaSelecao(string codigo, bool operacao)
        {
            if (_listaDados == null || _listaDados.Count == 0) return;

            foreach (var item in _listaDados)
            {
                if (item.CampoCodigo == codigo)
                {
                    item.Checado = operacao;
                    break;
                }
            }
        }

        /// <summary>
        /// Only rows shown by the current search and display filter change. Items hidden by the
        /// filter keep their marks in _listaDados.
        /// </summary>
        private void chSelecao_CheckedChanged(object sender, EventArgs e)
        {
            if (DBGridSelecaoDados.Rows.Count == 0) return;

            foreach (DataGridViewRow item in DBGridSelecaoDados.Rows)
            {
                item.Cells[(int)Col.Sel].Value = chSelecao.Checked;
                ChecarColunaSelecao((string)item.Cells[(int)Col.ID].Value, chSelecao.Checked);
            }
        }

        /// <summary>
        /// Runs for a content click in any column. The grid helper updates Sel on the current row,
        /// then the row's ID and new Sel value are copied into _listaDados so the mark survives the
        /// next rebuild.
        /// </summary>
        private void DBGrid1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (DBGridSelecaoDados.Rows.Count == 0) return;
            if (_modelo.SomenteLeitura) return;

            _grid1.ChecarColunaGrid((int)Col.Sel);
            var codigo = _grid1.RecuperaInformacaoGrid<string>((int)Col.ID);
            var operacao = _grid1.RecuperaInformacaoGrid<bool>((int)Col.Sel);
            ChecarColunaSelecao(codigo, operacao);
        }

        /// <summary>
        /// In multi-select mode a double-click does nothing, so that selecting several rows does
        /// not close the dialog.
        /// </summary>
        private void DBGrid1_DoubleClick(object sender, EventArgs e)
        {
            if (_modelo.MultiSelecao) return;

            ToolConfirmar_Click(sender, e);
        }

        /// <summary>
        /// KeyPreview lets the form see keys before the focused control. In the search box, Enter
        /// confirms even in multi-select mode. Elsewhere, Enter confirms only in single-select
        /// mode, and Ctrl+C confirms only when focus is outside the search box.
        /// </summary>
        private void SelecaoDados_KeyDown(object sender, KeyEventArgs e)
        {
            if (string.Equals(ActiveControl.Name, "txtPesquisa", StringComparison.OrdinalIgnoreCase))
            {
                switch (e.KeyCode)
                {
                    case Keys.Up:
                    case Keys.Down:
                        DBGridSelecaoDados.Focus();
                        break;

                    case Keys.Return:
                        ToolConfirmar_Click(sender, e);
                        break;

                    case Keys.Escape:
                        TbsSair_Click(sender, e);
                        break;
                }
            }
            else
            {
                switch (e.KeyCode)
                {
                    case Keys.Escape:
                        TbsSair_Click(sender, e);
                        return;

                    case Keys.Return:
                        if (_modelo.MultiSelecao) return;
                        ToolConfirmar_Click(sender, e);
                        return;
                }
                if (e.Control)
                {
                    if (e.KeyCode == Keys.C)
                        ToolConfirmar_Click(sender, e);
                }
            }
        }

        private void cboExibirRegistros_SelectedIndexChanged(object sender, EventArgs e)
        {
            CarregaGrid();
        }

        /// <summary>
        /// Keeps the "Registro: n de m" label in step with the current row.
        /// </summary>
        private void DBGrid1_SelectionChanged(object sender, EventArgs e)
        {
            _grid1.ContarRegistroGrid(tbsRegistros);
        }
        #endregion
    }
}
