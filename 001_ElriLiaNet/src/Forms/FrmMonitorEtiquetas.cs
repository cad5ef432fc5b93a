/*
 * Shows a queue of label print jobs, lets the user tick rows, and prints or deletes the ticked
 * ones. _listaEtiquetas holds the fetched items, and each item's Selecao flag mirrors the grid's
 * Sel column. Printing and deleting read those flags rather than the grid, so every tick handler
 * must update both. CarregaGrid fetches for the chosen date range, company and display option, and
 * puts each item in a row. Around its work it calls _filaEtiquetaController.StartProcess() first
 * and StartProcess(true) last, as printing does. Load prepares headers, filters and status, but
 * rows appear only after Filtrar or F5.
 */
using Linear.Controles.Net.Forms;
using PellaRex.Net;
using static PellaRex.Net.Enums;
using PellaRex.Net.Interface;
using ElriLia.Net.Interface;
using ElriLia.Net.Models;
using TaldaRo;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.Caching;
using System.Windows.Forms;

namespace ElriLia.Net.Forms
{
    public partial class FrmMonitorEtiquetas : Form
    {
        private readonly IFilaEtiquetaController _filaEtiquetaController;
        private readonly IFuncoesController _funcoesController;
        /// <summary>
        /// Wraps DBGrid1 for headers, navigation, the record counter and check-column handling.
        /// </summary>
        private readonly LibraryGrid grid1;

        /// <summary>
        /// Null until a successful fetch, and reset to null when fetching fails; the print, delete
        /// and tick handlers all read it.
        /// </summary>
        List<MFilaEtiqueta> _listaEtiquetas;

        #region "ENUM DATAGRIDVIEW"
        /// <summary>
        /// Cell indices that must match the order of the AddHeader calls in CabecalhoGrid; ID,
        /// TEXTO and PORTAIMPRESSAO are added with width 0.
        /// </summary>
        enum Col
        {
            Sel = 0,
            DataHora = 1,
            Impressora = 2,
            CodigoProduto = 3,
            DescricaoProduto = 4,
            ID = 5,
            TEXTO = 6,
            PORTAIMPRESSAO = 7,
        }
        #endregion

        public FrmMonitorEtiquetas()
        {
            // Must run first, because DBGrid1 is created here and LibraryGrid wraps it on the next
            // lines.
            InitializeComponent();
            _filaEtiquetaController = Setup.RecuperaServico<IFilaEtiquetaController>();
            _funcoesController = Setup.RecuperaServico<IFuncoesController>();
            grid1 = new LibraryGrid(DBGrid1);
            _funcoesController.Fontes(this, Util.RecuperaVersaoSistema());
        }

        /// <summary>
        /// Refreshes the status bar and shows the selected company's description in the information
        /// label.
        /// </summary>
        private void CarregaDadosLoad()
        {
            lblInformacao.Text = string.Empty;
            StatusMonitoramento();
            lblInformacao.Text = Util.Me.RecuperaConfiguracoes().EmpresaSelecionada.DescricaoEmpresa;
        }

        private void FrmMonitorEtiquetas_Load(object sender, EventArgs e)
        {
            CabecalhoGrid();
            cboExibicao.Items.Clear();
            cboExibicao.Items.Add("Não Impressas");
            cboExibicao.Items.Add("Impressas");
            cboExibicao.Items.Add("Todas");
            cboExibicao.SelectedIndex = 0;
            DateTime dataAgora = DateTime.Now;
            // Defaults the range to the whole of today, from 00:00:00 to 23:59:59.
            dtpInicio.Value = new DateTime(dataAgora.Year, dataAgora.Month, dataAgora.Day, 0, 0, 0);
            dtpFim.Value = new DateTime(dataAgora.Year, dataAgora.Month, dataAgora.Day, 23, 59, 59);
            CarregaDadosLoad();
        }

