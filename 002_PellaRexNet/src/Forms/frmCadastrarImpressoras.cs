using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PellaRex.Net.ClassesInternas;
using PellaRex.Net.Controller;
using PellaRex.Net.Interface;
using PellaRex.Net.Modelos;

namespace PellaRex.Net.Forms
{
    /// <summary>
    /// Registers and edits the LinearPrint report printers (impressora_de_relatorio, mImpressora
    /// saved through ImpressoraMap). Opened from FrmListaImpressorasRelatorio, which reloads its
    /// list after this form closes; that list only shows active printers, and a printer's
    /// Usuarios (comma separated user codes) limits who sees it. Printers are never deleted here,
    /// because queued jobs point at their id: unticking Ativo takes one out of the list.
    /// </summary>
    public class frmCadastrarImpressoras : Form
    {
        private readonly IFuncoesController _funcoesController;
        private List<mImpressora> _listaImpressoras = new List<mImpressora>();
        /// <summary>Id of the printer being edited; 0 while a new one is typed.</summary>
        private long _idEdicao;

        private enum Col { Local, Impressora, Descricao, Usuarios, Ativo }

        private readonly DataGridView DBGrid1 = new DataGridView();
        private readonly TextBox txtHost = new TextBox();
        private readonly ComboBox cboImpressora = new ComboBox();
        private readonly TextBox txtDescricao = new TextBox();
        private readonly TextBox txtUsuarios = new TextBox();
        private readonly CheckBox chkAtivo = new CheckBox();
        private readonly Button cmdNovo = new Button();
        private readonly Button cmdSalvar = new Button();
        private readonly Button cmdSair = new Button();

        public frmCadastrarImpressoras()
        {
            _funcoesController = PellaRexNet.Me.Library;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            InternalLayout.Dialogo(this, "Cadastro de Impressoras - LinearPrint", 700, 470);
            KeyPreview = true;

            DBGrid1.SetBounds(12, 12, 676, 250);
            DBGrid1.AllowUserToAddRows = false;
            DBGrid1.AllowUserToDeleteRows = false;
            DBGrid1.ReadOnly = true;
            DBGrid1.MultiSelect = false;
            DBGrid1.RowHeadersVisible = false;
            DBGrid1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // The column order must follow Col.
            DBGrid1.Columns.Add("colLocal", "Local");
            DBGrid1.Columns.Add("colImpressora", "Impressora");
            DBGrid1.Columns.Add("colDescricao", "Descrição/Observações");
            DBGrid1.Columns.Add("colUsuarios", "Usuários");
            DBGrid1.Columns.Add(new DataGridViewCheckBoxColumn { Name = "colAtivo", HeaderText = "Ativo" });
            DBGrid1.Columns[(int)Col.Local].Width = 150;
            DBGrid1.Columns[(int)Col.Impressora].Width = 200;
            DBGrid1.Columns[(int)Col.Descricao].Width = 180;
            DBGrid1.Columns[(int)Col.Usuarios].Width = 80;
            DBGrid1.Columns[(int)Col.Ativo].Width = 50;
            DBGrid1.SelectionChanged += (s, e) => CarregaCampos();
            Controls.Add(DBGrid1);

            int y = 275;
            AddCampo("Local (máquina):", txtHost, ref y);
            txtHost.MaxLength = 100;
            AddCampo("Impressora:", cboImpressora, ref y);
            cboImpressora.DropDownStyle = ComboBoxStyle.DropDown;
            cboImpressora.MaxLength = 200;
            AddCampo("Descrição:", txtDescricao, ref y);
            txtDescricao.MaxLength = 200;
            AddCampo("Usuários (códigos):", txtUsuarios, ref y);
            txtUsuarios.KeyPress += (s, e) => { if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != ',') e.Handled = true; };
            chkAtivo.Text = "Ativo";
            chkAtivo.SetBounds(140, y, 100, 22);
            Controls.Add(chkAtivo);

            InternalLayout.Botao(this, cmdNovo, "&Novo", 421, 430, (s, e) => LimparCampos());
            InternalLayout.Botao(this, cmdSalvar, "&Salvar", 512, 430, cmdSalvar_Click);
            InternalLayout.Botao(this, cmdSair, "Sai&r", 603, 430);

            CancelButton = cmdSair;
            Load += frmCadastrarImpressoras_Load;
            ResumeLayout(false);
        }

        private void AddCampo(string descricao, Control campo, ref int y)
        {
            InternalLayout.Campo(this, descricao, 125, campo, y, 548);
            y += 30;
        }

