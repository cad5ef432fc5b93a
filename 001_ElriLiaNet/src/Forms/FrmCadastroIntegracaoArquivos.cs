/*
 * Lets the user browse, add, edit, search and delete file-integration records, each with a
 * description, an extension list and an active flag. Records come from
 * Repositorio.ListaIntegracaoArquivos and are listed in DBGrid1, and every selection change
 * refills the edit fields through CarregaCampos. _operacao holds the mode: Incluir and Alterar
 * switch to editing, where the grid is disabled and the field group enabled, and Gravar or
 * Cancelar switch back to navigation. Saving validates the fields, writes through the integration
 * controller, then rebuilds the grid and reselects the saved record.
 */
namespace ElriLia.Net.Forms
{
    using Linear.Controles.Net.Core;
    using PellaRex.Net.Controller;
    using static PellaRex.Net.Enums;
    using PellaRex.Net.Interface;
    using ElriLia.Net.Interface;
    using ElriLia.Net.Models;
    using TaldaRo;
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;

    public partial class FrmCadastroIntegracaoArquivos : Form
    {
        /// <summary>
        /// Current screen mode. It picks the save path (new object or selected record), the
        /// duplicate-check rule, the Cancel prompt text and whether Escape cancels or closes.
        /// </summary>
        private TipoPersistencia _operacao = TipoPersistencia.Navegacao;

        /// <summary>
        /// Stays false until the first grid load ends, so selection changes fired while rows are
        /// being added only clear the fields and update the counter.
        /// </summary>
        private bool _load;

        private readonly IFuncoesController _funcoesController;

        private readonly IIntegracaoArquivoController _integracaoArquivoController;

        private readonly IGridController _grid1;

        /// <summary>
        /// Column indexes into DBGrid1; the order must match the AddHeader calls in CabecalhoGrid,
        /// so Id is 0, Descricao 1 and Ativo 2.
        /// </summary>
        private enum Col
        {
            Id,

            Descricao,

            Ativo
        }

        public FrmCadastroIntegracaoArquivos()
        {
            // Must run first, because the grid wrapper below is built over DBGrid1, which does not
            // exist before this call.
            InitializeComponent();

            _funcoesController = Setup.RecuperaServico<IFuncoesController>();

            _integracaoArquivoController = Setup.RecuperaServico<IIntegracaoArquivoController>();

            _grid1 = _funcoesController.Grid(DBGrid1);

            _funcoesController.Fontes(this, ElriLia.Net.Util.RecuperaVersaoSistema());

            // Needs _grid1, so it comes after the wrapper is created.
            CabecalhoGrid();
        }

        private void CabecalhoGrid()
        {
            DBGrid1.Columns.Clear();

            // Id is shown as a string column because CarregaGrid writes it zero-padded.
            _grid1.AddHeader(TipoInfo.String, "Código", 200, Alinhamento.Center);

            _grid1.AddHeader(TipoInfo.String, "Descrição", 1000, Alinhamento.Left);

            _grid1.AddHeader(TipoInfo.Boolean, "Ativo", 80, Alinhamento.Center);
        }

        private void TbsSair_Click(object sender, EventArgs e) => Close();

        private void TbsPrimeiro_Registro_Click(object sender, EventArgs e) => _grid1.NavegarGrid(TipoNavegacao.Primeiro, tbsRegistros);

        private void TbsRegistro_Anterior_Click(object sender, EventArgs e) => _grid1.NavegarGrid(TipoNavegacao.Anterior, tbsRegistros);

        private void TbsProximo_Registro_Click(object sender, EventArgs e) => _grid1.NavegarGrid(TipoNavegacao.Proximo, tbsRegistros);

        private void TbsUltimo_Registro_Click(object sender, EventArgs e) => _grid1.NavegarGrid(TipoNavegacao.Ultimo, tbsRegistros);

