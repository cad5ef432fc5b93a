/*
 * Lays out a two-part information bar: the left label is sized to fit its text, and the right
 * label fills the rest of the control's width. The text width is measured by copying the left text
 * into a hidden auto-sized label. The layout is redone on load, on resize, and whenever the left
 * text, the right text or the left font changes.
 */
namespace PellaRex.Net.UserControls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class CoreNetBarraInformacao : UserControl
    {
        public CoreNetBarraInformacao()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Each read copies the left text into the hidden auto-sized label and returns that label's
        /// width plus 2.
        /// </summary>
        private int _tamanhoCampo
        {
            get
            {
                lblMedeCampo.Text = lblCampo1.Text;
                return lblMedeCampo.Width + 2;
            }
        }

        /// <summary>
        /// These fields are never assigned, so both stay null; they are passed to the resize
        /// handler, which doesn't read them.
        /// </summary>
        readonly object sender;
        readonly EventArgs e;

        public string Campo1Descricao
        {
            // The left text is trimmed and given one leading space; the right getter adds the
            // space without trimming.
            get { return string.Format(" {0}", lblCampo1.Text.Trim()); }
            set 
            {
                lblCampo1.Text = value;
                CoreBarraInformacao_Resize(sender, e);
            }
        }

        public string Campo2Descricao
        {
            get { return string.Format(" {0}", lblCampo2.Text); }
            set 
            {
                lblCampo2.Text = value;
                CoreBarraInformacao_Resize(sender, e);
            }
        }

        public Color Campo1BackColor
        {
            get { return this.lblCampo1.BackColor; }
            set { this.lblCampo1.BackColor = value; }
        }

        public Color Campo1ForeColor
        {
            get { return this.lblCampo1.ForeColor; }
            set { this.lblCampo1.ForeColor = value; }
        }

        public Font Campo1Fonte
        {
            get { return this.lblCampo1.Font; }
            set
            {
                // The measuring label takes the new font first, so the width the resize measures
                // matches the left label.
                lblMedeCampo.Font = value;
                this.lblCampo1.Font = value; 
                CoreBarraInformacao_Resize(sender, e);


            }
        }

        public Color Campo2ForeColor
        {
            get { return this.lblCampo2.ForeColor; }
            set { this.lblCampo2.ForeColor = value; }
        }

        public Font Campo2Fonte
        {
            get { return this.lblCampo2.Font; }
            set { this.lblCampo2.Font = value; }
        }

        #region ::ACOES DE EVENTO::

        private void CoreBarraInformacao_Load(object sender, EventArgs e)
        {
            CoreBarraInformacao_Resize(sender, e);
        }

        private void CoreBarraInformacao_Resize(object sender, EventArgs e)
        {
            
            
            lblCampo1.Width = _tamanhoCampo;
            lblCampo2.Left = lblCampo1.Left + _tamanhoCampo;
            
            this.Height = lblCampo1.Height;
            
            // With the left label at Left 0, a control width of 228 and a measured width of 107,
            // the right label starts at 107 and is 121 wide.
            lblCampo2.Width = this.Width - lblCampo1.Width;
        }

        #endregion
    }
}
