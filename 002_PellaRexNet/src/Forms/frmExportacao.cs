using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PellaRex.Net.ClassesInternas;
using PellaRex.Net.Controller;
using PellaRex.Net.Interface;
using PellaRex.Net.Modelos;
using static PellaRex.Net.Controller.CrystalReportController;

namespace PellaRex.Net.Forms
{
    /// <summary>
    /// Export dialog of CrystalReportController.ExportarcomStatus. The user picks the format and
    /// the file; both are set on the model (TipoExportacao and LocalExportacaoArquivo) and the
    /// report is then exported here, with the progress shown on the form, because the caller
    /// only shows this dialog and reads nothing back. The caller has already set
    /// TipoOperacaoCrystal to exportacaoArquivo. After a successful export
    /// LocalExportacaoArquivo holds the final file name.
    /// </summary>
    public class frmExportacao : Form
    {
        private readonly IFuncoesController _funcoesController;
        private readonly mCrystalObject _modelo;

        /// <summary>
        /// The formats CriaArquivoExportacao can write, with their extension. enuEMAIL is left
        /// out because it writes the same HTML file as enuHTML.
        /// </summary>
        private static readonly (EnuTipoExportacao Tipo, string Descricao, string Extensao)[] Formatos =
        {
            (EnuTipoExportacao.enuPDF, "PDF (*.pdf)", ".pdf"),
            (EnuTipoExportacao.enuXLS, "Excel (*.xls)", ".xls"),
            (EnuTipoExportacao.enuDOC, "Word (*.doc)", ".doc"),
            (EnuTipoExportacao.enuRTF, "RTF (*.rtf)", ".rtf"),
            (EnuTipoExportacao.enuCSV, "CSV (*.csv)", ".csv"),
            (EnuTipoExportacao.enuTXT, "Texto (*.txt)", ".txt"),
            (EnuTipoExportacao.enuHTML, "HTML (*.html)", ".html"),
            (EnuTipoExportacao.enuXML, "XML (*.xml)", ".xml"),
        };

        private readonly ComboBox cboFormato = new ComboBox();
        private readonly TextBox txtArquivo = new TextBox();
        private readonly Button cmdArquivo = new Button();
        private readonly Label lblStatus = new Label();
        private readonly Button cmdExportar = new Button();
        private readonly Button cmdCancelar = new Button();
        /// <summary>File whose overwrite was already confirmed in the save dialog.</summary>
        private string _arquivoConfirmado;

        public frmExportacao(ref mCrystalObject modelo)
        {
            _modelo = modelo ?? throw new ArgumentNullException(nameof(modelo));
            _funcoesController = PellaRexNet.Me.Library;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            InternalLayout.Dialogo(this, "Exportar relatório", 520, 160);

            InternalLayout.Campo(this, "Formato:", 80, cboFormato, 15, 200);
            cboFormato.DropDownStyle = ComboBoxStyle.DropDownList;
            cboFormato.Items.AddRange(Formatos.Select(f => (object)f.Descricao).ToArray());
            cboFormato.SelectedIndexChanged += (s, e) => AjustaExtensao();

            InternalLayout.Campo(this, "Arquivo:", 80, txtArquivo, 47, 373);
            cmdArquivo.Text = "...";
            cmdArquivo.SetBounds(474, 46, 34, 24);
            cmdArquivo.Click += cmdArquivo_Click;
            Controls.Add(cmdArquivo);

            lblStatus.SetBounds(12, 82, 496, 22);
            lblStatus.TextAlign = ContentAlignment.MiddleLeft;
            Controls.Add(lblStatus);

            InternalLayout.Confirmacao(this, cmdExportar, "&Exportar", cmdExportar_Click, cmdCancelar, 332, 120);
            Load += frmExportacao_Load;
            ResumeLayout(false);
        }

        private void frmExportacao_Load(object sender, EventArgs e)
        {
            try
            {
                // Starts from what the model already holds: its format (PDF by default) and its
                // file, or the report name in the user's documents folder.
                string arquivo = _modelo.LocalExportacaoArquivo;
                if (string.IsNullOrWhiteSpace(arquivo) || arquivo.EndsWith("\\") || arquivo.EndsWith("/"))
                {
                    string pasta = string.IsNullOrWhiteSpace(arquivo) ? Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) : arquivo;
                    string nome = Path.GetFileNameWithoutExtension(_modelo.NomeRelatorio ?? string.Empty);
                    arquivo = Path.Combine(pasta, string.IsNullOrWhiteSpace(nome) ? "Relatorio" : nome);
                }
                txtArquivo.Text = arquivo;

                int index = Array.FindIndex(Formatos, f => f.Tipo == _modelo.TipoExportacao);
                cboFormato.SelectedIndex = index < 0 ? 0 : index;
            }
            catch (Exception ex)
            {
                _funcoesController.TrataErro(ex, MethodBase.GetCurrentMethod());
            }
        }