        private void TbsIncluir_Click(object sender, EventArgs e)
        {
            _operacao = TipoPersistencia.Inclusao;

            LimparCampos();

            // false means editing mode: grid off, field group on.
            OperacaoTela(false);

            // Set after LimparCampos, which unchecks it, so new records default to active.
            chAtivo.Checked = true;

            txtDescricao.Select();

            txtDescricao.Focus();
        }

        private void OperacaoTela(bool habilita)
        {
            // The habilita flag and the names of the save and cancel buttons are passed to the
            // shared controller, which sets the toolbar buttons for the mode.
            _funcoesController.OperacaoBarraToolStrip(Toolbar, habilita, "TbsGravar,TbsCancelar");

            // Grid and field group are always in opposite states, so a user cannot change the
            // selection while editing.
            DBGrid1.Enabled = habilita;

            groupBox1.Enabled = !habilita;

            if (groupBox1.Enabled)
            {
                txtDescricao.Select();

                txtDescricao.Focus();
            }
        }

        private void LimparCampos()
        {
            txtDescricao.Clear();

            txtExtensao.Clear();

            chAtivo.Checked = false;
        }

        private void TbsAlterar_Click(object sender, EventArgs e)
        {
            try
            {
                // Editing starts from the fields already loaded for the selected row, so an empty
                // grid is rejected first.
                if (DBGrid1.Rows.Count == 0)
                    throw new PellaRexNetExeption("Não existe(m) registro(s) para alteração, verifique.");

                _operacao = TipoPersistencia.Alteracao;

                OperacaoTela(false);
            }
            catch (Exception ex)
            {
                PellaRexNetExeption.ShowException(ex, MethodInfo.GetCurrentMethod());
            }
        }

        /// <summary>
        /// Returns the list item whose Id equals the Id cell of the selected row, or null when the
        /// grid or the list is empty or no item matches.
        /// </summary>
        private MIntegracaoArquivo RecuperaInformacaoRegistro()
        {
            if (DBGrid1.Rows.Count == 0)
                return null;

            if (Repositorio.ListaIntegracaoArquivos.Count == 0)
                return null;

            var id = _grid1.RecuperaInformacaoGrid<Int32>((int)Col.Id);

            return Repositorio.ListaIntegracaoArquivos.Where(p => p.Id == id).FirstOrDefault();
        }

        private void TbsGravar_Click(object sender, EventArgs e)
        {
            try
            {
                // Throws on blank or duplicate input, so nothing below runs and the screen stays
                // in editing mode.
                ConsisteCampos();

                MIntegracaoArquivo integracaoArquivo;

                if (_operacao == TipoPersistencia.Inclusao)
                {
                    integracaoArquivo = new MIntegracaoArquivo();
                }
                else
                {
                    // For an edit, the item from the repository list is changed in place before
                    // being saved.
                    integracaoArquivo = RecuperaInformacaoRegistro();
                }

                integracaoArquivo.Descricao = txtDescricao.Text;

                // Dots are dropped, as the screen shows the stored value, then the ends trimmed.
                integracaoArquivo.Extensao = txtExtensao.Text.Replace(".", "").Trim();

                integracaoArquivo.Ativo = chAtivo.Checked;

                _integracaoArquivoController.Salvar(integracaoArquivo);

                _operacao = TipoPersistencia.Navegacao;

                // The mode is reset before the grid reload so the screen is back in navigation
                // when fields are refilled.
                OperacaoTela(true);

                // Passes the saved record's Id so the reload reselects its row.
                CarregaGrid(integracaoArquivo.Id);
            }
            catch (Exception ex)
            {
                PellaRexNetExeption.ShowException(ex, MethodInfo.GetCurrentMethod());
            }
        }

