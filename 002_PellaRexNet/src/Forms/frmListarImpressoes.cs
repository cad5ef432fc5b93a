/*
 * A Windows Forms screen for the report print queue that lists filarelatorios rows filtered by
 * print status, user, machine and printer, and lets the user mark rows to send back to print or to
 * remove from the queue. The constructor fills the filter combos, builds the grid columns and
 * loads the grid once, before the form's Load event runs. CarregaGrid calls
 * RecuperaListaImpressoes, which turns the combo values into a SQL statement and stores the result
 * in _listaImpressoes, then rebuilds every grid row from that list. The reprint and cancel buttons
 * both read the checked row IDs through RecuperaRegistrosSelecionados, run one SQL statement over
 * them and reload the grid.
 */
using PellaRex.Net.Interface;
using PellaRex.Net.Modelos;
using static PellaRex.Net.Modelos.FilaImpressao;
using TaldaRo;
using MySql.Data.MySqlClient;
using System;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace PellaRex.Net.Forms
{
    public partial class frmListarImpressoes : Form
    {
        /// <summary>
        /// Helper wrapped around DBGrid1 that adds the columns, moves between records and keeps the
        /// "Registro: x de y" label up to date.
        /// </summary>
        private readonly LibraryGrid _grid1;
        /// <summary>
        /// Recupero os serviços que vou usar da injeção de dependência
        /// </summary>
        private readonly IFuncoesController _funcoesController;
        private readonly IDalController _dalController;
        private readonly IFiltrosController _filtroController;
        private readonly IHelperController _helperController;
        /// <summary>
        /// False during the constructor's first load and true once Load has run. It decides whether
        /// the user filter comes from the logged user or from cboUsuario, and whether an empty
        /// result shows a message.
        /// </summary>
        private bool _loadForm = false;
        /// <summary>
        /// Result of the last query, overwritten on each CarregaGrid; can be null if the data layer
        /// returns null.
        /// </summary>
        private System.Collections.Generic.List<MImpressaoRelatorio> _listaImpressoes;

        public frmListarImpressoes()
        {
            InitializeComponent();
            //Recuperando os serviços da injeção de dependência
            _funcoesController = Setup.RecuperaServico<IFuncoesController>();
            _dalController = Setup.RecuperaServico<IDalController>();
            _filtroController = Setup.RecuperaServico<IFiltrosController>();
            _helperController = Setup.RecuperaServico<IHelperController>();
            //
            _grid1 = new LibraryGrid(DBGrid1);
            // Each later step needs the designer controls, so InitializeComponent and the service
            // lookups come first.
            _funcoesController.Fontes(this, null);
            //
            CarregaCombos();
            //Filtros List          
            _funcoesController.ComboAutoComplete(cboUsuario);
            _funcoesController.ComboAutoComplete(cboLocal);
            _funcoesController.ComboAutoComplete(cboImpressora);
            //
            CabecalhoGrid();
            // _loadForm is still false here, so this first load filters on
            // Repositorio.CodigoUsuario and stays silent when no rows match.
            CarregaGrid();
        }

        private int RecuperaCodigoUsuario()
        {
            // Index 0 is the blank entry added in CarregaCombos, so it and no selection both give
            // -1, which means no user filter.
            if (cboUsuario.SelectedIndex <= 0) return -1;
            // Any index above 0 holds a ComboboxItem whose Value is the user code, for example
            // 9999 for the support entry.
            string codigoUsuario = (cboUsuario.SelectedItem as ComboboxItem).Value.ToString();
            if (string.IsNullOrEmpty(codigoUsuario)) return -1;
            return Convert.ToInt32(codigoUsuario);
        }

        private void CarregaCombos()
        {
            try
            {
                //Status Impressão
                cboTipo.Items.Clear();
                cboTipo.Items.Add("Não Impresso");
                cboTipo.Items.Add("Impresso");
                cboTipo.Items.Add("Todos");
                cboTipo.SelectedIndex = 0;

                //Usuários
                StringBuilder sqlUsuarios = new StringBuilder("select a.us_cod,a.us_nome from usuario a ");
                // The inner join lists only users who have at least one row in the print queue.
                sqlUsuarios.Append("inner join filarelatorios b on a.us_cod = b.userlog ");
                sqlUsuarios.Append("group by a.us_cod order by us_cod ");
                //
                _filtroController.SelectQuery(sqlUsuarios.ToString());
                //
                var lstUsuario = _dalController.RecuperaListaAsync<mUsuario>(_filtroController).Result;
                // The support user is always appended, even when the query already returned it, so
                // that user can still be picked as a filter.
                mUsuario usuario = new mUsuario() { Us_Cod = 9999, Us_Nome = "SUPORTE TECNICO - 9999" };
                lstUsuario.Add(usuario);
                cboUsuario.Items.Clear();
                // Blank first item so that index 0 means no user filter.
                cboUsuario.Items.Add("");
                foreach (var user in lstUsuario)
                {
                    ComboboxItem item = new ComboboxItem() { Value = user.Us_Cod, Text = user.Us_Nome };
                    cboUsuario.Items.Add(item);
                }

                //Impressoras
                sqlUsuarios = new StringBuilder("select a.hostnamemaquina,a.nomeimpressora from impressora_de_relatorio a ");
                sqlUsuarios.Append("inner join filarelatorios b on a.id = b.id_impressora ");
                sqlUsuarios.Append("group by a.hostnamemaquina,a.nomeimpressora ");
                sqlUsuarios.Append("order by a.hostnamemaquina,a.nomeimpressora");
                //
                _filtroController.SelectQuery(sqlUsuarios.ToString());
                //
                var lstImpressora = _dalController.RecuperaListaAsync<mImpressora>(_filtroController).Result;
                cboLocal.Items.Clear();
                cboImpressora.Items.Clear();
                cboLocal.Items.Add("");
                cboImpressora.Items.Add("");
                foreach (var impressora in lstImpressora)
                {
                    // Host and printer names are added as pairs from the grouped query, so one
                    // host with two printers appears twice in cboLocal.
                    cboLocal.Items.Add(impressora.HostnameMaquina);
                    cboImpressora.Items.Add(impressora.NomeImpressora);
                }
                // With no selection the Text stays empty, so RecuperaListaImpressoes adds no
                // machine or printer filter.
                cboLocal.SelectedIndex = -1;
                cboImpressora.SelectedIndex = -1;
            }
            catch (Exception ex)
            {
                // Errors are shown through TrataErro and not rethrown, so the constructor goes on
                // with whatever combos were filled.
                _funcoesController.TrataErro(ex, MethodBase.GetCurrentMethod());
            }
        }

        private void RecuperaListaImpressoes()
        {
            try
            {
                int userLog = Repositorio.CodigoUsuario;
                // After Load the user filter comes from cboUsuario, where -1 means all users.
                if (_loadForm) userLog = RecuperaCodigoUsuario();
                StringBuilder sql = new StringBuilder("select a.id,a.nomemaquina,a.impressora,a.userlog,a.datahoralog,a.statusimpressao,a.fonteimpressao,b.us_nome from filarelatorios a ");
                sql.Append("left join usuario b on a.userlog = b.us_cod ");
                // "1 = 1" lets every optional filter below begin with "and" whatever filters come
                // before it. Example: "Impresso" plus user 9999 gives "where 1 = 1 and
                // statusimpressao = 1 and userlog = 9999".
                sql.Append("where 1 = 1 ");
                if (cboTipo.SelectedIndex != 2)
                    sql.Append($"and statusimpressao = {cboTipo.SelectedIndex} ");
                if (userLog != -1)
                    sql.Append($"and userlog = {userLog} ");
                // Text values pass through MySqlHelper.EscapeString before they are placed between
                // quotes.
                if (!string.IsNullOrEmpty(cboLocal.Text))
                    sql.Append($"and nomemaquina = '{MySqlHelper.EscapeString(cboLocal.Text)}' ");
                if (!string.IsNullOrEmpty(cboImpressora.Text))
                    sql.Append($"and impressora = '{MySqlHelper.EscapeString(cboImpressora.Text)}' ");
                //
                _filtroController.SelectQuery(sql.ToString());
                // The full statement goes to both SelectQuery and Where before the list is
                // fetched.
                _filtroController.Where(sql.ToString());
                //
                _listaImpressoes = _dalController.RecuperaListaAsync<MImpressaoRelatorio>(_filtroController).Result;
                // A null result always shows the message; an empty list shows it only after Load,
                // so an empty queue opens the form without a popup.
                if (_listaImpressoes == null || (_listaImpressoes.Count == 0 && !_loadForm))
                    _funcoesController.MsgBox($"Não existe(m) registro(s) com o(s) filtro(s) selecionado(s)", Enums.TipoMensagem.Exclamacao);
            }
            catch
            {
                throw;
            }
        }

        private void frmListarImpressoes_Load(object sender, EventArgs e)
        {
            _loadForm = true;
        }

        private void CabecalhoGrid()
        {
            DBGrid1.Columns.Clear();
            // The order of these calls must match the Col enum, because CarregaGrid and the
            // selection code read cells by those indexes.
            _grid1.AddHeader(Enums.TipoInfo.Marcacao, "Sel", 50, Enums.Alinhamento.Center, false);
            _grid1.AddHeader(Enums.TipoInfo.Texto, "Data/Hora", 90, Enums.Alinhamento.Center, true);
            _grid1.AddHeader(Enums.TipoInfo.Texto, "Usuário", 150, Enums.Alinhamento.Left, true);
            _grid1.AddHeader(Enums.TipoInfo.Texto, "Local", 150, Enums.Alinhamento.Left, true);
            _grid1.AddHeader(Enums.TipoInfo.Texto, "Impressora", 150, Enums.Alinhamento.Left, true);
            _grid1.AddHeader(Enums.TipoInfo.Marcacao, "Imp.", 60, Enums.Alinhamento.Center, true);
            // The hidden-width ID column carries the filarelatorios id that the reprint and cancel
            // statements use.
            _grid1.AddHeader(Enums.TipoInfo.Texto, "ID", 0, Enums.Alinhamento.Left, true);
        }

        private void CarregaGrid()
        {
            try
            {
                RecuperaListaImpressoes();
                DBGrid1.Rows.Clear();
                // A null list is treated as empty, which leaves the grid cleared.
                foreach (var impressao in _listaImpressoes ?? new System.Collections.Generic.List<MImpressaoRelatorio>())
                {
                    // Rows logged by user 9999 always show this fixed name in place of Us_Nome.
                    string nomeUsuario = "SUPORTE TECNICO - 9999";
                    if (impressao.UserLog != 9999)
                        nomeUsuario = impressao.Us_Nome;
                    //
                    DBGrid1.Rows.Add();
                    var row = DBGrid1.Rows[DBGrid1.Rows.Count - 1];
                    row.Cells[(int)Col.Sel].Value = false;
                    // Example: 5 March 14:07:09 shows as "05/03 14:07:09"; the year is not shown.
                    row.Cells[(int)Col.DataHora].Value = impressao.DataHoraLog.ToString("dd/MM HH:mm:ss");
                    row.Cells[(int)Col.Usuario].Value = nomeUsuario;
                    row.Cells[(int)Col.Local].Value = impressao.NomeMaquina;
                    row.Cells[(int)Col.Impressora].Value = impressao.Impressora;
                    // The "Imp." check is true only for the impresso status.
                    row.Cells[(int)Col.status].Value = impressao.StatusImpressao == Enums.enumStatusImpressaoRelatorio.impresso;
                    row.Cells[(int)Col.ID].Value = impressao.Id;
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // Runs even when the load fails, so the record counter always matches the rows now
                // in the grid.
                _grid1.ContarRegistroGrid(tbsRegistros);
            }
        }

        private void cmdConfirmar_Click(object sender, EventArgs e)
        {
            CarregaGrid();
        }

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

        private void DBGrid1_SelectionChanged(object sender, EventArgs e)
        {
            // Keeps the "Registro: x de y" label in step with the current row.
            _grid1.ContarRegistroGrid(tbsRegistros);
        }

        private void chMarcacao_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Marks or clears the Sel cell of every row at once, including rows the user
                // checked one by one.
                foreach (DataGridViewRow row in DBGrid1.Rows)
                    row.Cells[(int)Col.Sel].Value = chMarcacao.Checked;
            }
            catch (Exception ex)
            {
                _funcoesController.TrataErro(ex, MethodBase.GetCurrentMethod());
            }
        }

        private void BtnFiltrar_Click(object sender, EventArgs e)
        {
            try
            {
                // The wait indicator is closed in finally even if CarregaGrid throws; the
                // exception itself still reaches the caller.
                _funcoesController.AguardeIniciar(this, Enums.TipoMensagemAguarde.preparandoExecutando);
                CarregaGrid();
            }
            finally
            {
                _funcoesController.AguardeFinalizar();
            }
        }

        private string RecuperaRegistrosSelecionados()
        {
            // Builds a comma list of the IDs of the checked rows. Example: rows with IDs 12 and 15
            // checked give "12,15," and the last comma is cut off to return "12,15".
            StringBuilder registros = new StringBuilder();
            foreach (var row in DBGrid1.Rows)
            {
                DataGridViewRow dr = row as DataGridViewRow;
                // A null Sel value converts to false, so such a row counts as unmarked.
                if (Convert.ToBoolean(dr.Cells[(int)Col.Sel].Value))
                    registros.Append(dr.Cells[(int)Col.ID].Value?.ToString() + ",");
            }
            //
            if (string.IsNullOrWhiteSpace(registros.ToString())) return string.Empty;
            return registros.ToString().Substring(0, registros.Length - 1);
        }

        private void ToolConfirmar_Click(object sender, EventArgs e)
        {
            try
            {
                string registros = RecuperaRegistrosSelecionados();
                if (string.IsNullOrEmpty(registros))
                {
                    _funcoesController.MsgBox("Nenhum registro marcado para impressão/re-impressão.", Enums.TipoMensagem.Exclamacao);
                    return;
                }
                if (!_funcoesController.MsgBox("Deseja imprimir/re-imprimir o(s) registro(s) selecionado(s)?", Enums.TipoMensagem.SimNao)) return;
                _funcoesController.AguardeIniciar(this, Enums.TipoMensagemAguarde.preparandoExecutando);
                // Setting the rows back to pendente queues them again, whatever their current
                // status; the grid is then reloaded with the current filters.
                _helperController.ExecutaInstrucaoSQL($"update filarelatorios set statusimpressao = {(int)Enums.enumStatusImpressaoRelatorio.pendente} where id in({registros})");
                CarregaGrid();
            }
            catch (Exception ex)
            {
                // The wait indicator is closed before TrataErro shows the error, and finally
                // closes it again.
                _funcoesController.AguardeFinalizar();
                _funcoesController.TrataErro(ex, MethodBase.GetCurrentMethod());
            }
            finally
            {
                _funcoesController.AguardeFinalizar();
            }
        }

        private void TbsCancelar_Click(object sender, EventArgs e)
        {
            try
            {
                string registros = RecuperaRegistrosSelecionados();
                if (string.IsNullOrEmpty(registros))
                {
                    _funcoesController.MsgBox("Nenhum registro marcado para cancelar a impressão.", Enums.TipoMensagem.Exclamacao);
                    return;
                }
                if (!_funcoesController.MsgBox("Deseja cancelar a impressão do(s) registro(s) selecionado(s)?", Enums.TipoMensagem.SimNao)) return;
                _funcoesController.AguardeIniciar(this, Enums.TipoMensagemAguarde.preparandoExecutando);
                // Cancel deletes the selected rows from filarelatorios; they are removed from the
                // queue, not given a status.
                _helperController.ExecutaInstrucaoSQL($"delete from filarelatorios where id in(" + registros + ")");
                CarregaGrid();
            }
            catch (Exception ex)
            {
                _funcoesController.AguardeFinalizar();
                _funcoesController.TrataErro(ex, MethodBase.GetCurrentMethod());
            }
            finally
            {
                _funcoesController.AguardeFinalizar();
            }
        }

        private void TbsSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmListarImpressoes_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // KeyPreview is on, so these keys reach the form before the focused control;
                // Return starts the reprint flow, which still asks for confirmation.
                case Keys.Return:
                    ToolConfirmar_Click(sender, e);
                    break;
                case Keys.Escape:
                    TbsSair_Click(sender, e);
                    break;
                case Keys.F5:
                    BtnFiltrar_Click(sender, e);
                    break;
            }
        }

        private void DBGrid1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (DBGrid1.Rows.Count == 0) return;
            // Only clicks on the Sel checkbox column are passed on to the grid helper.
            if (e.ColumnIndex != (int)Col.Sel) return;
            //
            _grid1.ChecarColunaGrid((int)Col.Sel);
        }
    }
}
