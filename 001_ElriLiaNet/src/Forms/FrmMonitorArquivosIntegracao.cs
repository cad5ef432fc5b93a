/*
 * Shows logged integration file entries in a grid, filtered by date range, direction, error state
 * and integration, with toolbar navigation over the rows. The constructor resolves controllers
 * through Setup, builds the grid headers and fills the integration selector from the cached
 * Repositorio list. The filter button, or F5, runs ConsisteCampos and then CarregaGrid, which
 * calls StartProcess(false) on the integration controller before querying and StartProcess(true)
 * in its finally block. The two dialog buttons clear Repositorio after the dialog closes and then
 * call MonitoraIntegracaoArquivosAutomatica.
 */
#region Outros Imports
using PellaRex.Net.Controller;
using static PellaRex.Net.Enums;
using PellaRex.Net.Interface;
using TaldaRo;
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
#endregion

namespace ElriLia.Net.Forms
{
    public partial class FrmMonitorArquivosIntegracao : Form
    {
        #region Variáveis Globais
        /// <summary>
        /// Shared helper used here to wrap the grid, apply fonts, validate the date range, format
        /// dates for the query and show or hide the wait message.
        /// </summary>
        private readonly IFuncoesController _funcoesController;
        private readonly Interface.IIntegracaoArquivoController _integracaoArquivoController;
        /// <summary>
        /// Wraps DBGrid1 for header creation, row counting and navigation; every call passes
        /// tbsRegistros so the "Registro: x de y" label stays in step.
        /// </summary>
        private readonly IGridController _grid1;
        #endregion

        #region Enumeradores
        /// <summary>
        /// Each value is a cell index, so the order must match the AddHeader calls in
        /// CabecalhoGrid: ID is cell 0 and Erro is cell 7.
        /// </summary>
        private enum Col
        {
            ID,
            CodigoIntegracao,
            NomeIntegracao,
            NomeArquivo,
            TipoDiretorio,
            DataHoraLog,
            Status,
            Erro
        }
        #endregion

        #region Start Process
        /// <summary>
        /// InitializeComponent has to run first because DBGrid1 must exist before it is wrapped,
        /// and the headers must exist before any row is created.
        /// </summary>
        public FrmMonitorArquivosIntegracao()
        {
            InitializeComponent();
            _funcoesController = Setup.RecuperaServico<IFuncoesController>();
            _integracaoArquivoController = Setup.RecuperaServico<Interface.IIntegracaoArquivoController>();
            _grid1 = _funcoesController.Grid(DBGrid1);
            _funcoesController.Fontes(this, Util.RecuperaVersaoSistema());
            CabecalhoGrid();
            AtualizaIntegracao();
        }
        #endregion

        #region Métodos
        /// <summary>
        /// The list is cleared before refilling, so a later call after the directories dialog does
        /// not duplicate entries; inactive integrations are left out.
        /// </summary>
        private void AtualizaIntegracao()
        {
            txtIntegracao.ClearList();
            foreach (Models.MIntegracaoArquivo _item in Repositorio.ListaIntegracaoArquivos.Where(p => p.Ativo))
                txtIntegracao.Add(_item.Id, _item.Descricao);
        }
        #endregion

        #region Events Forms
        /// <summary>
        /// Combo order matters: in cboExibicao, index 0 or 1 is written straight into the query as
        /// tipodiretorio and index 2 adds no clause; cboExibir uses 0 for errors, 1 for no errors
        /// and 2 for both. The default range covers today from 00:00:00 to 23:59:59.
        /// </summary>
        private void FrmMonitorArquivosIntegracao_Load(object sender, EventArgs e)
        {
            cboExibicao.Items.Clear();
            cboExibicao.Items.Add("Recepção");
            cboExibicao.Items.Add("Transmissão");
            cboExibicao.Items.Add("Ambos");
            cboExibicao.SelectedIndex = 1;
            cboExibir.Items.Clear();
            cboExibir.Items.Add("Com erros");
            cboExibir.Items.Add("Sem erros");
            cboExibir.Items.Add("Ambos");
            cboExibir.SelectedIndex = 1;
            DateTime _data = DateTime.Now;
            txtInicio.Value = new DateTime(_data.Year, _data.Month, _data.Day, 00, 00, 00);
            txtFim.Value = new DateTime(_data.Year, _data.Month, _data.Day, 23, 59, 59);
            AtualizaDataHora();
        }
        /// <summary>
        /// When the configured monitoring interval is 0, the label is left unchanged.
        /// </summary>
        private void AtualizaDataHora()
        {
            if (Util.Me.RecuperaConfiguracoes().TempoMonitoramentoArquivosSegundos != 0)
            {
                toolDataHoraAtualizacao.Text = $"|Data/Hora últ. atualização: {Repositorio.DataHoraUltimaVerificacaoArquivosIntegracao:dd/MM/yy HH:mm:ss}";
            }
        }
        #endregion