        private void frmCadastrarImpressoras_Load(object sender, EventArgs e)
        {
            try
            {
                CarregaImpressorasInstaladas();
                AtualizaLista();
                LimparCampos();
            }
            catch (Exception ex)
            {
                _funcoesController.TrataErro(ex, MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// Offers the printers installed on this machine; any other name can still be typed.
        /// Without a print system (e.g. no CUPS under Mono) the list just stays empty.
        /// </summary>
        private void CarregaImpressorasInstaladas()
        {
            cboImpressora.Items.Clear();
            try
            {
                foreach (string impressora in PrinterSettings.InstalledPrinters)
                    cboImpressora.Items.Add(impressora);
            }
            catch { }
        }

        /// <summary>
        /// Loads every printer, active or not, so inactive ones can be switched on again and the
        /// duplicate check sees them all. Returns true when idSelecionar was found and selected.
        /// </summary>
        private bool AtualizaLista(long idSelecionar = 0)
        {
            var filtro = new FiltrosController();
            filtro.SelectCampos("id,hostnamemaquina,nomeimpressora,ativo,descricao,usuarios");
            filtro.Where("1 = 1 order by hostnamemaquina,nomeimpressora");
            _listaImpressoras = PellaRexNet.Me.Dal.RecuperaListaAsync<mImpressora>(filtro).Result ?? new List<mImpressora>();

            DBGrid1.Rows.Clear();
            foreach (var imp in _listaImpressoras)
            {
                int i = DBGrid1.Rows.Add();
                var dr = DBGrid1.Rows[i];
                dr.Cells[(int)Col.Local].Value = imp.HostnameMaquina;
                dr.Cells[(int)Col.Impressora].Value = imp.NomeImpressora;
                dr.Cells[(int)Col.Descricao].Value = imp.Descricao;
                dr.Cells[(int)Col.Usuarios].Value = imp.Usuarios;
                dr.Cells[(int)Col.Ativo].Value = imp.Ativo;
                dr.Tag = imp;
            }

            DBGrid1.ClearSelection();
            int index = _listaImpressoras.FindIndex(p => p.Id == idSelecionar);
            if (idSelecionar == 0 || index < 0) return false;
            DBGrid1.CurrentCell = DBGrid1.Rows[index].Cells[(int)Col.Local];
            DBGrid1.Rows[index].Selected = true;
            return true;
        }

        /// <summary>
        /// Copies the selected row into the fields for editing.
        /// </summary>
        private void CarregaCampos()
        {
            if (DBGrid1.SelectedRows.Count == 0 || !(DBGrid1.SelectedRows[0].Tag is mImpressora imp)) return;
            _idEdicao = imp.Id;
            txtHost.Text = imp.HostnameMaquina;
            cboImpressora.Text = imp.NomeImpressora;
            txtDescricao.Text = imp.Descricao;
            txtUsuarios.Text = imp.Usuarios;
            chkAtivo.Checked = imp.Ativo;
        }

        /// <summary>
        /// Starts a new printer for this machine.
        /// </summary>
        private void LimparCampos()
        {
            DBGrid1.ClearSelection();
            _idEdicao = 0;
            txtHost.Text = _funcoesController.RecuperaNomeComputador();
            cboImpressora.Text = string.Empty;
            txtDescricao.Text = string.Empty;
            txtUsuarios.Text = string.Empty;
            chkAtivo.Checked = true;
            cboImpressora.Select();
        }

        /// <summary>
        /// FrmListaImpressorasRelatorio converts every Usuarios entry with Convert.ToInt32, so only
        /// user codes separated by commas are accepted. Example: " 3, ,7," becomes "3,7".
        /// Returns null when an entry is not a number.
        /// </summary>
        private static string NormalizaUsuarios(string usuarios)
        {
            var codigos = new List<string>();
            foreach (var item in (usuarios ?? string.Empty).Split(','))
            {
                var codigo = item.Trim();
                if (codigo.Length == 0) continue;
                if (!int.TryParse(codigo, out int valor)) return null;
                if (!codigos.Contains(valor.ToString())) codigos.Add(valor.ToString());
            }
            return string.Join(",", codigos);
        }

        private bool ConsisteCampos(out string usuarios)
        {
            usuarios = NormalizaUsuarios(txtUsuarios.Text);
            string host = txtHost.Text.Trim();
            string impressora = cboImpressora.Text.Trim();

            if (string.IsNullOrEmpty(host))
            {
                _funcoesController.MsgBox("Informe o local (nome da máquina) da impressora.", Enums.TipoMensagem.Exclamacao);
                txtHost.Select();
                return false;
            }
            if (string.IsNullOrEmpty(impressora))
            {
                _funcoesController.MsgBox("Informe o nome da impressora.", Enums.TipoMensagem.Exclamacao);
                cboImpressora.Select();
                return false;
            }
            if (usuarios == null)
            {
                _funcoesController.MsgBox("Informe os códigos dos usuários separados por vírgula, ex: 3,7.", Enums.TipoMensagem.Exclamacao);
                txtUsuarios.Select();
                return false;
            }
            // EnviarImpressaoLinearPrint looks the printer up by host and name, so the pair must
            // be unique.
            long id = _idEdicao;
            if (_listaImpressoras.Any(p => p.Id != id &&
                                           string.Equals(p.HostnameMaquina?.Trim(), host, StringComparison.OrdinalIgnoreCase) &&
                                           string.Equals(p.NomeImpressora?.Trim(), impressora, StringComparison.OrdinalIgnoreCase)))
            {
                _funcoesController.MsgBox("Impressora: " + impressora + "\nLocal: " + host + "\njá está cadastrada.", Enums.TipoMensagem.Exclamacao);
                cboImpressora.Select();
                return false;
            }
            return true;
        }

        private void cmdSalvar_Click(object sender, EventArgs e)
        {
            if (!ConsisteCampos(out string usuarios)) return;
            try
            {
                var modelo = new mImpressora
                {
                    Id = _idEdicao,
                    HostnameMaquina = txtHost.Text.Trim(),
                    NomeImpressora = cboImpressora.Text.Trim(),
                    Descricao = txtDescricao.Text.Trim(),
                    Usuarios = usuarios,
                    Ativo = chkAtivo.Checked
                };
                long id = new ImpressoraMap().Salvar(modelo);
                if (id == 0) id = modelo.Id;

                _funcoesController.MsgBox("Impressora salva com sucesso.", Enums.TipoMensagem.Informacao, null, 3);
                // The saved printer stays selected for further edits; when its id is not known the
                // fields start a new one.
                if (!AtualizaLista(id)) LimparCampos();
            }
            catch (Exception ex)
            {
                _funcoesController.TrataErro(ex, MethodBase.GetCurrentMethod());
            }
        }
    }
}
