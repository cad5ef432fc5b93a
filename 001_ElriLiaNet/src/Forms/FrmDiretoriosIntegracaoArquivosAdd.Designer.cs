namespace ElriLia.Net.Forms
{
    partial class FrmDiretoriosIntegracaoArquivosAdd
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDiretoriosIntegracaoArquivosAdd));
            this.Toolbar = new System.Windows.Forms.ToolStrip();
            this.TbsGravar = new System.Windows.Forms.ToolStripButton();
            this.TbsCancelar = new System.Windows.Forms.ToolStripButton();
            this.linearBarraSuperior1 = new Linear.Controles.Net.SelecaoDados.LinearBarraSuperior();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cboTipoDiretorio = new System.Windows.Forms.ComboBox();
            this.btnSeleciona = new System.Windows.Forms.Button();
            this.txtDiretorio = new System.Windows.Forms.TextBox();
            this.lblDescricao = new System.Windows.Forms.Label();
            this.Toolbar.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // Toolbar
            // 
            this.Toolbar.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.Toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TbsGravar,
            this.TbsCancelar});
            this.Toolbar.Location = new System.Drawing.Point(0, 0);
            this.Toolbar.Name = "Toolbar";
            this.Toolbar.Size = new System.Drawing.Size(551, 27);
            this.Toolbar.TabIndex = 100014;
            this.Toolbar.Text = "toolStrip1";
            // 
            // TbsGravar
            // 
            this.TbsGravar.Image = ((System.Drawing.Image)(resources.GetObject("TbsGravar.Image")));
            this.TbsGravar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TbsGravar.Name = "TbsGravar";
            this.TbsGravar.Size = new System.Drawing.Size(112, 24);
            this.TbsGravar.Text = "&Gravar e Fechar";
            this.TbsGravar.Click += new System.EventHandler(this.TbsGravar_Click);
            // 
            // TbsCancelar
            // 
            this.TbsCancelar.Image = ((System.Drawing.Image)(resources.GetObject("TbsCancelar.Image")));
            this.TbsCancelar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TbsCancelar.Name = "TbsCancelar";
            this.TbsCancelar.Size = new System.Drawing.Size(124, 24);
            this.TbsCancelar.Text = "&Cancelar e Fechar";
            this.TbsCancelar.Click += new System.EventHandler(this.TbsCancelar_Click);
            // 
            // linearBarraSuperior1
            // 
            this.linearBarraSuperior1.Campo1BackColor = System.Drawing.Color.SteelBlue;
            this.linearBarraSuperior1.Campo1Descricao = " Diretório de Arquivo(s)";
            this.linearBarraSuperior1.Campo1Fonte = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linearBarraSuperior1.Campo1ForeColor = System.Drawing.Color.White;
            this.linearBarraSuperior1.Campo2Descricao = "                       ";
            this.linearBarraSuperior1.Campo2Fonte = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linearBarraSuperior1.Campo2ForeColor = System.Drawing.Color.White;
            this.linearBarraSuperior1.Location = new System.Drawing.Point(0, 30);
            this.linearBarraSuperior1.Name = "linearBarraSuperior1";
            this.linearBarraSuperior1.Size = new System.Drawing.Size(551, 18);
            this.linearBarraSuperior1.TabIndex = 100015;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this.cboTipoDiretorio);
            this.groupBox4.Controls.Add(this.btnSeleciona);
            this.groupBox4.Controls.Add(this.txtDiretorio);
            this.groupBox4.Controls.Add(this.lblDescricao);
            this.groupBox4.Location = new System.Drawing.Point(2, 44);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(547, 56);
            this.groupBox4.TabIndex = 100016;
            this.groupBox4.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(436, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Tipo diretório";
            // 
            // cboTipoDiretorio
            // 
            this.cboTipoDiretorio.FormattingEnabled = true;
            this.cboTipoDiretorio.Location = new System.Drawing.Point(439, 28);
            this.cboTipoDiretorio.Name = "cboTipoDiretorio";
            this.cboTipoDiretorio.Size = new System.Drawing.Size(101, 21);
            this.cboTipoDiretorio.TabIndex = 1;
            // 
            // btnSeleciona
            // 
            this.btnSeleciona.Location = new System.Drawing.Point(405, 27);
            this.btnSeleciona.Name = "btnSeleciona";
            this.btnSeleciona.Size = new System.Drawing.Size(28, 22);
            this.btnSeleciona.TabIndex = 4;
            this.btnSeleciona.Text = "...";
            this.btnSeleciona.UseVisualStyleBackColor = true;
            this.btnSeleciona.Click += new System.EventHandler(this.btnSeleciona_Click);
            // 
            // txtDiretorio
            // 
            this.txtDiretorio.Location = new System.Drawing.Point(6, 28);
            this.txtDiretorio.Name = "txtDiretorio";
            this.txtDiretorio.Size = new System.Drawing.Size(399, 20);
            this.txtDiretorio.TabIndex = 0;
            // 
            // lblDescricao
            // 
            this.lblDescricao.AutoSize = true;
            this.lblDescricao.Location = new System.Drawing.Point(6, 11);
            this.lblDescricao.Name = "lblDescricao";
            this.lblDescricao.Size = new System.Drawing.Size(91, 13);
            this.lblDescricao.TabIndex = 2;
            this.lblDescricao.Text = "Informe o diretório";
            // 
            // FrmDiretoriosIntegracaoArquivosAdd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(551, 102);
            this.Controls.Add(this.Toolbar);
            this.Controls.Add(this.linearBarraSuperior1);
            this.Controls.Add(this.groupBox4);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDiretoriosIntegracaoArquivosAdd";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Diretório de Arquivo(s)";
            this.Load += new System.EventHandler(this.FrmDiretoriosIntegracaoArquivosAdd_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmDiretoriosIntegracaoArquivosAdd_KeyDown);
            this.Toolbar.ResumeLayout(false);
            this.Toolbar.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip Toolbar;
        private System.Windows.Forms.ToolStripButton TbsGravar;
        private System.Windows.Forms.ToolStripButton TbsCancelar;
        private Linear.Controles.Net.SelecaoDados.LinearBarraSuperior linearBarraSuperior1;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button btnSeleciona;
        private System.Windows.Forms.TextBox txtDiretorio;
        private System.Windows.Forms.Label lblDescricao;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboTipoDiretorio;
    }
}
