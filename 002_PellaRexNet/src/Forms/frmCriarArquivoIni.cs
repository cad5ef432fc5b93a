using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PellaRex.Net.ClassesInternas;

namespace PellaRex.Net.Forms
{
    /// <summary>
    /// Creates or edits the [Settings] section of the INI (Repositorio.ArquivoIni) that
    /// InternalStartSistema reads. Opened by ValidaVelriVelIni when the file is missing or holds a
    /// bad value; it re-reads the file after the form closes, so the form only has to write it.
    /// When the file exists its values fill the fields; other keys and sections are kept as they
    /// are.
    /// </summary>
    public class frmCriarArquivoIni : Form
    {
        private static Interface.IFuncoesController Library => PellaRexNet.Me.Library;

        // Key names as InternalStartSistema reads them (the INI lookup ignores case).
        private const string Secao = "Settings";
        private const string ChaveProvider = "provider";
        private const string ChaveNomeBanco = "nomebanco";
        private const string ChavePorta = "porta";
        private const string ChaveRepositorioDll = "RepositorioDLL";
        private const string ChaveLinearCloud = "LINEARCLOUD";
        private const string ChaveDsn = "dsn";
        private const string ChaveVersaoDriverOdbc = "VersaoDriverOdbc";
        private const string ChaveCaminhoRel = "CaminhoRel";
        private const string ChaveGerarLogs = "GERARLOGS";

        private readonly Label lblArquivo = new Label();
        private readonly TextBox txtProvider = new TextBox();
        private readonly TextBox txtNomeBanco = new TextBox();
        private readonly TextBox txtPorta = new TextBox();
        private readonly TextBox txtRepositorioDll = new TextBox();
        private readonly Button cmdRepositorioDll = new Button();
        private readonly TextBox txtDsn = new TextBox();
        private readonly ComboBox cboVersaoDriverOdbc = new ComboBox();
        private readonly TextBox txtCaminhoRel = new TextBox();
        private readonly Button cmdCaminhoRel = new Button();
        private readonly CheckBox chkLinearCloud = new CheckBox();
        private readonly CheckBox chkGerarLogs = new CheckBox();
        private readonly Button cmdSalvar = new Button();
        private readonly Button cmdCancelar = new Button();

        private string _arquivoIni;

        public frmCriarArquivoIni()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            InternalLayout.Dialogo(this, "Configuração do arquivo INI", 560, 370);
            KeyPreview = true;

            lblArquivo.SetBounds(12, 10, 536, 32);
            lblArquivo.AutoEllipsis = true;
            Controls.Add(lblArquivo);

