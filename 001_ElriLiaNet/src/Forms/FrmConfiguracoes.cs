/*
 * Builds a settings dialog in code and keeps its values as keys of the Settings section of
 * Util.ArquivoIniConcentrador. The constructor lays out label and control pairs in a two-column
 * table. On Load, Carrega reads every key into the controls and, when a route is already saved,
 * fills the company list from the service. Gravar checks the route and company, writes the keys,
 * reloads the configuration and closes with OK. FrmConfiguracoesIniciais passes true to the
 * protected constructor, so only route and company are shown and written.
 */
using ElriLia.Net.Models;
using PellaRex.Net.Interface;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static PellaRex.Net.Enums;

namespace ElriLia.Net.Forms
{
    /// <summary>
    /// Edita as chaves do ConfigEtiquetas.ini lidas por Util.RecuperaConfiguracoes. Nas
    /// configurações iniciais só a rota da WsLinearApi e a empresa são pedidas.
    /// </summary>
    public class FrmConfiguracoes : Form
    {
        private readonly IFuncoesController _funcoesController;
        /// <summary>
        /// True in initial mode: the interval rows are not added and their keys are not written.
        /// </summary>
        private readonly bool _iniciais;
        private readonly TextBox txtRotaApi = new TextBox { Width = 260 };
        private readonly ComboBox cboEmpresa = new ComboBox { Width = 260, DropDownStyle = ComboBoxStyle.DropDownList };
        /// <summary>
        /// Interval values from 0 to 9999; the unit is chosen in the combo next to it.
        /// </summary>
        private readonly NumericUpDown txtTempoAtualizacao = new NumericUpDown { Maximum = 9999 };
        private readonly ComboBox cboTipoTempo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly NumericUpDown txtTempoMonitoramentoArquivos = new NumericUpDown { Maximum = 9999 };
        private readonly ComboBox cboTempoMonitoramentoArquivosTipo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        /// <summary>
        /// Allows negative values: positive numbers mean hours and negative numbers minutes, as the
        /// label shows.
        /// </summary>
        private readonly NumericUpDown txtTempoVerificaAtualizacao = new NumericUpDown { Minimum = -9999, Maximum = 9999 };
        private readonly CheckBox chkIniciaComWindows = new CheckBox { Text = "Iniciar com o Windows", AutoSize = true };

        public FrmConfiguracoes() : this(false) { }

        /// <summary>
        /// Protected, so the mode is chosen only by the parameterless constructor or by
        /// FrmConfiguracoesIniciais.
        /// </summary>
        protected FrmConfiguracoes(bool iniciais)
        {
            _iniciais = iniciais;
            _funcoesController = TaldaRo.Setup.RecuperaServico<IFuncoesController>();
            Text = iniciais ? "Configurações Iniciais" : "Configurações";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            var painel = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(10) };
            var btnEmpresas = new Button { Text = "Carregar empresas", AutoSize = true };
            // Reloads the companies from the route typed in the box, before anything is saved.
            btnEmpresas.Click += (s, e) => CarregaEmpresas();
            Adiciona(painel, "Rota WsLinearApi:", txtRotaApi);
            Adiciona(painel, "", btnEmpresas);
            Adiciona(painel, "Empresa/Filial:", cboEmpresa);
            // Both unit combos list the EnumDiaHora names in declaration order, so the stored
            // value is the selected index, not the name.
            foreach (var combo in new[] { cboTipoTempo, cboTempoMonitoramentoArquivosTipo })
                combo.Items.AddRange(Enum.GetNames(typeof(EnumDiaHora)));
            // In initial mode these rows are not added, but the controls still exist and Carrega
            // still fills them.
            if (!iniciais)
            {
                Adiciona(painel, "Atualização etiquetas:", txtTempoAtualizacao);
                Adiciona(painel, "Tipo:", cboTipoTempo);
                Adiciona(painel, "Monitoramento arquivos:", txtTempoMonitoramentoArquivos);
                Adiciona(painel, "Tipo:", cboTempoMonitoramentoArquivosTipo);
                Adiciona(painel, "Verificar atualização (h; negativo = min):", txtTempoVerificaAtualizacao);
                Adiciona(painel, "", chkIniciaComWindows);
            }
            var btnGravar = new Button { Text = "Gravar", AutoSize = true };
            // The Cancel DialogResult closes the dialog with Cancel without any handler.
            var btnCancelar = new Button { Text = "Cancelar", AutoSize = true, DialogResult = DialogResult.Cancel };
            btnGravar.Click += (s, e) => Gravar();
            var botoes = new FlowLayoutPanel { AutoSize = true };
            botoes.Controls.AddRange(new Control[] { btnGravar, btnCancelar });
            Adiciona(painel, "", botoes);
            Controls.Add(painel);
            // Enter triggers Gravar and Esc triggers Cancelar.
            AcceptButton = btnGravar;
            CancelButton = btnCancelar;
            // Values are read on Load, not in the constructor, so the INI and the service are
            // touched only when the form is shown.
            Load += (s, e) => Carrega();
        }

        private static void Adiciona(TableLayoutPanel painel, string rotulo, Control controle)
        {
            // Each call adds two cells, so the two-column table puts the label on the left and the
            // control on the right of one row; an empty label keeps the row aligned.
            painel.Controls.Add(new Label { Text = rotulo, AutoSize = true, Anchor = AnchorStyles.Left });
            painel.Controls.Add(controle);
        }

        /// <summary>
        /// Reads from the Settings section; a missing key gives an empty string.
        /// </summary>
        private string Ler(string chave) => _funcoesController.RecuperaChaveIni(Util.ArquivoIniConcentrador, chave, "Settings");