        #region Métodos
        private void CabecalhoGrid()
        {
            DBGrid1.Columns.Clear();
            // The ID header gets width 0 and the other seven get explicit widths.
            _grid1.AddHeader(default(TipoInfo), "ID", 0);
            _grid1.AddHeader(default(TipoInfo), "Código", 150f, Alinhamento.Centro);
            _grid1.AddHeader(default(TipoInfo), "Integração", 500f);
            _grid1.AddHeader(default(TipoInfo), "Arquivo", 600f);
            _grid1.AddHeader(default(TipoInfo), "Tipo Envio", 200f, Alinhamento.Centro);
            _grid1.AddHeader(default(TipoInfo), "Data/Hora", 220f, Alinhamento.Centro);
            _grid1.AddHeader(default(TipoInfo), "Status", 250f, Alinhamento.Centro);
            _grid1.AddHeader(default(TipoInfo), "Erro", 480f);
        }
        #endregion

        #region Eventos
        /// <summary>
        /// Any exception from validation or loading is shown to the user, and the timestamp label
        /// is refreshed only when both steps succeed.
        /// </summary>
        private void btnFiltrar_Click(object sender, EventArgs e)
        {
            try
            {
                ConsisteCampos();
                CarregaGrid();
                AtualizaDataHora();
            }
            catch (Exception ex)
            {
                PellaRexNetExeption.ShowException(ex, MethodBase.GetCurrentMethod());
            }
        }
        #endregion