        private (EnuTipoExportacao Tipo, string Descricao, string Extensao) FormatoSelecionado => Formatos[Math.Max(0, cboFormato.SelectedIndex)];

        /// <summary>
        /// Gives the file the extension of the chosen format. Example: "C:\rel\vendas.pdf" with
        /// Excel becomes "C:\rel\vendas.xls"; a name without an extension gets one.
        /// </summary>
        private void AjustaExtensao()
        {
            string arquivo = txtArquivo.Text.Trim();
            if (arquivo.Length == 0) return;
            string extensaoAtual = Path.GetExtension(arquivo);
            if (Formatos.Any(f => string.Equals(f.Extensao, extensaoAtual, StringComparison.OrdinalIgnoreCase)))
                arquivo = arquivo.Substring(0, arquivo.Length - extensaoAtual.Length);
            txtArquivo.Text = arquivo + FormatoSelecionado.Extensao;
        }

        private void cmdArquivo_Click(object sender, EventArgs e)
        {
            var formato = FormatoSelecionado;
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = "Arquivos " + formato.Descricao + "|*" + formato.Extensao;
                dialog.DefaultExt = formato.Extensao.TrimStart('.');
                dialog.AddExtension = true;
                dialog.OverwritePrompt = true;
                string atual = txtArquivo.Text.Trim();
                if (atual.Length > 0)
                {
                    string pasta = Path.GetDirectoryName(atual);
                    if (!string.IsNullOrEmpty(pasta) && Directory.Exists(pasta)) dialog.InitialDirectory = pasta;
                    dialog.FileName = Path.GetFileName(atual);
                }
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                txtArquivo.Text = dialog.FileName;
                _arquivoConfirmado = dialog.FileName;
            }
        }

        private async void cmdExportar_Click(object sender, EventArgs e)
        {
            AjustaExtensao();
            string arquivo = txtArquivo.Text.Trim();
            if (arquivo.Length == 0 || string.IsNullOrEmpty(Path.GetFileNameWithoutExtension(arquivo)))
            {
                _funcoesController.MsgBox("Informe o arquivo de destino da exportação.", Enums.TipoMensagem.Exclamacao);
                txtArquivo.Select();
                return;
            }
            if (File.Exists(arquivo) && !string.Equals(arquivo, _arquivoConfirmado, StringComparison.OrdinalIgnoreCase) && !_funcoesController.MsgBox("O arquivo " + arquivo + " já existe.\nDeseja substituí-lo?", Enums.TipoMensagem.SimNao))
                return;

            _modelo.TipoExportacao = FormatoSelecionado.Tipo;
            _modelo.LocalExportacaoArquivo = arquivo;
            _modelo.TipoOperacaoCrystal = Enums.TipoOperacaoCrystalReport.exportacaoArquivo;

            bool exportado = false;
            DateTime inicio = DateTime.Now.AddSeconds(-2);
            try
            {
                cmdExportar.Enabled = false;
                cmdCancelar.Enabled = false;
                lblStatus.Text = "Gerando o relatório e exportando o arquivo ...";
                lblStatus.Refresh();

                // ExportarRelatorioAsync makes the model the shared one, runs the report and writes
                // the file, setting LocalExportacaoArquivo to the final name. It reports its own
                // errors, so success is judged by the file having been written now. A controller of
                // its own keeps the report of an open preview from being reloaded.
                ICrystalReportController crystal = new CrystalReportController();
                await crystal.ExportarRelatorioAsync(_modelo);
                string gerado = _modelo.LocalExportacaoArquivo;
                exportado = !string.IsNullOrEmpty(gerado) && File.Exists(gerado) && File.GetLastWriteTime(gerado) >= inicio;
            }
            catch (Exception ex)
            {
                _funcoesController.TrataErro(ex, MethodBase.GetCurrentMethod(), "Relatório: " + _modelo.NomeRelatorio + "\nArquivo: " + arquivo);
            }
            finally
            {
                if (!IsDisposed)
                {
                    cmdExportar.Enabled = true;
                    cmdCancelar.Enabled = true;
                    lblStatus.Text = string.Empty;
                }
            }

            if (!exportado)
            {
                lblStatus.Text = "O relatório não foi exportado.";
                return;
            }
            _funcoesController.MsgBox("Relatório exportado com sucesso para:\n" + _modelo.LocalExportacaoArquivo + ".", Enums.TipoMensagem.Informacao, null, 5);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