        /// <summary>
        /// A TempoAtualizacaoEtiquetas of 0 shows "Não" in red with the disconnected icon and
        /// clears the update timestamp; any other value, negative included, shows "Sim" in green.
        /// </summary>
        private void StatusMonitoramento()
        {
            int tempoAtualizacao = Util.Me.RecuperaConfiguracoes().TempoAtualizacaoEtiquetas;
            statusMonitoramento.Text = tempoAtualizacao.Equals(0) ? "Não" : "Sim";
            statusMonitoramento.ForeColor = tempoAtualizacao.Equals(0) ? Color.Red : Color.Green;
            statusMonitoramento.Image = (tempoAtualizacao.Equals(0) ?  Properties.Resources.apiDesconectad.ToBitmap() : Properties.Resources.apiConectada.ToBitmap());
            if (tempoAtualizacao.Equals(0))
            {
                toolDataHoraAtualizacao.Text = "";
            }
        }

        private void CabecalhoGrid()
        {
            // Adds the headers only to an empty grid, so a second Load does not duplicate the
            // columns.
            if (!DBGrid1.Columns.Count.Equals(0))
            {
                return;
            }
            grid1.AddHeader(TipoInfo.CheckBox, "Sel", 30, Alinhamento.Centro);
            grid1.AddHeader(TipoInfo.String, "Data/Hora", 90, Alinhamento.Centro);
            grid1.AddHeader(TipoInfo.String, "Impressora", 140, Alinhamento.Esquerda);
            grid1.AddHeader(TipoInfo.String, "Código", 100, Alinhamento.Centro);
            grid1.AddHeader(TipoInfo.String, "Descrição", 500, Alinhamento.Esquerda);
            grid1.AddHeader(TipoInfo.String, "ID", 0, Alinhamento.Esquerda);
            grid1.AddHeader(TipoInfo.String, "TEXTO", 0, Alinhamento.Esquerda);
            grid1.AddHeader(TipoInfo.String, "PORTAIMPRESSAO", 0, Alinhamento.Esquerda);
        }

        /// <summary>
        /// With recarregaListaApi_ false the rows are rebuilt from the list already in memory,
        /// keeping each item's Selecao; the delete handler uses this after pruning the list.
        /// </summary>
        private void CarregaGrid(bool recarregaListaApi_ = true)
        {
            try
            {
                _filaEtiquetaController.StartProcess();
                _funcoesController.AguardeIniciar(this, TipoMensagemAguarde.Filtrando);
                DBGrid1.Rows.Clear();
                if (recarregaListaApi_)
                {
                    // The combo index is passed as it is: 0 for not printed, 1 for printed, 2 for
                    // all, in the order Load adds the items.
                    _listaEtiquetas = _filaEtiquetaController.GetListaEtiquetas(dtpInicio.Value, dtpFim.Value, Convert.ToString(Util.Me.RecuperaConfiguracoes().EmpresaSelecionada.Emp_Codigo), cboExibicao.SelectedIndex);                }
                if (_listaEtiquetas == null)
                {
                    // The finally block still runs after this return, so the wait message closes,
                    // the tick-all box is disabled on the empty grid and the counter reads zero.
                    return;
                }
                foreach (MFilaEtiqueta item in _listaEtiquetas)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    row.CreateCells(DBGrid1);
                    row.Cells[(int)Col.Sel].Value = item.Selecao;
                    row.Cells[(int)Col.DataHora].Value = item.DataHoraLog.ToString("dd/MM/yy HH:mm");
                    // A printer missing from the cached list (registered after it was read) leaves its cells empty.
                    row.Cells[(int)Col.Impressora].Value = item.ObjEtiqueta?.Descricao;
                    // Passes the product code through ZeroEsquerda with length 8 before display.
                    row.Cells[(int)Col.CodigoProduto].Value = _funcoesController.ZeroEsquerda(item.Es1_Cod, 8);
                    row.Cells[(int)Col.DescricaoProduto].Value = item.Es1_Desc;
                    row.Cells[(int)Col.ID].Value = item.Id;
                    row.Cells[(int)Col.TEXTO].Value = item.Texto;
                    row.Cells[(int)Col.PORTAIMPRESSAO].Value = item.ObjEtiqueta?.Porta;
                    DBGrid1.Rows.Add(row);
                }

                return;
            }
            catch (Exception e)
            {
                _funcoesController.AguardeFinalizar();
                Util.Me.EscreverLog(MethodBase.GetCurrentMethod().ToString(), e.Message, TipoLog.Erro);
                // The grid and the list go together, so nothing unseen is printed or deleted later;
                // the user is told.
                DBGrid1.Rows.Clear();
                _listaEtiquetas = null;
                _funcoesController.MsgBox(e.Message, TipoMensagem.Erro);
                return;
            }
            finally
            {
                _funcoesController.AguardeFinalizar();
                // Tick-all is enabled only when at least one row was loaded.
                chMarcacao.Enabled = DBGrid1.Rows.Count > 0;
                grid1.ContarRegistroGrid(tbsRegistros);
                _filaEtiquetaController.StartProcess(true);
            }
        }