        #region Métodos
        /// <summary>
        /// Throws when the API status check fails or when _funcoesController.ValidaDatas rejects
        /// the range; the catch only rethrows.
        /// </summary>
        private void ConsisteCampos()
        {            
            try
            {
                if (!Util.Me.RecuperaStatusApi(true))
                    throw new PellaRexNetExeption(Repositorio.SemComunicacaoAPI);
                if (!_funcoesController.ValidaDatas(txtInicio.Value, txtFim.Value))
                    throw new PellaRexNetExeption("Data/hora inicial maior que data/hora final, verifique.");
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Example filter for company 1, Transmissão, Sem erros and integration 5: "filial = 1 and
        /// datahoralog between &lt;start&gt; and &lt;end&gt; and tipodiretorio = 1 and erro = 'ok'
        /// and id_integracao_arquivos = 5 ".
        /// </summary>
        private void CarregaGrid()
        {
            try
            {
                //Para monitoramento automático e do processamento auatomático de arquivos de integração
                _integracaoArquivoController.StartProcess(false);
                _funcoesController.AguardeIniciar(this, TipoMensagemAguarde.Consulta);
                DBGrid1.Rows.Clear();
                StringBuilder _filtro = new StringBuilder($"filial = {Util.Me.RecuperaConfiguracoes().EmpresaSelecionada.Emp_Codigo} ");
                _filtro.Append("and datahoralog between " + _funcoesController.DataMySQL(txtInicio.Value, true) + " and " + _funcoesController.DataMySQL(txtFim.Value, true) + " ");
                // Index 2 ("Ambos") adds no direction clause.
                if (cboExibicao.SelectedIndex != 2)
                    _filtro.Append($"and tipodiretorio = {cboExibicao.SelectedIndex} ");
                switch (cboExibir.SelectedIndex)
                {
                    // "Com erros" excludes rows whose erro is 'ok' and also rows whose erro is
                    // empty.
                    case 0:
                        _filtro.Append($"and erro <> 'ok' and erro <> '' ");
                        break;
                    case 1:
                        _filtro.Append($"and erro = 'ok' ");
                        break;
                }
                // An id of 0 means no integration is selected, so every integration is included.
                if (txtIntegracao.RecuperaCampoId() != 0)
                    _filtro.Append($"and id_integracao_arquivos = {txtIntegracao.RecuperaCampoId()} ");
                var _dados = _integracaoArquivoController.GetListaItensIntegracao(_filtro.ToString());
                DBGrid1.Rows.Clear();
                // A null result leaves the grid empty, and the finally block still updates the
                // count and restarts processing.
                if (_dados == null)
                    return;
                foreach (Models.MIntegracaoArquivoItem item in _dados)
                {
                    string _integracao = String.Empty;
                    // The name comes from the cached list, and an id that is not in that list
                    // gives an empty name.
                    Models.MIntegracaoArquivo _it = Repositorio.ListaIntegracaoArquivos.Where(p => p.Id == item.Id_Integracao_Arquivos).FirstOrDefault();
                    if (_it != null)
                        _integracao = _it.Descricao;
                    string _erro = String.Empty;
                    // "ok" is matched case-insensitively and shown as a blank error; any other
                    // text is shown as it is.
                    if (!String.Equals(item.Erro, "ok", StringComparison.OrdinalIgnoreCase))
                        _erro = item.Erro;
                    DataGridViewRow _linha = new DataGridViewRow();
                    _linha.CreateCells(DBGrid1);

                    _linha.Cells[(int)Col.ID].Value = item.Id;
                    // The code is padded to six digits, so 42 becomes "000042".
                    _linha.Cells[(int)Col.CodigoIntegracao].Value = item.Id_Integracao_Arquivos.ToString("000000");
                    _linha.Cells[(int)Col.NomeIntegracao].Value = _integracao;
                    _linha.Cells[(int)Col.NomeArquivo].Value = item.NomeArquivo;
                    _linha.Cells[(int)Col.TipoDiretorio].Value = (item.TipoDiretorio == Models.EnumTipoDiretorio.Recepcao) ? "Recepção" : "Transmissão";
                    _linha.Cells[(int)Col.DataHoraLog].Value = item.DataHoraLog.ToString("dd/MM/yy HH:mm");
                    // A true Status shows "Finalizado" and false shows "Em Processamento".
                    _linha.Cells[(int)Col.Status].Value = (item.Status) ? "Finalizado" : "Em Processamento";
                    _linha.Cells[(int)Col.Erro].Value = _erro;
                    DBGrid1.Rows.Add(_linha);
                }
            }
            catch (Exception ex)
            {
                // Query errors are written to the log and go on to the caller, which shows them.
                _funcoesController.AguardeFinalizar();
                Util.Me.EscreverLog(MethodBase.GetCurrentMethod().ToString(), ex.Message, TipoLog.Erro);
                throw;
            }
            finally
            {
                // Runs after success, after the null return and after a rethrown error, so
                // processing is re-enabled with StartProcess(true) on every path.
                _funcoesController.AguardeFinalizar();
                _grid1.ContarRegistroGrid(tbsRegistros);
                _integracaoArquivoController.StartProcess(true);
            }
        }
        private void TbsPrimeiro_Registro_Click(object sender, EventArgs e)
        {
            _grid1.NavegarGrid(TipoNavegacao.Primeiro,tbsRegistros);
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
        /// Processing is stopped before the dialog opens. After it closes, the cache is cleared,
        /// the selector is rebuilt from the reloaded list and automatic monitoring is set up again.
        /// </summary>
        private void ToolParametros_Click(object sender, EventArgs e)
        {
            _integracaoArquivoController.StartProcess(false);
            using (FrmDiretoriosIntegracaoArquivos _frmFrmDiretoriosIntegracaoArquivos = new FrmDiretoriosIntegracaoArquivos())
            {
                _frmFrmDiretoriosIntegracaoArquivos.ShowDialog();
                Repositorio.Clear();
                //Carreganto integração
                AtualizaIntegracao();
                //Atualizando novo processamento
                _integracaoArquivoController.MonitoraIntegracaoArquivosAutomatica();
            }
        }
        private void TbsSair_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Enter moves focus as TAB does, F5 runs the same handler as the filter button and Escape
        /// closes the form.
        /// </summary>
        private void FrmMonitorArquivosIntegracao_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    SendKeys.Send("{TAB}");
                    break;
                case Keys.F5:
                    btnFiltrar_Click(sender, e);
                    break;
                case Keys.Escape:
                    TbsSair_Click(sender, e);
                    break;
            }
        }
        /// <summary>
        /// Keeps the position counter in step when the user moves through the rows directly.
        /// </summary>
        private void DBGrid1_SelectionChanged(object sender, EventArgs e)
        {
            _grid1.ContarRegistroGrid(tbsRegistros);
        }
        /// <summary>
        /// After the registration dialog closes, the cache is cleared and automatic monitoring is
        /// called again; the integration selector is not rebuilt here.
        /// </summary>
        private void ToolCadastroIntegracao_Click(object sender, EventArgs e)
        {
            using (FrmCadastroIntegracaoArquivos _frmCadastroIntegracaoArquivos = new FrmCadastroIntegracaoArquivos())
            {
                _frmCadastroIntegracaoArquivos.ShowDialog();
                Repositorio.Clear();
                //Atualizando novo processamento
                _integracaoArquivoController.MonitoraIntegracaoArquivosAutomatica();
            }
        }
        #endregion
    }
}
