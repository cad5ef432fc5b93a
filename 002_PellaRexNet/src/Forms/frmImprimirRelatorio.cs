using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PellaRex.Net.ClassesInternas;
using PellaRex.Net.Controller;
using PellaRex.Net.Interface;
using PellaRex.Net.Modelos;
using static PellaRex.Net.Modelos.FilaImpressao;

namespace PellaRex.Net.Forms
{
    /// <summary>
    /// Confirms a LinearPrint job built by InternalUtil.EnviarImpressaoLinearPrint and puts the
    /// report into the print queue (filarelatorios). The caller has already checked the printer
    /// (active row of impressora_de_relatorio for the host and name) and the queue size; this form
    /// shows that printer preselected, lets the user switch to another active printer the user may
    /// use and change the number of copies, then queues one row per copy.
    /// </summary>
    public class frmImprimirRelatorio : Form
    {
        private readonly IFuncoesController _funcoesController;
        private readonly MImpressaoRelatorio _modelo;
        private List<mImpressora> _listaImpressoras = new List<mImpressora>();

        private readonly Label lblRelatorio = new Label();
        private readonly ComboBox cboImpressora = new ComboBox();
        private readonly NumericUpDown numCopias = new NumericUpDown();
        private readonly Label lblStatus = new Label();
        private readonly Button cmdImprimir = new Button();
        private readonly Button cmdCancelar = new Button();

        public frmImprimirRelatorio(MImpressaoRelatorio objImpressao)
        {
            _modelo = objImpressao ?? throw new ArgumentNullException(nameof(objImpressao));
            _funcoesController = PellaRexNet.Me.Library;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            InternalLayout.Dialogo(this, "Imprimir relatório - LinearPrint", 520, 190);

            InternalLayout.Campo(this, "Relatório:", 90, lblRelatorio, 15, 403);
            lblRelatorio.TextAlign = ContentAlignment.MiddleLeft;
            lblRelatorio.AutoEllipsis = true;

            InternalLayout.Campo(this, "Impressora:", 90, cboImpressora, 47, 403);
            cboImpressora.DropDownStyle = ComboBoxStyle.DropDownList;

            InternalLayout.Campo(this, "Cópias:", 90, numCopias, 79, 70);
            numCopias.Minimum = 1;
            numCopias.Maximum = 99;

            lblStatus.SetBounds(12, 115, 496, 22);
            lblStatus.TextAlign = ContentAlignment.MiddleLeft;
            Controls.Add(lblStatus);

            InternalLayout.Confirmacao(this, cmdImprimir, "&Imprimir", cmdImprimir_Click, cmdCancelar, 332, 150);
            Load += frmImprimirRelatorio_Load;
            ResumeLayout(false);
        }