        /// <summary>
        /// Rebuilds all rows from the repository list. The default of -1 means no row is
        /// reselected; any other value selects the Id cell of the row with that Id.
        /// </summary>
        private void CarregaGrid(long idPosiciona = -1)
        {
            try
            {
                DBGrid1.Rows.Clear();

                // The list is set to null and then read back at once, so the rows are built from
                // whatever the property returns after this reset.
                Repositorio.ListaIntegracaoArquivos = null;

                foreach (var integracaoArquivo in Repositorio.ListaIntegracaoArquivos)
                {
                    DBGrid1.Rows.Add();

                    var row = DBGrid1.Rows[DBGrid1.Rows.Count - 1];

                    // Six-digit zero padding, for example Id 42 shows as "000042".
                    row.Cells[(int)Col.Id].Value = integracaoArquivo.Id.ToString("000000");

                    row.Cells[(int)Col.Descricao].Value = integracaoArquivo.Descricao;

                    row.Cells[(int)Col.Ativo].Value = integracaoArquivo.Ativo;

                    if (idPosiciona != -1)
                    {
                        if (integracaoArquivo.Id == idPosiciona)
                        {
                            // Only the matching row ends up selected, so the fields load from it.
                            DBGrid1.ClearSelection();

                            DBGrid1.Rows[DBGrid1.Rows.Count - 1].Cells[(int)Col.Id].Selected = true;
                        }
                    }
                }

                // From here on, selection changes load record data into the fields.
                _load = true;

                CarregaCampos();
            }
            catch (Exception ex)
            {
                PellaRexNetExeption.ShowException(ex, MethodInfo.GetCurrentMethod());
            }
        }

        /// <summary>
        /// Always clears the fields and updates the record counter; record data is loaded only
        /// after the first grid load and when a selected record is found.
        /// </summary>
        private void CarregaCampos()
        {
            LimparCampos();

            _grid1.ContarRegistroGrid(tbsRegistros);

            if (!_load)
                return;

            var integracaoArquivo = RecuperaInformacaoRegistro();

            if (integracaoArquivo == null)
                return;

            txtDescricao.Text = integracaoArquivo.Descricao;

            txtExtensao.Text = integracaoArquivo.Extensao.Replace(".", "");

            chAtivo.Checked = integracaoArquivo.Ativo;
        }

        private void TbsCancelar_Click(object sender, EventArgs e)
        {
            // Any mode other than inclusion is worded as an alteration.
            var informacao = _operacao == TipoPersistencia.Inclusao ? "inclusão" : "alteração";

            if (!_funcoesController.MsgBox($"Deseja cancelar a {informacao}?"))
                return;

            _operacao = TipoPersistencia.Navegacao;

            OperacaoTela(true);

            // Refills the fields from the selected row, which discards the unsaved edits.
            CarregaCampos();
        }

        private void ToolPesquisar_Click(object sender, EventArgs e)
        {
            try
            {
                if (DBGrid1.Rows.Count == 0)
                    throw new PellaRexNetExeption("Não existe nenhum registro para pesquisar.");

                var registros = new UtilSelecaoDados();

                registros.Clear();

                foreach (var integracaoArquivo in Repositorio.ListaIntegracaoArquivos)
                {
                    // Builds Id and description pairs from the list; the search form then works on
                    // DBGrid1's Id column.
                    registros.Add(integracaoArquivo.Id, integracaoArquivo.Descricao);
                }

                registros.ShowFormPesquisa(DBGrid1, (int)Col.Id);
            }
            catch (Exception ex)
            {
                PellaRexNetExeption.ShowException(ex, MethodInfo.GetCurrentMethod());
            }
        }

        private void FrmCadastroIntegracaoArquivos_Load(object sender, EventArgs e)
        {
            CarregaGrid();
        }