            int y = 48;
            AddCampo("Servidor (provider):", txtProvider, ref y);
            AddCampo("Banco de dados (nomebanco):", txtNomeBanco, ref y);
            AddCampo("Porta (porta):", txtPorta, ref y);
            txtPorta.Width = 80;
            txtPorta.MaxLength = 5;
            txtPorta.KeyPress += (s, e) => { if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar)) e.Handled = true; };
            AddCampo("Repositório DLL (RepositorioDLL):", txtRepositorioDll, ref y, cmdRepositorioDll);
            AddCampo("DSN ODBC (dsn):", txtDsn, ref y);
            AddCampo("Versão driver ODBC:", cboVersaoDriverOdbc, ref y);
            cboVersaoDriverOdbc.Width = 80;
            cboVersaoDriverOdbc.Items.AddRange(new object[] { "3", "5", "8" });
            AddCampo("Caminho relatórios (CaminhoRel):", txtCaminhoRel, ref y, cmdCaminhoRel);

            chkLinearCloud.Text = "Linear Cloud (LINEARCLOUD)";
            chkLinearCloud.SetBounds(210, y, 220, 22);
            Controls.Add(chkLinearCloud);
            y += 26;
            chkGerarLogs.Text = "Gerar arquivos de log (GERARLOGS)";
            chkGerarLogs.SetBounds(210, y, 260, 22);
            Controls.Add(chkGerarLogs);

            InternalLayout.Confirmacao(this, cmdSalvar, "&Salvar", cmdSalvar_Click, cmdCancelar, 372, 330);

            cmdRepositorioDll.Click += (s, e) => SelecionaDiretorio(txtRepositorioDll, "Selecione o diretório do repositório das DLLs (RepositorioDLL).");
            cmdCaminhoRel.Click += (s, e) => SelecionaDiretorio(txtCaminhoRel, "Selecione o diretório dos relatórios (CaminhoRel).");

            Load += frmCriarArquivoIni_Load;
            ResumeLayout(false);
        }

        /// <summary>
        /// One row: label on the left, the field from x = 210 and an optional "..." button at the
        /// end of the row.
        /// </summary>
        private void AddCampo(string descricao, Control campo, ref int y, Button botao = null)
        {
            InternalLayout.Campo(this, descricao, 195, campo, y, botao == null ? 338 : 300);
            if (botao != null)
            {
                botao.Text = "...";
                botao.SetBounds(514, y - 1, 34, 24);
                Controls.Add(botao);
            }
            y += 30;
        }

        private void frmCriarArquivoIni_Load(object sender, EventArgs e)
        {
            try
            {
                _arquivoIni = RecuperaArquivoIni();
                lblArquivo.Text = "Arquivo: " + _arquivoIni;
                CarregaCampos();
            }
            catch (Exception ex)
            {
                // The database is usually not reachable yet while the INI is being fixed, so the
                // error is shown without being logged.
                Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "", true, false);
            }
            txtProvider.Select();
        }

        /// <summary>
        /// ValidaVelriVelIni sets Repositorio.ArquivoIni before opening the form. When the form is
        /// opened by itself the name is built the same way: AppPath followed by the INI file name
        /// of the current application.
        /// </summary>
        private static string RecuperaArquivoIni()
        {
            if (!string.IsNullOrWhiteSpace(Repositorio.ArquivoIni)) return Repositorio.ArquivoIni;
            Repositorio.ArquivoIni = string.Format("{0}{1}", Repositorio.AppPath, InternalUtil.NomeArquivoIni(Repositorio.AppCorrente));
            return Repositorio.ArquivoIni;
        }

        /// <summary>
        /// Fills the fields from the file when it exists. Missing keys come back as "" from
        /// InternalArquivoIni; the port then defaults to 3306 and RepositorioDLL to AppPath.
        /// </summary>
        private void CarregaCampos()
        {
            bool existe = File.Exists(_arquivoIni);
            using (var ini = new InternalArquivoIni(_arquivoIni))
            {
                txtProvider.Text = existe ? ini.Read(ChaveProvider, Secao) : string.Empty;
                txtNomeBanco.Text = existe ? ini.Read(ChaveNomeBanco, Secao) : string.Empty;
                txtPorta.Text = existe ? ini.Read(ChavePorta, Secao) : string.Empty;
                txtRepositorioDll.Text = existe ? ini.Read(ChaveRepositorioDll, Secao) : string.Empty;
                txtDsn.Text = existe ? ini.Read(ChaveDsn, Secao) : string.Empty;
                cboVersaoDriverOdbc.Text = existe ? ini.Read(ChaveVersaoDriverOdbc, Secao) : string.Empty;
                txtCaminhoRel.Text = existe ? ini.Read(ChaveCaminhoRel, Secao) : string.Empty;
                // Like InternalStartSistema, only the exact text SIM turns a flag on.
                chkLinearCloud.Checked = existe && ini.Read(ChaveLinearCloud, Secao) == "SIM";
                chkGerarLogs.Checked = existe && ini.Read(ChaveGerarLogs, Secao) == "SIM";
            }
            if (string.IsNullOrWhiteSpace(txtPorta.Text)) txtPorta.Text = "3306";
            if (string.IsNullOrWhiteSpace(txtRepositorioDll.Text)) txtRepositorioDll.Text = Repositorio.AppPath;
        }

        private void SelecionaDiretorio(TextBox campo, string descricao)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                dialog.Description = descricao;
                if (Directory.Exists(campo.Text.Trim())) dialog.SelectedPath = campo.Text.Trim();
                if (dialog.ShowDialog(this) == DialogResult.OK) campo.Text = dialog.SelectedPath;
            }
        }

        private static void Foco(Control campo)
        {
            campo.Select();
            campo.Focus();
        }

        /// <summary>
        /// Applies the same checks as ValidaVelriVelIni (and the database name rule of
        /// ValidaVariaveisMySQL, which fails there without offering another edit), so the saved
        /// file passes them.
        /// </summary>
        private bool ConsisteCampos()
        {
            string nomeBanco = txtNomeBanco.Text.Trim();
            string repositorio = txtRepositorioDll.Text.Trim();

            if (string.IsNullOrEmpty(txtProvider.Text.Trim()))
            {
                Library.MsgBox("Informe o servidor do banco de dados (provider).", Enums.TipoMensagem.Exclamacao);
                Foco(txtProvider);
                return false;
            }
            if (string.IsNullOrEmpty(nomeBanco))
            {
                Library.MsgBox("Informe o nome do banco de dados (nomebanco).", Enums.TipoMensagem.Exclamacao);
                Foco(txtNomeBanco);
                return false;
            }
            if (!int.TryParse(txtPorta.Text.Trim(), out int porta) || porta <= 0 || porta > 65535)
            {
                Library.MsgBox("Informe uma porta válida para o banco de dados (porta).", Enums.TipoMensagem.Exclamacao);
                Foco(txtPorta);
                return false;
            }
            if (chkLinearCloud.Checked)
            {
                if (string.Equals(nomeBanco, "velrivel", StringComparison.OrdinalIgnoreCase))
                {
                    Library.MsgBox("Linear Cloud habilitado, não será possível informar o banco de dados com nome VelriVel.", Enums.TipoMensagem.Exclamacao);
                    Foco(txtNomeBanco);
                    return false;
                }
                char inicial = char.ToUpperInvariant(nomeBanco[0]);
                if (inicial < 'A' || inicial > 'Z')
                {
                    Library.MsgBox("Linear Cloud habilitado, o nome do banco de dados deve iniciar com uma letra do alfabeto.", Enums.TipoMensagem.Exclamacao);
                    Foco(txtNomeBanco);
                    return false;
                }
            }
            if (string.IsNullOrEmpty(repositorio) || !Directory.Exists(repositorio))
            {
                Library.MsgBox("Caminho do repositório não definido ou inválido (RepositorioDLL).", Enums.TipoMensagem.Exclamacao);
                Foco(txtRepositorioDll);
                return false;
            }
            // The start check also needs LinearNet\Linear.Seguranca.Net.dll under RepositorioDLL.
            // The file may still be copied later, so here the user can save anyway.
            if (!File.Exists(Path.Combine(Path.Combine(repositorio, "LinearNet"), "Linear.Seguranca.Net.dll")))
            {
                if (!Library.MsgBox("No caminho informado para RepositorioDLL não existe o arquivo LinearNet\\Linear.Seguranca.Net.dll.\nDeseja salvar assim mesmo?", Enums.TipoMensagem.SimNao))
                {
                    Foco(txtRepositorioDll);
                    return false;
                }
            }
            return true;
        }

        private void cmdSalvar_Click(object sender, EventArgs e)
        {
            if (!ConsisteCampos()) return;
            try
            {
                string pasta = Path.GetDirectoryName(_arquivoIni);
                if (!string.IsNullOrEmpty(pasta) && !Directory.Exists(pasta)) Directory.CreateDirectory(pasta);

                // Write creates the file and the [Settings] section when they do not exist yet.
                using (var ini = new InternalArquivoIni(_arquivoIni))
                {
                    ini.Write(ChaveProvider, txtProvider.Text.Trim(), Secao);
                    ini.Write(ChaveNomeBanco, txtNomeBanco.Text.Trim(), Secao);
                    ini.Write(ChavePorta, txtPorta.Text.Trim(), Secao);
                    ini.Write(ChaveRepositorioDll, txtRepositorioDll.Text.Trim(), Secao);
                    ini.Write(ChaveLinearCloud, chkLinearCloud.Checked ? "SIM" : "NAO", Secao);
                    ini.Write(ChaveDsn, txtDsn.Text.Trim(), Secao);
                    // Empty values are left for InternalStartSistema.Start, which fills the driver
                    // version (8 in the cloud, 3 otherwise) and CaminhoRel (RepositorioDLL +
                    // Relatorios) and saves them.
                    ini.Write(ChaveVersaoDriverOdbc, cboVersaoDriverOdbc.Text.Trim(), Secao);
                    ini.Write(ChaveCaminhoRel, txtCaminhoRel.Text.Trim(), Secao);
                    ini.Write(ChaveGerarLogs, chkGerarLogs.Checked ? "SIM" : "NAO", Secao);
                }

                Library.MsgBox("Arquivo de configuração salvo com sucesso.", Enums.TipoMensagem.Informacao);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "Arquivo: " + _arquivoIni, true, false);
            }
        }
    }
}
