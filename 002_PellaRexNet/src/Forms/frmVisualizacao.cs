/*
 * Shows a Crystal report, passed in as a model, inside a viewer and decides which print and export
 * controls the current user gets. The constructor resolves the controllers from the service setup,
 * binds the model's report source to the viewer, and then either opens every control for user
 * codes 8888 and 9999 or reads permissions 22 (print) and 23 (export) along with the user's saved
 * zoom and print mode. The toolbar buttons either hand the report's .rpt path to a printer-list
 * dialog, or export the bound report source to a file in the format picked in a save dialog,
 * remembering that pick per user. Closing the form clears the report controller.
 */
using CrystalDecisions.Shared;
using PellaRex.Net.Controller;
using PellaRex.Net.Interface;
using PellaRex.Net.Modelos;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace PellaRex.Net.Forms
{
    public partial class frmVisualizacao : Form
    {
        private readonly IFuncoesController _funcoesController;
        private readonly ICrystalReportController _crystalReportController;
        private readonly IHelperController _helperController;
        private readonly IDalController _dalController;
        /// <summary>
        /// Supplied by the caller: its ReportSource is both displayed and exported, and its
        /// LocalArquivoRelatorio and NomeRelatorio build the report file path.
        /// </summary>
        private mCrystalObject _modeloCrystal;
        /// <summary>
        /// Passed unchanged to the viewer's AllowedExportFormats.
        /// </summary>
        private int _exportFormatFlags = 1735;

        public frmVisualizacao(mCrystalObject modelo)
        {
            InitializeComponent();
            _modeloCrystal = modelo;
            _funcoesController = TaldaRo.Setup.RecuperaServico<IFuncoesController>();
            _crystalReportController = TaldaRo.Setup.RecuperaServico<ICrystalReportController>();
            _dalController = TaldaRo.Setup.RecuperaServico<IDalController>();
            _helperController = TaldaRo.Setup.RecuperaServico<IHelperController>();
            crystalReportViewer1.ReportSource = _modeloCrystal.ReportSource;
            _funcoesController.Fontes(this);
            this.MinimizeBox = true;
            this.MaximizeBox = true;
            crystalReportViewer1.ToolPanelView = CrystalDecisions.Windows.Forms.ToolPanelViewType.None;
            crystalReportViewer1.ShowLogo = false;
            crystalReportViewer1.EnableDrillDown = false;
            crystalReportViewer1.EnableToolTips = false;
            crystalReportViewer1.EnableRefresh = true;
            crystalReportViewer1.EnterpriseLogon = false;
            crystalReportViewer1.ShowGroupTreeButton = _modeloCrystal.ExibeGroupTree;
            crystalReportViewer1.ShowCloseButton = false;
            crystalReportViewer1.AllowedExportFormats = _exportFormatFlags;
            // Every print and export control starts hidden; the branches below only switch on what
            // the user may use.
            crystalReportViewer1.ShowPrintButton = false;
            crystalReportViewer1.ShowExportButton = false;
            this.ToolImprimir.Visible = false;
            this.ToolExportar.Visible = false;
            this.Toolbar.Visible = false;
            // These two user codes get both viewer buttons, both toolbar buttons and a fixed zoom
            // of 125 without any permission lookup.
            if (Repositorio.CodigoUsuario == 8888 || Repositorio.CodigoUsuario == 9999)
            {
                crystalReportViewer1.ShowPrintButton = true;
                crystalReportViewer1.ShowExportButton = true;
                this.Toolbar.Visible = true;
                this.ToolImprimir.Visible = true;
                this.ToolExportar.Visible = true;
                crystalReportViewer1.Zoom(125);
            }
            else
            {
                // Permission 22 governs printing and 23 exporting; the toolbar appears when either
                // is granted, even if no user row is found below.
                var exibeImpressao = this.RecuperaPermissao(22);
                var exibeExportacao = this.RecuperaPermissao(23);
                if (exibeImpressao || exibeExportacao)
                    this.Toolbar.Visible = true;
                var usuario = RecuperaDadosUsuario();
                if (usuario != null)
                {
                    // With UseLinearPrint, the custom Imprimir toolbar button replaces the
                    // viewer's own print button; otherwise the viewer's button is used and
                    // ToolImprimir stays hidden.
                    if (usuario.UseLinearPrint)
                        this.ToolImprimir.Visible = exibeImpressao;
                    else
                        crystalReportViewer1.ShowPrintButton = exibeImpressao;
                    // A stored zoom of 0 is treated as unset and becomes 125; only the fetched
                    // object changes, and nothing here writes it back.
                    if (usuario.ZoomRelatorio == 0)
                        usuario.ZoomRelatorio = 125;
                    crystalReportViewer1.Zoom(usuario.ZoomRelatorio);
                }
                else
                {
                    // With no user row, the viewer's own print button follows the permission and
                    // the zoom defaults to 125.
                    crystalReportViewer1.ShowPrintButton = exibeImpressao;
                    crystalReportViewer1.Zoom(125);
                }                
                this.ToolExportar.Visible = exibeExportacao;
                crystalReportViewer1.ShowExportButton = exibeExportacao;
            }
        }

        private mUsuario RecuperaDadosUsuario()
        {
            // Filtros is state held on the DAL controller: the selected columns and the where
            // clause are set on it and then passed to RecuperaObjeto, so both must be set before
            // that call.
            _dalController.Filtros.SelectCampos("zoomrelatorio,uselinearprint");
            _dalController.Filtros.Where(string.Format("us_cod = {0} ", Repositorio.CodigoUsuario));
            return _dalController.RecuperaObjeto<mUsuario>(_dalController.Filtros);            
        }

        /// <summary>
        /// Counts the usuariomulti rows for the current user with the given access code and
        /// permissao = 1; one or more matching rows grants access, so a single row for access 23
        /// shows export.
        /// </summary>
        private bool RecuperaPermissao(int acesso) => _helperController.RecuperaQuantidadeRegistroTabela("usuariomulti", $"us_cod = {Repositorio.CodigoUsuario} and acesso = {acesso} and permissao = 1") >= 1;

        private void ToolImprimir_Click(object sender, EventArgs e)
        {
            // In development or validation environments the user must confirm first; answering no
            // returns before the dialog opens.
            if (Repositorio.AmbienteDesenvolvimento || Repositorio.AmbienteValidacao)
                if (!PellaRexNet.Me.Library.MsgBox($"Atenção Desenvolvedor!!!" +
                    $"\nFunção exclusiva para exportar o relatório para api Linear.Print.Net, deseja continuar com a exportação?"))
                    return;
            // Folder and name are joined directly, so LocalArquivoRelatorio must end with a
            // separator: "C:\rel\" and "Vendas" give "C:\rel\Vendas.rpt".
            var localArquivo = string.Format("{0}{1}.rpt", _modeloCrystal.LocalArquivoRelatorio, _modeloCrystal.NomeRelatorio);
            using (FrmListaImpressorasRelatorio frm = new FrmListaImpressorasRelatorio(localArquivo))
            {
                frm.ShowDialog();
            }

        }

        private void ToolExportar_Click(object sender, EventArgs e)
        {
            var arquivo = string.Empty;
            // The user's last chosen filter index, with -1 as the default. It sets the dialog's
            // starting filter and later acts as the success flag checked in finally.
            int configuracaoIndex = _funcoesController.RecuperaConfiguracao<int>("USR_CRYSTALEXPORTACAOARQUIVO", -1, true, Repositorio.CodigoUsuario);
            try
            {
                // Seven filters; SaveFileDialog numbers them from 1, so the switch maps 1 to PDF
                // through 7 to XML, and this order must match it.
                var lista = new StringBuilder();
                lista.Append("Arquivos PDF (*.pdf)|*.pdf|");
                lista.Append("Arquivos Texto (*.txt)|*.txt|");
                lista.Append("Arquivos Excel (*.xls)|*.xls|");
                lista.Append("Arquivos RTF (*.rtf)|*.rtf|");
                lista.Append("Arquivos CSV (*.csv)|*.csv|");
                lista.Append("Arquivos Word (*.doc)|*.doc|");
                lista.Append("Arquivos XML (*.xml)|*.xml");
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.Filter = lista.ToString();
                    dialog.FilterIndex = configuracaoIndex;
                    dialog.RestoreDirectory = true;

                    // Cancel sets the flag to -1 and returns; finally still calls AguardeFinalizar
                    // but shows no success message.
                    if (dialog.ShowDialog() != DialogResult.OK)
                    {
                        configuracaoIndex = -1;
                        return;
                    }
                    configuracaoIndex = dialog.FilterIndex;
                    arquivo = dialog.FileName;
                    // The wait message appears only after a file is chosen and is closed in
                    // finally.
                    _funcoesController.AguardeIniciar(this, Enums.TipoMensagemAguarde.gerandoArquivo);
                    switch (dialog.FilterIndex)
                    {
                        case 1:
                            _modeloCrystal.ReportSource.ExportToDisk(ExportFormatType.PortableDocFormat, arquivo);
                            break;
                        case 2:
                            _modeloCrystal.ReportSource.ExportToDisk(ExportFormatType.Text, arquivo);
                            break;
                        case 3:
                            _modeloCrystal.ReportSource.ExportToDisk(ExportFormatType.ExcelWorkbook, arquivo);
                            break;
                        case 4:
                            _modeloCrystal.ReportSource.ExportToDisk(ExportFormatType.EditableRTF, arquivo);
                            break;
                        case 5:
                            _modeloCrystal.ReportSource.ExportToDisk(ExportFormatType.CharacterSeparatedValues, arquivo);
                            break;
                        case 6:
                            _modeloCrystal.ReportSource.ExportToDisk(ExportFormatType.WordForWindows, arquivo);
                            break;
                        case 7:
                            _modeloCrystal.ReportSource.ExportToDisk(ExportFormatType.Xml, arquivo);
                            break;
                    }
                    // The chosen index is saved only after ExportToDisk returns without throwing.
                    _funcoesController.SalvarConfiguracao("USR_CRYSTALEXPORTACAOARQUIVO", configuracaoIndex.ToString(), -1, Repositorio.CodigoUsuario);
                }
            }
            catch (Exception exc)
            {
                // An error clears the flag so no success message appears; the wait message is
                // closed here before the error is reported, and again in finally.
                configuracaoIndex = -1;
                _funcoesController.AguardeFinalizar();
                _funcoesController.TrataErro(exc, System.Reflection.MethodBase.GetCurrentMethod(), "", true, true);
            }
            finally
            {
                _funcoesController.AguardeFinalizar();
                if (configuracaoIndex != -1)
                {
                    // The message names the folder of the exported file, not the file itself.
                    var fileInfo = new FileInfo(arquivo);
                    _funcoesController.MsgBox($"Relatório exportado com sucesso para:\n{fileInfo.Directory}.", Enums.TipoMensagem.Informacao, null, 5);
                }
            }
        }

        private void frmVisualizacao_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Escape closes the form only after confirmation, and other keys are ignored; the
                // designer sets KeyPreview, so the form receives keys before the viewer does.
                case Keys.Escape:
                    if (!_funcoesController.MsgBox("Deseja fechar a visualização do relatório?"))
                        return;
                    Close();
                    break;
            }
        }

        private void ExportacaoDireta()
        {
            // Minimizes the form, exports the report with its parameters as PDF into a fixed
            // folder that is created if missing, then closes the form.
            WindowState = FormWindowState.Minimized;
            string relatorio = System.IO.Path.Combine(_modeloCrystal.LocalArquivoRelatorio, _modeloCrystal.NomeRelatorio);
            if (!Directory.Exists(@"c:\teste\"))
                Directory.CreateDirectory(@"c:\teste\");
            _crystalReportController.ExportParametros(relatorio, CrystalReportController.EnuTipoExportacao.enuPDF, @"c:\teste\arq");
            Close();
        }

        private void frmVisualizacao_Load(object sender, EventArgs e)
        {
        }

        private void ImpresaoDireta()
        {
            // Printer and host names come from per-user configuration; the .rpt path goes to the
            // linear print utility, and the form's DialogResult is then set to Cancel.
            string printName = _funcoesController.RecuperaConfiguracao<string>("PADRAOIMPRESSAO_PRINT", -1, true, Repositorio.CodigoUsuario);
            string hostName = _funcoesController.RecuperaConfiguracao<string>("PADRAOIMPRESSAO_HOST", -1, true, Repositorio.CodigoUsuario);
            string relatorio = System.IO.Path.Combine(_modeloCrystal.LocalArquivoRelatorio, _modeloCrystal.NomeRelatorio);
            PellaRexNet.Me.Util.EnviarImpressaoLinearPrint(hostName, printName, relatorio + ".rpt");
            DialogResult = DialogResult.Cancel;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Wired to button1, which the designer creates hidden.
            ExportacaoDireta();
        }

        private void frmVisualizacao_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Clears the report controller whenever the form closes, whatever the reason for
            // closing.
            _crystalReportController.Clear();
        }
    }
}