        private void frmImprimirRelatorio_Load(object sender, EventArgs e)
        {
            try
            {
                lblRelatorio.Text = string.IsNullOrEmpty(_modelo.Rpt) ? string.Empty : Path.GetFileName(_modelo.Rpt);
                numCopias.Value = Math.Max(numCopias.Minimum, Math.Min(numCopias.Maximum, _modelo.QuantidadeImpressao));
                CarregaImpressoras();
            }
            catch (Exception ex)
            {
                _funcoesController.TrataErro(ex, MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// Lists the active printers with the same user rule as FrmListaImpressorasRelatorio: if
        /// the user is named in any printer's Usuarios, only those printers are offered. The
        /// printer chosen by the caller is always kept and selected.
        /// </summary>
        private void CarregaImpressoras()
        {
            var filtro = new FiltrosController();
            filtro.SelectCampos("id,hostnamemaquina,nomeimpressora,descricao,usuarios");
            filtro.Where("ativo = 1 order by hostnamemaquina,nomeimpressora");
            var lista = PellaRexNet.Me.Dal.RecuperaListaAsync<mImpressora>(filtro).Result ?? new List<mImpressora>();

            bool custom = lista.Any(p => UsuarioListado(p.Usuarios));
            _listaImpressoras = lista.Where(p => p.Id == _modelo.Id_Impressora || !custom || UsuarioListado(p.Usuarios)).ToList();

            // The caller found the printer id with ativo = 1; should the row be gone meanwhile, it
            // is still offered with what the caller passed.
            if (!_listaImpressoras.Any(p => p.Id == _modelo.Id_Impressora))
                _listaImpressoras.Insert(0, new mImpressora { Id = _modelo.Id_Impressora, HostnameMaquina = _modelo.NomeMaquina, NomeImpressora = _modelo.Impressora });

            cboImpressora.Items.Clear();
            foreach (var imp in _listaImpressoras)
                cboImpressora.Items.Add(imp.HostnameMaquina + " - " + imp.NomeImpressora);
            cboImpressora.SelectedIndex = _listaImpressoras.FindIndex(p => p.Id == _modelo.Id_Impressora);
        }

        /// <summary>
        /// True when the comma separated user codes include the current user. Entries that are not
        /// numbers are ignored.
        /// </summary>
        private static bool UsuarioListado(string usuarios)
        {
            if (string.IsNullOrWhiteSpace(usuarios)) return false;
            return usuarios.Split(',').Any(u => int.TryParse(u.Trim(), out int codigo) && codigo == Repositorio.CodigoUsuario);
        }

        private void cmdImprimir_Click(object sender, EventArgs e)
        {
            if (cboImpressora.SelectedIndex < 0)
            {
                _funcoesController.MsgBox("Selecione a impressora.", Enums.TipoMensagem.Exclamacao);
                cboImpressora.Select();
                return;
            }
            if (string.IsNullOrWhiteSpace(_modelo.Rpt) || !File.Exists(_modelo.Rpt))
            {
                _funcoesController.MsgBox("Arquivo do relatório não encontrado: " + _modelo.Rpt + ".", Enums.TipoMensagem.Exclamacao);
                return;
            }

            var impressora = _listaImpressoras[cboImpressora.SelectedIndex];
            int copias = (int)numCopias.Value;
            _modelo.Id = 0;
            _modelo.Id_Impressora = (int)impressora.Id;
            _modelo.NomeMaquina = impressora.HostnameMaquina;
            _modelo.Impressora = impressora.NomeImpressora;
            _modelo.QuantidadeImpressao = copias;
            _modelo.StatusImpressao = Enums.enumStatusImpressaoRelatorio.pendente;

            bool enviado = false;
            try
            {
                cmdImprimir.Enabled = false;
                cmdCancelar.Enabled = false;
                lblStatus.Text = "Gerando o relatório e enviando para a fila de impressão ...";
                lblStatus.Refresh();
                _funcoesController.AguardeIniciar(this, Enums.TipoMensagemAguarde.preparandoExecutando);

                // A controller of its own, so loading the report here does not replace the report
                // of a preview that may still be open. AddArquivoFilaImpressao exports the report to
                // PDF, zips it, keeps the name and bytes on the model and saves the first row.
                var crystal = new CrystalReportController();
                if (!crystal.AddArquivoFilaImpressao(_modelo))
                    throw new PellaRexNetExeption("Não foi possível gerar o arquivo do relatório para impressão.");

                // The queue has no copies column, so each further copy is another row with the
                // same file.
                var mapImpressao = new ImpressaoRelatorioMap();
                for (int i = 2; i <= copias; i++)
                {
                    _modelo.Id = 0;
                    mapImpressao.Salvar(_modelo);
                }
                enviado = true;
            }
            catch (Exception ex)
            {
                _funcoesController.AguardeFinalizar();
                _funcoesController.TrataErro(ex, MethodBase.GetCurrentMethod(), "Relatório: " + _modelo.Rpt + "\nImpressora: " + _modelo.Impressora);
            }
            finally
            {
                _funcoesController.AguardeFinalizar();
                cmdImprimir.Enabled = true;
                cmdCancelar.Enabled = true;
                lblStatus.Text = string.Empty;
            }

            if (!enviado) return;
            _funcoesController.MsgBox($"Relatório enviado para a fila de impressão.\nImpressora: {_modelo.Impressora}\nLocal: {_modelo.NomeMaquina}", Enums.TipoMensagem.Informacao, null, 5);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
