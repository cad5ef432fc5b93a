namespace PellaRex.Net.Forms
{
    partial class FrmVisualizaTexto
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmVisualizaTexto));
            this.Toolbar = new System.Windows.Forms.ToolStrip();
            this.TbsCopiar = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.TbsQuebraLinha = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.TbsSair = new System.Windows.Forms.ToolStripButton();
            this.txtTexto = new FastColoredTextBoxNS.FastColoredTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.Toolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTexto)).BeginInit();
            this.SuspendLayout();
            // 
            // Toolbar
            // 
            this.Toolbar.Dock = System.Windows.Forms.DockStyle.None;
            this.Toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TbsCopiar,
            this.toolStripSeparator2,
            this.TbsQuebraLinha,
            this.toolStripSeparator3,
            this.TbsSair});
            this.Toolbar.Location = new System.Drawing.Point(3, 16);
            this.Toolbar.Name = "Toolbar";
            this.Toolbar.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.Toolbar.Size = new System.Drawing.Size(231, 25);
            this.Toolbar.TabIndex = 100016;
            this.Toolbar.Text = "toolStrip1";
            // 
            // TbsCopiar
            // 
            this.TbsCopiar.Image = global::PellaRex.Net.Properties.Resources.copiar32;
            this.TbsCopiar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TbsCopiar.Name = "TbsCopiar";
            this.TbsCopiar.Size = new System.Drawing.Size(62, 22);
            this.TbsCopiar.Text = "Copiar";
            this.TbsCopiar.ToolTipText = "Copiar";
            this.TbsCopiar.Click += new System.EventHandler(this.TbsCopiar_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // TbsQuebraLinha
            // 
            this.TbsQuebraLinha.Image = global::PellaRex.Net.Properties.Resources.queue_query_icon_216694__1_;
            this.TbsQuebraLinha.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TbsQuebraLinha.Name = "TbsQuebraLinha";
            this.TbsQuebraLinha.Size = new System.Drawing.Size(98, 22);
            this.TbsQuebraLinha.Text = "Quebra Linha";
            this.TbsQuebraLinha.ToolTipText = "Quebra Linha";
            this.TbsQuebraLinha.Click += new System.EventHandler(this.TbsQuebraLinha_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // TbsSair
            // 
            this.TbsSair.Image = ((System.Drawing.Image)(resources.GetObject("TbsSair.Image")));
            this.TbsSair.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TbsSair.Name = "TbsSair";
            this.TbsSair.Size = new System.Drawing.Size(46, 22);
            this.TbsSair.Text = "&Sair";
            this.TbsSair.ToolTipText = "Sair ( ESC )";
            this.TbsSair.Click += new System.EventHandler(this.TbsSair_Click);
            // 
            // txtTexto
            // 
            this.txtTexto.AllowSeveralTextStyleDrawing = true;
            this.txtTexto.AutoCompleteBracketsList = new char[] {
        '(',
        ')',
        '{',
        '}',
        '[',
        ']',
        '\"',
        '\"',
        '\'',
        '\''};
            this.txtTexto.AutoScrollMinSize = new System.Drawing.Size(27, 14);
            this.txtTexto.BackBrush = null;
            this.txtTexto.CharHeight = 14;
            this.txtTexto.CharWidth = 8;
            this.txtTexto.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtTexto.DescriptionFile = "";
            this.txtTexto.DisabledColor = System.Drawing.Color.FromArgb(100, 180, 180, 180);
            this.txtTexto.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtTexto.Font = new System.Drawing.Font("Courier New", 9.75F);
            this.txtTexto.IsReplaceMode = false;
            this.txtTexto.Location = new System.Drawing.Point(0, 44);
            this.txtTexto.Name = "txtTexto";
            this.txtTexto.Paddings = new System.Windows.Forms.Padding(0);
            this.txtTexto.ReadOnly = true;
            this.txtTexto.SelectionColor = System.Drawing.Color.FromArgb(60, 0, 0, 255);
            this.txtTexto.ServiceColors = ((FastColoredTextBoxNS.ServiceColors)(resources.GetObject("txtTexto.ServiceColors")));
            this.txtTexto.Size = new System.Drawing.Size(920, 496);
            this.txtTexto.TabIndex = 100017;
            this.txtTexto.Zoom = 100;
            this.txtTexto.TextChanged += new System.EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.txtTexto_TextChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BackColor = System.Drawing.Color.Gray;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(197, 0);
            this.label1.MaximumSize = new System.Drawing.Size(5000, 5000);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(739, 16);
            this.label1.TabIndex = 100019;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(101, 154, 206);
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.MaximumSize = new System.Drawing.Size(5000, 5000);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(200, 16);
            this.label2.TabIndex = 100018;
            this.label2.Text = "  Visualização do Texto";
            // 
            // FrmVisualizaTexto
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(920, 540);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtTexto);
            this.Controls.Add(this.Toolbar);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmVisualizaTexto";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Visualização do Texto";
            this.Load += new System.EventHandler(this.FrmVisualizaTexto_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmVisualizaTexto_KeyDown);
            this.Toolbar.ResumeLayout(false);
            this.Toolbar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTexto)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip Toolbar;
        private System.Windows.Forms.ToolStripButton TbsCopiar;
        private System.Windows.Forms.ToolStripButton TbsQuebraLinha;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton TbsSair;
        private FastColoredTextBoxNS.FastColoredTextBox txtTexto;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
    }
}
