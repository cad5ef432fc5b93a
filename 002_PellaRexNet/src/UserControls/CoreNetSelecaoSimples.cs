/*
 * A numeric code box, a search button and a read-only description box that together resolve a
 * typed code to its description. On leaving the box, or through CarregaCampos, the code is looked
 * up through SelecaoSimplesController, either in a local list filled by Add or by a query on
 * CampoTabela using CampoCodigo and CampoDescricao. F5 or the button opens the SelecaoDados dialog
 * instead. Both paths read Modelo, which refreshes one shared MSelecaoDados from the control's
 * properties on every read. Failures are shown through PellaRexNetExeption.ShowException.
 */
using PellaRex.Net.Controller;
using TaldaRo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PellaRex.Net.UserControls
{
    public partial class CoreNetSelecaoSimples : UserControl
    {
        public CoreNetSelecaoSimples()
        {
            InitializeComponent();

            _listaDados = null;
        }

        /// <summary>
        /// Items supplied through Add; while null, lookups query CampoTabela instead of searching a
        /// local list.
        /// </summary>
        List<Modelos.MSelecaoDados> _listaDados;

        private Modelos.MSelecaoDados _modelo;
        public string CampoTabela { get; set; }
        public string CampoCodigo { get; set; }
        public string CampoDescricao { get; set; }
        /// <summary>
        /// Extra filter passed unchanged to the search dialog, and ANDed onto the code filter when
        /// the typed code is resolved.
        /// </summary>
        public string CriterioQuery { get; set; }

        // Verifica se a propriedade 'Tabela', 'CampoCodigo' e/ou 'CampoDescricao' foram preenchidos no caso de não existir uma lista
        // Caso tenha lista, volta tudo OK.
        private void ValidaCampos()
        {
            try
            {
                if (Modelo.ListaDados == null)
                {
                    if (string.IsNullOrWhiteSpace(Modelo.Tabela)) { throw new PellaRexNetExeption("Propriedade: CampoTabela não informada, se for passar uma lista utilize a propriedade Add."); }
                    if (string.IsNullOrWhiteSpace(Modelo.CampoCodigo)) { throw new PellaRexNetExeption("Propriedade: CampoCodigo não informada, se for passar uma lista utilize a propriedade Add."); }
                    if (string.IsNullOrWhiteSpace(Modelo.CampoDescricao)) { throw new PellaRexNetExeption("Propriedade: CampoDescricao não informada, se for passar uma lista utilize a propriedade Add."); }
                }
            }
            catch { throw; }
        }

        private void btnBusca_Click(object sender, EventArgs e)
        {
            try
            {
                ValidaCampos();

                // Modelo has just reset Checado to false, so it can only be true below if the
                // dialog changed it.
                var msel = Modelo;
                msel.CriterioQuery = CriterioQuery;

                using (var frmselecaodados = new Forms.SelecaoDados(msel))
                {
                    frmselecaodados.ShowDialog();
                    // The dialog works on the same model object, so its chosen code and
                    // description are read back from msel.
                    if (msel != null && msel.Checado)
                    {
                        txtCodigo.Text = msel.CampoCodigo;
                        txtDescricao.Text = msel.CampoDescricao;
                    }
                }
            }
            catch (Exception ex)
            {
                PellaRexNetExeption.ShowException(ex, System.Reflection.MethodBase.GetCurrentMethod());
            }

            // Runs after both success and a shown error, so focus returns to the code box either
            // way.
            txtCodigo.Select();
        }
        private void txtCodigo_Leave(object sender, EventArgs e)
        {
            RecuperaInformacao();
        }

        /// <summary>
        /// Returns 0 for an empty or whitespace box; otherwise parses the text, so "000042" gives
        /// 42.
        /// </summary>
        public Int64 RecuperaCampoId()
        {
            if (string.IsNullOrWhiteSpace(txtCodigo.Text))
                return 0;
            return Convert.ToInt64(txtCodigo.Text);
        }
        public string RecuperaCampoDescricao() => txtDescricao.Text;

        /// <summary>
        /// Each read copies the current properties and code text into the one cached model, resets
        /// MultiSelecao and Checado to false, and attaches the Add list if there is one; the setter
        /// only replaces the instance.
        /// </summary>
        private Modelos.MSelecaoDados Modelo
        {
            get
            {
                if (_modelo == null)
                    _modelo = new Modelos.MSelecaoDados();

                _modelo.CampoCodigo = CampoCodigo;
                _modelo.CampoDescricao = CampoDescricao;
                _modelo.FormataCampoCodigo = CampoRetornoIdCasasDecimais;
                _modelo.Tabela = CampoTabela;
                _modelo.MultiSelecao = false;
                _modelo.Checado = false;
                // With a local list, the controller compares list codes numerically against this
                // text.
                _modelo.ItensSelecionados = txtCodigo.Text;

                if (_listaDados != null)
                    _modelo.ListaDados = _listaDados;

                return _modelo;
            }
            set
            {
                _modelo = value;
            }
        }

        /// <summary>
        /// Width the resolved code is zero-padded to: 42 becomes 000042 with the default 6.
        /// </summary>
        public int CampoRetornoIdCasasDecimais { get; set; } = 6;

        public void CarregaCampos(long codigo_)
        {
            // Resolves the description at once, without waiting for focus to leave the box.
            txtCodigo.Text = codigo_.ToString(); RecuperaInformacao();
        }
        private void RecuperaInformacao()
        {
            // Empty text, "0", or text that does not parse as a long clears both boxes and returns
            // before any lookup.
            if (string.IsNullOrEmpty(txtCodigo.Text) || txtCodigo.Text == "0" || !long.TryParse(txtCodigo.Text, out long codigo)) { Clear(); return; }

            // Builds the filter from the column name and the parsed number, e.g. "id = 42", then
            // ANDs the caller's criterion, in parentheses, onto it.
            System.Text.StringBuilder sb = new System.Text.StringBuilder($"{CampoCodigo} = {codigo}");
            if (!string.IsNullOrEmpty(CriterioQuery))
                sb.Append(" and (" + CriterioQuery + ")");

            try
            {
                ValidaCampos();

                var msel = Modelo;
                msel.CriterioQuery = sb.ToString();

                // Returns the first match, from the query or the local list, with its code already
                // zero-padded, or null if nothing matched.
                msel = new UserControlsController.SelecaoSimplesController(msel).RecuperaObjeto();
                if (msel == null)
                {
                    // Focus goes back to the code box first; the catch below then clears both
                    // boxes and shows the message.
                    txtCodigo.Select();
                    throw new PellaRexNetExeption("Item inexistente ou inativo.");
                }

                if (msel == null) return;

                // The padded code replaces what was typed, so 42 is shown as 000042.
                txtCodigo.Text = msel.CampoCodigo;
                txtDescricao.Text = msel.CampoDescricao;

                msel = null;

                txtCodigo.SelectAll();
            }
            catch (Exception ex)
            {
                Clear();
                PellaRexNetExeption.ShowException(ex, System.Reflection.MethodBase.GetCurrentMethod());
            }
        }
        public void Clear()
        {
            txtCodigo.Clear();
            txtDescricao.Clear();
        }
        private void LinearSelecaoSimplesNet_Load(object sender, EventArgs e)
        {
            // Places the button one pixel right of the code box and the description one pixel
            // right of the button.
            btnBusca.Left = txtCodigo.Width + txtCodigo.Left + 1;
            txtDescricao.Left = btnBusca.Left + btnBusca.Width + 1;
            this.Height = txtCodigo.Height;
            txtDescricao.BackColor = PellaRexNet.Me.Library.CorHexa;
        }

        private void LinearSelecaoSimplesNet_Resize(object sender, EventArgs e)
        {
            // Keeps the width at least 135 and the height locked to the code box.
            if (this.Width < 135) this.Width = 135;
            this.Height = txtCodigo.Height;
        }

        private void txtCodigo_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // F5 opens the same search dialog as the button.
                case Keys.F5: btnBusca_Click(sender, e); break;
                // Backspace or Delete wipes both boxes entirely rather than removing one
                // character.
                case Keys.Back:
                case Keys.Delete: Clear(); break;
            }
        }
        private void txtCodigo_Enter(object sender, EventArgs e)
        {
            txtCodigo.Focus();
            txtCodigo.SelectAll();
        }
        private void txtCodigo_KeyPress(object sender, KeyPressEventArgs e)
        {
            PellaRexNet.Me.Library.ObrigaNumero(e);
        }

        /// <summary>
        /// Once any item is added, ValidaCampos stops requiring the table and field properties and
        /// lookups search this list instead of querying.
        /// </summary>
        public void Add(Int64 codigo, string descricao)
        {
            if (_listaDados == null)
                _listaDados = new List<Modelos.MSelecaoDados>();

            var item = new Modelos.MSelecaoDados() { CampoCodigo = codigo.ToString(), CampoDescricao = descricao };
            _listaDados.Add(item);
        }
    }
}