        private void btnFiltrar_Click(object sender, EventArgs e)
        {
            CarregaGrid();
        }

        private void btnSair_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void TbsPrimeiro_Registro_Click(object sender, EventArgs e)
        {
            grid1.NavegarGrid(TipoNavegacao.Primeiro, tbsRegistros);
        }

        private void TbsRegistro_Anterior_Click(object sender, EventArgs e)
        {
            grid1.NavegarGrid(TipoNavegacao.Anterior, tbsRegistros);
        }

        private void TbsProximo_Registro_Click(object sender, EventArgs e)
        {
            grid1.NavegarGrid(TipoNavegacao.Proximo, tbsRegistros);
        }

        private void TbsUltimo_Registro_Click(object sender, EventArgs e)
        {
            grid1.NavegarGrid(TipoNavegacao.Ultimo, tbsRegistros);
        }

        private void TbsSair_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void DBGrid1_SelectionChanged(object sender, EventArgs e)
        {
            grid1.ContarRegistroGrid(tbsRegistros);
        }

        /// <summary>
        /// The joined ids are only a check that something is ticked; the loop reads the ticked
        /// items from the list directly.
        /// </summary>
        private void toolImprimir_Click(object sender, EventArgs e)
        {
            string ids = RecuperaProcesso();
            if (string.IsNullOrEmpty(ids))
            {
                return;
            }
            List<long> idsImpressao = new List<long>();
            if (!(_funcoesController.MsgBox("Deseja imprimir a(s) etiqueta(s) selecionada(s)?", TipoMensagem.Pergunta)))
                return;
            try
            {
                _filaEtiquetaController.StartProcess();
                foreach (MFilaEtiqueta item in _listaEtiquetas.Where(p => p.Selecao))
                {
                    // Only items whose print call returns true are collected, so a failed print
                    // stays unmarked in the online queue.
                    if (_filaEtiquetaController.RealizaImpressaoEtiqueta(item.Id, item.Texto, item.ObjEtiqueta.Porta))
                    {
                        idsImpressao.Add(item.Id);
                    }
                }
                // atualiza impressão fila etiqueta online
                _filaEtiquetaController.AtualizaEtiquetas(idsImpressao);
            }
            catch (Exception erro)
            {
                Util.Me.EscreverLog(MethodBase.GetCurrentMethod().ToString(), erro.Message, TipoLog.Erro);
                // The labels printed before the error are marked printed all the same, and the user is told.
                _filaEtiquetaController.AtualizaEtiquetas(idsImpressao);
                _funcoesController.MsgBox(erro.Message, TipoMensagem.Erro);
            }
            finally
            {
                _filaEtiquetaController.StartProcess(true);
            }
        }

