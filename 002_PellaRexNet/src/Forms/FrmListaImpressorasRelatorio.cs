/*
 * Lets the user pick a printer and send the report named by the constructor argument to it with a
 * chosen number of copies. The constructor builds the grid columns and calls AtualizaImpressoras.
 * That method loads the active printers through the data controller and keeps only those the
 * current user may use. It then attaches each printer's count of pending jobs and marks the user's
 * saved default printer. Typing in the search box narrows _listaImpressoras into _listaTmp, and
 * CarregaGrid shows it. Confirming checks the copy count and that a default was found, then sends
 * the job using the selected row's host and printer name, and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PellaRex.Net.Interface;
using PellaRex.Net.Modelos;
using static PellaRex.Net.Enums;

namespace PellaRex.Net.Forms
{
    public partial class FrmListaImpressorasRelatorio : Form
    {  
        /// <summary>
        /// Wraps DBGrid1; the properties below read the printer name, host and id from it by Col
        /// index.
        /// </summary>
        private readonly LibraryGrid _grid1;
        private readonly IDalController _dalController;
        private readonly IFiltrosController _filtroController;
        private readonly IFuncoesController _funcoesController;
        private readonly IHelperController _helperController;

        /// <summary>
        /// Holds every printer the user may use after the restriction filter; _listaTmp is the
        /// search-filtered subset that CarregaGrid displays.
        /// </summary>
        private List<mImpressora> _listaImpressoras;
        private List<mImpressora> _listaTmp;

        /// <summary>
        /// Report identifier kept from the constructor and passed unchanged to the print call.
        /// </summary>
        private string _rpt;
        /// <summary>
        /// Static, so the value is shared by every instance of this form. It is true only when the
        /// saved default printer matched a grid row in the last AtualizaImpressoras, and
        /// ConsisteCampos refuses to print while it is false.
        /// </summary>
        private static bool _impressoraPadraoAlocada;

        /// <summary>
        /// Values are used as column indexes, so the order must match the AddHeader calls in
        /// CabecalhoGrid; for example Col.ID is 4, the fifth header, "ID", whose width is 0.
        /// </summary>
        private enum Col
        {
            Local,
            Impressora,
            Observacoes,
            Qtd,
            ID,
            ImpresoraPadrao
        }

        /// <summary>  
        /// Recupera o nome da impressora.  
        /// </summary>  
        private string RecuperaImpressora
        {
            // Returns an empty string when the grid has no rows; toolImpressoraPadrao_Click relies
            // on that to detect an empty list.
            get
            {
                if (DBGrid1.Rows.Count == 0)
                    return string.Empty;
                else
                   return _grid1.RecuperaInformacaoGrid<string>((int)Col.Impressora);
            }
        }

        /// <summary>  
        /// Recupera hostname.  
        /// </summary>  
        private string RecuperaHost
        {
            get
            {
                if (DBGrid1.Rows.Count == 0)
                    return string.Empty;
                else
                    return _grid1.RecuperaInformacaoGrid<string>((int)Col.Local);
            }
        }

        /// <summary>  
        /// Recupera o id da impressora.  
        /// </summary>  
        private int RecuperaIdImpressora
        {
            // Returns 0 when the grid has no rows.
            get
            {
                if (DBGrid1.Rows.Count == 0)
                    return 0;
                else
                    return _grid1.RecuperaInformacaoGrid<int>((int)Col.ID);
            }
        }

        /// <summary>  
        /// Instancia a classe de utilizando o construtor do formulário.  
        /// </summary>  
        public FrmListaImpressorasRelatorio(string rpt)
        {
            // Must run first because it creates DBGrid1, which LibraryGrid then wraps.
            InitializeComponent();

            //inicia grid
            _grid1 = new LibraryGrid(DBGrid1);

            _dalController = TaldaRo.Setup.RecuperaServico<IDalController>();
            _filtroController = TaldaRo.Setup.RecuperaServico<IFiltrosController>();
            _funcoesController = TaldaRo.Setup.RecuperaServico<IFuncoesController>();
            _helperController = TaldaRo.Setup.RecuperaServico<IHelperController>();

            _rpt = rpt;

            // Columns must exist before AtualizaImpressoras, because CarregaGrid writes cells by
            // Col index.
            CabecalhoGrid();

            // Passes false as the fourth argument of the default-printer lookups;
            // toolImpressoraPadrao_Click passes true after saving a new default.
            AtualizaImpressoras(false);
        }

        /// <summary>  
        /// Atualiza impressoras  
        /// </summary>  
        /// <param name="recuperanovosParametros">Recupera novos parâmetros</param>  
        private void AtualizaImpressoras(bool recuperanovosParametros = false)
        {
            try
            {
                //limpa campo de pesquisa
                txtPesquisa.Text = string.Empty;

                //recupera lista de impressoras
                _filtroController.SelectCampos("id,hostnamemaquina,nomeimpressora,descricao,usuarios");
                // Only active printers are loaded; the selected columns fill the mImpressora
                // fields used below.
                _filtroController.Where("ativo = 1");

                // Calling .Result blocks the UI thread until the query finishes.
                var lista = _dalController.RecuperaListaAsync<mImpressora>(_filtroController).Result;

                //recupera impressoras com restrição por usuário
                var usuarios = string.Join(",", (from p in lista
                                                 where !string.IsNullOrWhiteSpace(p.Usuarios)
                                                 select p.Usuarios));

                //valida se entre as impressoras possui alguma com permissão
                bool custom = false;

                // usuarios joins every non-blank Usuarios field with commas, so "3,7" and "9"
                // become "3,7,9". custom becomes true only if the current user code appears in any
                // printer's list. A blank or non-numeric piece makes Convert.ToInt32 throw, and
                // the catch below then handles the error before the grid is loaded.
                if (!string.IsNullOrWhiteSpace(usuarios))
                {
                    //insere as informações em um array
                    string[] s = usuarios.Split(',');

                    foreach (string ss in s)
                    {
                        if (Convert.ToInt32(ss) == Repositorio.CodigoUsuario)
                        {
                            custom = true;
                            break;
                        }
                    }
                }

                //verifica quais as impressoras que o usuário possui acesso
                _listaImpressoras = new List<mImpressora>();

                // Example with user 7 and printers A (no list), B ("3,7") and C ("9"): custom is
                // true, so only B is kept and A is skipped. For user 5, custom is false, so A, B
                // and C are all listed, including the restricted ones.
                foreach (var imp in lista)
                {
                    //pula registro, pois a lista de impressora não contém restrição
                    if (!custom)
                    {
                        _listaImpressoras.Add(imp);
                        continue;
                    }

                    //caso a impressora possua restrição adiciona apenas a que o usuário possui acesso
                    if (string.IsNullOrWhiteSpace(imp.Usuarios))
                        continue;

                    string[] s = imp.Usuarios.Split(',');

                    foreach (string ss in s)
                    {
                        if (Convert.ToInt32(ss) == Repositorio.CodigoUsuario)
                        {
                            _listaImpressoras.Add(imp);
                            break;

                        }
                    }
                }

                //recupera quantidade de impressões em espera para cada impressora
                if (_listaImpressoras != null)
                {
                    // Counts the pending jobs (statusimpressao = 0) per machine and printer; the
                    // GROUP BY clause travels inside the Where text.
                    _filtroController.SelectCampos("nomemaquina,impressora,coalesce(count(*),0) qtdimpressao");
                    _filtroController.Where("statusimpressao = 0 group by nomemaquina,impressora");

                    var lista2 = _dalController.RecuperaListaAsync<FilaImpressao.MImpressaoRelatorio>(_filtroController).Result;

                    // Matches on both host and printer name, ignoring case. Printers with no
                    // pending jobs keep the QtdImpressao value they were loaded with.
                    foreach (var imp in lista2)
                    {
                        foreach (var imp2 in _listaImpressoras)
                        {
                            if (string.Equals(imp.NomeMaquina, imp2.HostnameMaquina, StringComparison.OrdinalIgnoreCase) &&
                                string.Equals(imp.Impressora, imp2.NomeImpressora, StringComparison.OrdinalIgnoreCase))
                            {
                                imp2.QtdImpressao = imp.QtdImpressao;
                                break;
                            }
                        }
                    }
                }

                // Both fields now refer to the same list, so the grid shows every printer until
                // the search text changes.
                _listaTmp = _listaImpressoras;

                //carrega lista na tela
                CarregaGrid();

                // Reset before the search below, so a default that is no longer listed leaves
                // printing blocked.
                _impressoraPadraoAlocada = false;

                //recupera dados da impressora padrão
                string printerName = _funcoesController.RecuperaConfiguracao<string>("PADRAOIMPRESSAO_PRINT", -1, recuperanovosParametros, Repositorio.CodigoUsuario);
                string hostName = _funcoesController.RecuperaConfiguracao<string>("PADRAOIMPRESSAO_HOST", -1, recuperanovosParametros, Repositorio.CodigoUsuario);

                // Both settings must be non-blank. Only the first row matching host and printer
                // name, ignoring case, is selected and has its Padrão cell checked; i tracks that
                // row's index alongside the foreach.
                if (!string.IsNullOrWhiteSpace(printerName) && !string.IsNullOrWhiteSpace(hostName))
                {
                    int i = 0;

                    foreach (DataGridViewRow dr in DBGrid1.Rows)
                    {
                        if (string.Equals(dr.Cells[(int)Col.Local].Value.ToString(), hostName, StringComparison.OrdinalIgnoreCase) &&
                            string.Equals(dr.Cells[(int)Col.Impressora].Value.ToString(), printerName, StringComparison.OrdinalIgnoreCase))
                        {
                            DBGrid1.ClearSelection();
                            DBGrid1.Rows[i].Cells[(int)Col.Impressora].Selected = true;
                            DBGrid1.Rows[i].Cells[(int)Col.ImpresoraPadrao].Value = true;

                            _impressoraPadraoAlocada = true;

                            break;
                        }

                        i++;
                    }
                }

                FocoPesquisa();
            }
            catch (Exception ex)
            {
                // Any failure during the refresh is passed to TrataErro, so the grid and lists may
                // be left partly updated.
                _funcoesController.TrataErro(ex, MethodBase.GetCurrentMethod());
            }
            
        }

        /// <summary>  
        /// Foco pesquisa.  
        /// </summary>  
        private void FocoPesquisa()
        {
            // An empty list disables the search box; otherwise the box takes the focus.
            if (_listaImpressoras == null || _listaImpressoras.Count == 0)
                txtPesquisa.Enabled = false;
            else
            {
                txtPesquisa.Select();
                txtPesquisa.Focus();
            }
        }

        /// <summary>  
        /// Listar impressoras definir no carregamento do formulário.  
        /// </summary>  
        private void FrmListaImpressorasRelatorio_Load(object sender, EventArgs e)
        {
            // Fonts are applied on Load, and the search box is focused again now that the form is
            // loading.
            _funcoesController.Fontes(this, null);

            FocoPesquisa();
        }

        /// <summary>  
        /// Cabeçalho grid.  
        /// </summary>  
        private void CabecalhoGrid()
        {
            // Clears the columns first so the columns exist only in Col order.
            DBGrid1.Columns.Clear();

            //adiciona colunas
            _grid1.AddHeader(TipoInfo.Texto, "Local", 200, Enums.Alinhamento.Left, true);
            _grid1.AddHeader(TipoInfo.Texto, "Impressora", 300, Enums.Alinhamento.Left, true);
            _grid1.AddHeader(TipoInfo.Texto, "Descrição/Observações", 240, Enums.Alinhamento.Left, true);
            _grid1.AddHeader(TipoInfo.Texto, "Não I.", 80, Enums.Alinhamento.Center, true);
            _grid1.AddHeader(TipoInfo.Texto, "ID", 0, Enums.Alinhamento.Left, true);
            // A checkbox column; CarregaGrid sets it to false and AtualizaImpressoras checks the
            // default printer's row.
            _grid1.AddHeader(TipoInfo.Marcacao, "Padrão", 60, Enums.Alinhamento.Center, true);
        }

        /// <summary>  
        /// Carrega grid.  
        /// </summary>  
        private void CarregaGrid()
        {
            try
            {
                // Rebuilds every row from _listaTmp and resets each Padrão cell to false. After a
                // search the default mark is therefore gone, but _impressoraPadraoAlocada stays
                // true.
                DBGrid1.Rows.Clear();

                foreach (mImpressora imp in _listaTmp)
                {
                    DBGrid1.Rows.Add();

                    DataGridViewRow dr = DBGrid1.Rows[DBGrid1.Rows.Count - 1];

                    dr.Cells[(int)Col.Local].Value = imp.HostnameMaquina;
                    dr.Cells[(int)Col.Impressora].Value = imp.NomeImpressora;
                    dr.Cells[(int)Col.Qtd].Value = imp.QtdImpressao;
                    dr.Cells[(int)Col.ID].Value = imp.Id;
                    dr.Cells[(int)Col.Observacoes].Value = imp.Descricao;
                    dr.Cells[(int)Col.ImpresoraPadrao].Value = false;
                }

                // Hides the "set as default" link when no row is listed.
                toolImpressoraPadrao.Visible = DBGrid1.Rows.Count > 0;

                // Refreshes the record counter and the observations box for the current rows.
                CarregaCampos();
            }
            catch
            {
                throw;
            }
        }

        private void FrmListaImpressorasRelatorio_KeyDown(object sender, KeyEventArgs e)
        {
            //Detecta se o campo ativo é o campo de pesquisa
            if (string.Equals(ActiveControl.Name, "txtPesquisa", StringComparison.OrdinalIgnoreCase))
            {
                switch (e.KeyCode)
                {
                    case Keys.Up:
                    case Keys.Down:
                        DBGrid1.Focus();
                        break;
                    case Keys.Enter:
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
                    case Keys.Enter:
                        ToolConfirmar_Click(sender, e);
                        break;
                    case Keys.Escape:
                        TbsSair_Click(sender, e);
                        break;
                }
            }

            if (e.Control && e.KeyCode == Keys.I)
                ToolConfirmar_Click(sender, e);
        }

        private void txtPesquisa_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Matches a substring of the printer name only, upper-cased with the invariant
                // culture, so "hp" matches "Laser HP 01"; empty text matches every printer. Any
                // exception is swallowed and _listaTmp keeps its previous value.
                _listaTmp = _listaImpressoras.Where(p => p.NomeImpressora.ToUpper(CultureInfo.InvariantCulture)
                                            .Contains(txtPesquisa.Text.ToUpper(CultureInfo.InvariantCulture))).ToList();
            }
            catch { }

            CarregaGrid();
        }

        /// <summary>  
        /// Consiste campos da tela.  
        /// </summary>  
        private bool ConsisteCampos()
        {
            // Blank text counts as 0 and fails the check. Text beyond the int range makes
            // Convert.ToInt32 throw before any message is shown.
            int qtdCopias = 0;

            if (!string.IsNullOrWhiteSpace(ToolTextBoxQtdCopias.Text))
                qtdCopias = Convert.ToInt32(ToolTextBoxQtdCopias.Text);

            if (!(qtdCopias > 0))
            {
                _funcoesController.MsgBox("A quantidade de impressão deve ser maior que zero.", TipoMensagem.Exclamacao);
                ToolTextBoxQtdCopias.Select();
                ToolTextBoxQtdCopias.Focus();
                return false;
            }
            else if (!_impressoraPadraoAlocada)
            {
                toolImpressoraPadrao.Select();
                _funcoesController.MsgBox("Antes de prosseguir defina uma impressora padrão para utilização na(s) impressões direta(s).", TipoMensagem.Exclamacao);
                return false;
            }
            else
                return true;
        }

        private void ToolConfirmar_Click(object sender, EventArgs e)
        {
            // A failed check returns before the try block, so the finally is skipped and the form
            // stays open.
            bool consisteok = ConsisteCampos();
            if (!consisteok)
                return;

            try
            {
                try
                {
                    //alimenta o repositório com as informações necessárias para impressão
                    PellaRexNet.Me.Util.EnviarImpressaoLinearPrint(RecuperaHost, RecuperaImpressora, _rpt, Convert.ToInt32(ToolTextBoxQtdCopias.Text));
                }
                catch (Exception ex)
                {
                    // A send failure is only shown as a message; the finally below still closes
                    // the form because consisteok is true at this point.
                    _funcoesController.MsgBox(ex.Message, TipoMensagem.Exclamacao);
                }
            }
            finally
            {
                if (consisteok)
                    Close();
            }
        }

        private void TbsPrimeiro_Registro_Click(object sender, EventArgs e)
        {
            // Navigation is delegated to LibraryGrid, which also receives tbsRegistros, the
            // "Registro: x de y" label.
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

        /// <summary>  
        /// Carrega campos da tela.  
        /// </summary>  
        private void CarregaCampos()
        {
            // Clearing the box first leaves it blank when the grid is empty.
            txtObservacoes.Clear();

            //conta registro
            _grid1.ContarRegistroGrid(tbsRegistros);

            if (DBGrid1.Rows.Count == 0)
                return;

            //Ajusta informações
            txtObservacoes.Text = _grid1.RecuperaInformacaoGrid<string>((int)Col.Observacoes);
        }

        /// <summary>
        /// Keeps the observations box in step with the row selected.
        /// </summary>
        private void DBGrid1_SelectionChanged(object sender, EventArgs e)
        {
            CarregaCampos();
        }

        private void pictureBox3_Click(object sender, EventArgs e)
        {
            // Clicking the printer image does the same as the print button.
            ToolConfirmar_Click(sender, e);
        }

        private void TbsSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ToolTextBoxQtdCopias_KeyPress(object sender, KeyPressEventArgs e)
        {
            PellaRexNet.Me.Library.ObrigaNumero(e);
        }

        private void ToolTextBoxQtdCopias_Leave(object sender, EventArgs e)
        {
            _funcoesController.SelecionaCampo(ToolTextBoxQtdCopias);
        }

        private void DBGrid1_DoubleClick(object sender, EventArgs e)
        {
            ToolConfirmar_Click(sender, e);
        }

        /// <summary>
        /// Requires a listed row and a Yes answer. It then saves the printer name and the host for
        /// the current user and reloads the list. The reload re-matches the saved pair, which sets
        /// _impressoraPadraoAlocada and clears the search text.
        /// </summary>
        private void toolImpressoraPadrao_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(RecuperaImpressora))
            {
                _funcoesController.MsgBox("Nenhuma impressora listada para informar a padrão.", TipoMensagem.Informacao);
                return;
            }

            if (!_funcoesController.MsgBox("Deseja alocar a impressora como padrão de impressão?", TipoMensagem.SimNao))
                return;

            // Both keys are saved because AtualizaImpressoras needs both to be non-blank to find
            // the default.
            _funcoesController.SalvarConfiguracao("PADRAOIMPRESSAO_PRINT", RecuperaImpressora, -1, Repositorio.CodigoUsuario);
            _funcoesController.SalvarConfiguracao("PADRAOIMPRESSAO_HOST", RecuperaHost, -1, Repositorio.CodigoUsuario);

            _funcoesController.MsgBox("Impressora: " + RecuperaImpressora + "\nLocal: " + RecuperaHost + " definida como padrão.", TipoMensagem.Informacao);

            try
            {
                // The finally makes sure the wait indicator is ended once the reload returns or
                // throws.
                _funcoesController.AguardeIniciar(this, TipoMensagemAguarde.preparandoExecutando);

                AtualizaImpressoras(true);
            }
            finally
            {
                _funcoesController.AguardeFinalizar();
            }

        }

        private void toolAtualizaLista_Click(object sender, EventArgs e)
        {
            try
            {
                // Reloads with the default false argument, unlike the reload after saving a
                // default.
                _funcoesController.AguardeIniciar(this, TipoMensagemAguarde.preparandoExecutando);

                AtualizaImpressoras();
            }
            finally
            {
                _funcoesController.AguardeFinalizar();
            }
        }

        /// <summary>
        /// Shows the print-queue form modally and disposes it on return; the printer list is not
        /// reloaded afterwards.
        /// </summary>
        private void toolFilaImpressao_Click(object sender, EventArgs e)
        {
            //inicia formulário para crud
            using (var frm = new frmListarImpressoes())
            {
                frm.ShowDialog();
            }
        }

        private void toolImpressoras_Click(object sender, EventArgs e)
        {
            //inicia formulário para crud
            using (var frm = new frmCadastrarImpressoras())
            {
                // After the registration form closes, the list is reloaded so added or changed
                // printers appear.
                frm.ShowDialog();

                //atualiza lista
                toolAtualizaLista_Click(sender, e);
            }
        }
    }
}