        /// <summary>
        /// Falls back to padrao when the text is not an integer, e.g. "" gives padrao and "12"
        /// gives 12.
        /// </summary>
        private static int Numero(string valor, int padrao) => int.TryParse(valor, out int numero) ? numero : padrao;

        private void Carrega()
        {
            txtRotaApi.Text = Ler("RotaApi");
            txtTempoAtualizacao.Value = Numero(Ler("TempoAtualizacao"), 0);
            // Capped at the last index, so a stored index larger than the list, e.g. 7 with three
            // names, selects index 2.
            cboTipoTempo.SelectedIndex = Math.Min(Numero(Ler("TipoTempo"), 0), cboTipoTempo.Items.Count - 1);
            txtTempoMonitoramentoArquivos.Value = Numero(Ler("TempoMonitoramentoArquivos"), 0);
            cboTempoMonitoramentoArquivosTipo.SelectedIndex = Math.Min(Numero(Ler("TempoMonitoramentoArquivosTipo"), 0), cboTempoMonitoramentoArquivosTipo.Items.Count - 1);
            // 5 when the key is missing or not a number.
            txtTempoVerificaAtualizacao.Value = Numero(Ler("TempoVerificaAtualizacaoSistema"), 5);
            // Only the exact text SIM checks the box.
            chkIniciaComWindows.Checked = Ler("IniciacomWindows") == "SIM";
            // With a saved route, the companies are loaded and the saved company is selected.
            if (!string.IsNullOrWhiteSpace(txtRotaApi.Text))
                CarregaEmpresas();
        }

        /// <summary>
        /// Lista as empresas da WsLinearApi na rota informada e posiciona a empresa do INI.
        /// </summary>
        private void CarregaEmpresas()
        {
            // Points the shared service address at the typed route before asking for companies, so
            // the query uses the new route even before it is saved.
            PellaRex.Net.Repositorio.UriStandart = txtRotaApi.Text.Trim();
            Util.Me.ListaEmpresas = null;
            var empresas = Util.Me.ListaEmpresas;
            cboEmpresa.Items.Clear();
            // A null list is treated as no answer from the service, and the combo stays empty.
            if (empresas == null)
            {
                _funcoesController.MsgBox(Repositorio.SemComunicacaoAPI, TipoMensagem.Alerta);
                return;
            }
            // -1 when the INI has no company, so nothing is preselected.
            int empresaIni = Numero(Ler("Empresa"), -1);
            foreach (var empresa in empresas)
            {
                // Text is the code padded to three digits plus the name, e.g. 7 and Loja give
                // 007-Loja; Value keeps the numeric code that Gravar stores.
                cboEmpresa.Items.Add(new PellaRex.Net.Modelos.ComboboxItem { Text = $"{_funcoesController.ZeroEsquerda(empresa.Emp_Codigo, 3)}-{empresa.Emp_Razao}", Value = empresa.Emp_Codigo });
                if (empresa.Emp_Codigo == empresaIni)
                    cboEmpresa.SelectedIndex = cboEmpresa.Items.Count - 1;
            }
        }

        private void Gravar()
        {
            // Both are required in either mode, and nothing is written until they are filled.
            if (string.IsNullOrWhiteSpace(txtRotaApi.Text) || cboEmpresa.SelectedItem == null)
            {
                _funcoesController.MsgBox("Informe a rota da WsLinearApi e a empresa/filial, verifique.", TipoMensagem.Alerta);
                return;
            }
            var arquivo = Util.ArquivoIniConcentrador;
            _funcoesController.GravarChaveIni(arquivo, "RotaApi", txtRotaApi.Text.Trim());
            // Stores the numeric code from the item Value, not the displayed text.
            _funcoesController.GravarChaveIni(arquivo, "Empresa", Convert.ToString(((PellaRex.Net.Modelos.ComboboxItem)cboEmpresa.SelectedItem).Value));
            if (!_iniciais)
            {
                // Format "0" writes a whole number without decimals, e.g. 30.
                _funcoesController.GravarChaveIni(arquivo, "TempoAtualizacao", txtTempoAtualizacao.Value.ToString("0"));
                _funcoesController.GravarChaveIni(arquivo, "TipoTempo", cboTipoTempo.SelectedIndex.ToString());
                _funcoesController.GravarChaveIni(arquivo, "TempoMonitoramentoArquivos", txtTempoMonitoramentoArquivos.Value.ToString("0"));
                _funcoesController.GravarChaveIni(arquivo, "TempoMonitoramentoArquivosTipo", cboTempoMonitoramentoArquivosTipo.SelectedIndex.ToString());
                _funcoesController.GravarChaveIni(arquivo, "TempoVerificaAtualizacaoSistema", txtTempoVerificaAtualizacao.Value.ToString("0"));
                _funcoesController.GravarChaveIni(arquivo, "IniciacomWindows", chkIniciaComWindows.Checked ? "SIM" : "NAO");
            }
            // Called with true once every key has been written.
            Util.Me.RecuperaConfiguracoes(true);
            // Applied only outside initial mode, with the value just saved.
            if (!_iniciais)
                Util.Me.IniciarComWindows(chkIniciaComWindows.Checked);
            // Setting DialogResult tells the caller of ShowDialog that the values were saved.
            DialogResult = DialogResult.OK;
            Close();
        }
    }

    /// <summary>
    /// Cria ou ajusta o ConfigEtiquetas.ini na inicialização: rota da WsLinearApi e empresa.
    /// </summary>
    public class FrmConfiguracoesIniciais : FrmConfiguracoes
    {
        /// <summary>
        /// Passes true, which selects initial mode.
        /// </summary>
        public FrmConfiguracoesIniciais() : base(true) { }
    }
}