        /// <summary>
        /// Returns the Ids of the ticked items joined by commas, for example Ids 12 and 15 give
        /// "12,15". It returns null after showing a message when the list is null, empty or has no
        /// ticked item.
        /// </summary>
        private string RecuperaProcesso()
        {
            string retorno = null;
            try
            {
                if (_listaEtiquetas == null || !_listaEtiquetas.Any())
                {
                    throw new Exception("Não existe(m) registro(s) para a operação. ");
                }
                if (_listaEtiquetas.Where(p => p.Selecao).Count().Equals(0))
                {
                    throw new Exception("Não existe(m) registro(s) selecionado(s) para operação. ");
                }
                retorno = string.Join(",", _listaEtiquetas.Where(p => p.Selecao).Select(s => s.Id));
            }
            catch (Exception e)
            {
                // Both validation messages above end with a space, so they are shown but not
                // logged; any other exception message is written to the log as well.
                if (e.Message.Substring(e.Message.Length - 1, 1) != " ")
                {
                    Util.Me.EscreverLog(MethodBase.GetCurrentMethod().ToString(), e.Message, TipoLog.Erro);
                }
                _funcoesController.MsgBox(e.Message, TipoMensagem.Erro);
            }
            return retorno;
        }

        private void TbsExcluir_Click(object sender, EventArgs e)
        {
            string ids = RecuperaProcesso();
            if (string.IsNullOrEmpty(ids))
            {
                return;
            }
            if (!(_funcoesController.MsgBox("Deseja excluir a(s) etiqueta(s) selecionada(s)?", TipoMensagem.Pergunta)))
                return;
            // When the controller reports failure, the list and grid are left untouched.
            if (!(_filaEtiquetaController.ExcluirEtiquetas(ids)))
                return;
            // remove da coleção os registros selecionados
            _listaEtiquetas.RemoveAll(p => p.Selecao);
            // Redraws from the pruned list without a new fetch.
            CarregaGrid(false);
        }

        private void chMarcacao_CheckedChanged(object sender, EventArgs e)
        {
            // Ticks the grid cells, then sets every item's flag to match, keeping both in step.
            grid1.ChecarTodosRegistrosColuna((int)Col.Sel, chMarcacao.Checked);
            MarcarRegistroColecao(chMarcacao.Checked);
        }

        private void DBGrid1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (DBGrid1.Rows.Count.Equals(0))
            {
                return;
            }
            // Only clicks on the Sel column change the selection.
            if (DBGrid1.Columns[e.ColumnIndex].Index != (int)Col.Sel)
            {
                return;
            }
            // ChecarColunaGrid updates the Sel cell, then the cell's value and the row's ID are
            // read back through grid1 to update the matching item.
            grid1.ChecarColunaGrid((int)Col.Sel);
            bool valorCelula = grid1.RecuperaInformacaoGrid<bool>((int)Col.Sel);
            long id = grid1.RecuperaInformacaoGrid<long>((int)Col.ID);
            MarcarRegistroColecao(valorCelula, id);
        }

        /// <summary>
        /// An id_ of -1 applies the value to every item; any other id_ updates each item with that
        /// Id, so duplicates change together.
        /// </summary>
        private void MarcarRegistroColecao(bool valor_, long id_ = -1)
        {
            if (_listaEtiquetas == null)
            {
                return;
            }
            if (id_ != -1)
            {
                foreach (var item in _listaEtiquetas.Where(p => p.Id.Equals(id_)))
                {
                    item.Selecao = valor_;
                }
            }
            else
            {
                foreach (var item in _listaEtiquetas)
                {
                    item.Selecao = valor_;
                }
            }
        }

        private void FrmMonitorEtiquetas_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    // Enter moves focus to the next control.
                    SendKeys.Send("{TAB}");
                    break;

                case Keys.F5:
                    // F5 runs the same filter as the button, refetching the list.
                    this.btnFiltrar_Click(sender, e);
                    break;

                case Keys.Escape:
                    // Escape closes the form.
                    this.TbsSair_Click(sender, e);
                    break;
            }
        }

        private void toolLocalImpressao_Click(object sender, EventArgs e)
        {
            
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Opens the settings form modally and disposes of it when it closes.
            using (FrmConfiguracoes frmConfiguracoes = new FrmConfiguracoes())
                frmConfiguracoes.ShowDialog();
        }
    }
}