        /// <summary>
        /// Checks that description and extension are not blank, then rejects a description that
        /// matches another record, ignoring case.
        /// </summary>
        private void ConsisteCampos()
        {
            try
            {
                if (String.IsNullOrWhiteSpace(txtDescricao.Text))
                {
                    txtDescricao.Select();

                    txtDescricao.Focus();

                    throw new PellaRexNetExeption("Informe a descrição da integração.");
                }

                if (String.IsNullOrWhiteSpace(txtExtensao.Text))
                {
                    txtExtensao.Select();

                    txtExtensao.Focus();

                    throw new PellaRexNetExeption("Informe a(s) extensão(ões) do(s) arquivo(s).");
                }

                var regAdicionado = false;

                foreach (var integracaoArquivo in Repositorio.ListaIntegracaoArquivos)
                {
                    if (String.Equals(integracaoArquivo.Descricao, txtDescricao.Text, StringComparison.OrdinalIgnoreCase))
                    {
                        // When adding, any matching description is a duplicate.
                        if (_operacao == TipoPersistencia.Inclusao)
                        {
                            regAdicionado = true;

                            break;
                        }
                        else
                        {
                            // When editing, a match is a duplicate only if it belongs to a record
                            // other than the selected one, so saving a record under its own
                            // description passes.
                            var id = _grid1.RecuperaInformacaoGrid<Int32>((int)Col.Id);

                            if (integracaoArquivo.Id != id)
                            {
                                regAdicionado = true;

                                break;
                            }
                        }
                    }
                }

                if (regAdicionado)
                    throw new PellaRexNetExeption("Atenção, a integração selecionada já se encontra cadastrada, verifique.");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Also fires while CarregaGrid is adding rows, which is why CarregaCampos checks _load.
        /// </summary>
        private void DBGrid1_SelectionChanged(object sender, EventArgs e)
        {
            CarregaCampos();
        }

        private void TbsExcluir_Click(object sender, EventArgs e)
        {
            try
            {
                if (DBGrid1.Rows.Count == 0)
                    throw new PellaRexNetExeption("Não existe(m) registro(s) para exclusão, verifique.");

                var id = RecuperaInformacaoRegistro().Id;

                // Checked before the confirmation prompt, so records with linked movements are
                // refused without asking.
                if (!_integracaoArquivoController.ValidaExclusao(id))
                    throw new PellaRexNetExeption("Não é possível excluir o registro, pois existe(m) movimentações associadas ao mesmo.");

                if (!_funcoesController.MsgBox($"Deseja excluir o registro selecionado?"))
                    return;

                // If deletion fails the grid is left as it is.
                if (!_integracaoArquivoController.Excluir(id))
                    return;

                CarregaGrid();
            }
            catch (Exception ex)
            {
                PellaRexNetExeption.ShowException(ex,MethodInfo.GetCurrentMethod());
            }
        }

        private void FrmCadastroIntegracaoArquivos_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    // Enter on the Ativo checkbox needs two presses to save: the first marks the
                    // Gravar button as checked, and the second clicks it and clears the mark.
                    if (this.ActiveControl.Name == "chAtivo")
                    {
                        if (TbsGravar.Checked)
                        {
                            TbsGravar.PerformClick();

                            TbsGravar.Checked = false;
                        }
                        else
                        {
                            TbsGravar.Checked = true;
                        }
                    }
                    else
                    {
                        // On every other control Enter moves focus like Tab; KeyPreview lets the
                        // form see the key first.
                        SendKeys.Send("{TAB}");
                    }
                    break;

                case Keys.Escape:
                    // Escape cancels an edit in progress (which still asks for confirmation), and
                    // closes the form otherwise.
                    if (_operacao != TipoPersistencia.Navegacao)
                    {
                        TbsCancelar_Click(sender, e);
                    }
                    else
                    {
                        TbsSair_Click(sender, e);
                    }
                    break;
            }

            // Ctrl shortcuts call the handlers directly rather than going through the toolbar
            // buttons.
            if (e.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.I:
                        TbsIncluir_Click(sender, e);
                        break;

                    case Keys.A:
                        TbsAlterar_Click(sender, e);
                        break;

                    case Keys.G:
                        TbsGravar_Click(sender, e);
                        break;

                    case Keys.C:
                        TbsCancelar_Click(sender, e);
                        break;

                    case Keys.P:
                        ToolPesquisar_Click(sender, e);
                        break;

                    case Keys.X:
                        TbsExcluir_Click(sender, e);
                        break;
                }
            }
        }
    }
}
