namespace ElriLia.Net.Forms
{
    partial class FrmCadastroIntegracaoArquivos
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCadastroIntegracaoArquivos));
            this.Toolbar = new System.Windows.Forms.ToolStrip();
            this.TbsPrimeiro_Registro = new System.Windows.Forms.ToolStripButton();
            this.TbsRegistro_Anterior = new System.Windows.Forms.ToolStripButton();
            this.tbsRegistros = new System.Windows.Forms.ToolStripLabel();
            this.TbsProximo_Registro = new System.Windows.Forms.ToolStripButton();
            this.TbsUltimo_Registro = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.TbsIncluir = new System.Windows.Forms.ToolStripButton();
            this.TbsAlterar = new System.Windows.Forms.ToolStripButton();
            this.TbsGravar = new System.Windows.Forms.ToolStripButton();
            this.TbsCancelar = new System.Windows.Forms.ToolStripButton();
            this.ToolPesquisar = new System.Windows.Forms.ToolStripButton();
            this.TbsExcluir = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.TbsSair = new System.Windows.Forms.ToolStripButton();
            this.toolInfo = new System.Windows.Forms.ToolStripLabel();
            this.DBGrid1 = new System.Windows.Forms.DataGridView();
            this.linearBarraSuperior1 = new Linear.Controles.Net.SelecaoDados.LinearBarraSuperior();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtDescricao = new System.Windows.Forms.TextBox();
            this.txtExtensao = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.chAtivo = new System.Windows.Forms.CheckBox();
            this.Toolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DBGrid1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Toolbar
            // 
            this.Toolbar.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.Toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TbsPrimeiro_Registro,
            this.TbsRegistro_Anterior,
            this.tbsRegistros,
            this.TbsProximo_Registro,
            this.TbsUltimo_Registro,
            this.toolStripSeparator2,
            this.TbsIncluir,
            this.TbsAlterar,
            this.TbsGravar,
            this.TbsCancelar,
            this.ToolPesquisar,
            this.TbsExcluir,
            this.toolStripSeparator1,
            this.TbsSair,
            this.toolInfo});
            this.Toolbar.Location = new System.Drawing.Point(0, 0);
            this.Toolbar.Name = "Toolbar";
            this.Toolbar.Size = new System.Drawing.Size(716, 27);
            this.Toolbar.TabIndex = 100014;
            // 
            // TbsPrimeiro_Registro
            // 
            this.TbsPrimeiro_Registro.Image = ((System.Drawing.Image)(resources.GetObject("TbsPrimeiro_Registro.Image")));
            this.TbsPrimeiro_Registro.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TbsPrimeiro_Registro.Name = "TbsPrimeiro_Registro";
            this.TbsPrimeiro_Registro.Size = new System.Drawing.Size(24, 24);
            this.TbsPrimeiro_Registro.ToolTipText = "Primeiro Registro";
            this.TbsPrimeiro_Registro.Click += new System.EventHandler(this.TbsPrimeiro_Registro_Click);
            // 
            // TbsRegistro_Anterior
            // 
            this.TbsRegistro_Anterior.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TbsRegistro_Anterior.Image = ((System.Drawing.Image)(resources.GetObject("TbsRegistro_Anterior.Image")));
            this.TbsRegistro_Anterior.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TbsRegistro_Anterior.Name = "TbsRegistro_Anterior";
            this.TbsRegistro_Anterior.Size = new System.Drawing.Size(24, 24);
            this.TbsRegistro_Anterior.ToolTipText = "Registro Anterior";
            this.TbsRegistro_Anterior.Click += new System.EventHandler(this.TbsRegistro_Anterior_Click);
            // 
            // tbsRegistros
            // 
            this.tbsRegistros.Name = "tbsRegistros";
            this.tbsRegistros.Size = new System.Drawing.Size(87, 24);
            this.tbsRegistros.Text = "Registro: 0 de 0";
            // 
            // TbsProximo_Registro
            // 
            this.TbsProximo_Registro.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TbsProximo_Registro.Image = ((System.Drawing.Image)(resources.GetObject("TbsProximo_Registro.Image")));
            this.TbsProximo_Registro.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TbsProximo_Registro.Name = "TbsProximo_Registro";
            this.TbsProximo_Registro.Size = new System.Drawing.Size(24, 24);
            this.TbsProximo_Registro.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.TbsProximo_Registro.ToolTipText = "Próximo Registro";
            this.TbsProximo_Registro.Click += new System.EventHandler(this.TbsProximo_Registro_Click);
            // 
            // TbsUltimo_Registro
            // 
            this.TbsUltimo_Registro.Image = ((System.Drawing.Image)(resources.GetObject("TbsUltimo_Registro.Image")));
            this.TbsUltimo_Registro.Name = "TbsUltimo_Registro";
            this.TbsUltimo_Registro.Size = new System.Drawing.Size(24, 24);
            this.TbsUltimo_Registro.ToolTipText = "Último Registro";
            this.TbsUltimo_Registro.Click += new System.EventHandler(this.TbsUltimo_Registro_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 27);
            // 
            // TbsIncluir
            // 
            this.TbsIncluir.Image = ((System.Drawing.Image)(resources.GetObject("TbsIncluir.Image")));
            this.TbsIncluir.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TbsIncluir.Name = "TbsIncluir";
            this.TbsIncluir.Size = new System.Drawing.Size(64, 24);
            this.TbsIncluir.Text = "&Incluir";
            this.TbsIncluir.ToolTipText = "Incluir ( Control + I )";
            this.TbsIncluir.Click += new System.EventHandler(this.TbsIncluir_Click);
            // 
            // TbsAlterar
            // 
            this.TbsAlterar.Image = ((System.Drawing.Image)(resources.GetObject("TbsAlterar.Image")));
            this.TbsAlterar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TbsAlterar.Name = "TbsAlterar";
            this.TbsAlterar.Size = new System.Drawing.Size(66, 24);
            this.TbsAlterar.Text = "&Alterar";
            this.TbsAlterar.ToolTipText = "Alterar ( Control + A )";
            this.TbsAlterar.Click += new System.EventHandler(this.TbsAlterar_Click);
            // 
            // TbsGravar
            // 
            this.TbsGravar.Enabled = false;
            this.TbsGravar.Image = ((System.Drawing.Image)(resources.GetObject("TbsGravar.Image")));
            this.TbsGravar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TbsGravar.Name = "TbsGravar";
            this.TbsGravar.Size = new System.Drawing.Size(65, 24);
            this.TbsGravar.Text = "&Gravar";
            this.TbsGravar.ToolTipText = "Gravar ( Control + G )";
            this.TbsGravar.Click += new System.EventHandler(this.TbsGravar_Click);
            // 
            // TbsCancelar
            // 
            this.TbsCancelar.Enabled = false;
            this.TbsCancelar.Image = ((System.Drawing.Image)(resources.GetObject("TbsCancelar.Image")));
            this.TbsCancelar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TbsCancelar.Name = "TbsCancelar";
            this.TbsCancelar.Size = new System.Drawing.Size(77, 24);
            this.TbsCancelar.Text = "&Cancelar";
            this.TbsCancelar.ToolTipText = "Cancelar ( Control +C )";
            this.TbsCancelar.Click += new System.EventHandler(this.TbsCancelar_Click);
            // 
            // ToolPesquisar
            // 
            this.ToolPesquisar.Image = ((System.Drawing.Image)(resources.GetObject("ToolPesquisar.Image")));
            this.ToolPesquisar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolPesquisar.Name = "ToolPesquisar";
            this.ToolPesquisar.Size = new System.Drawing.Size(81, 24);
            this.ToolPesquisar.Text = "&Pesquisar";
            this.ToolPesquisar.ToolTipText = "Pesquisar ( Control + P )";
            this.ToolPesquisar.Click += new System.EventHandler(this.ToolPesquisar_Click);
            // 
            // TbsExcluir
            // 
            this.TbsExcluir.Image = ((System.Drawing.Image)(resources.GetObject("TbsExcluir.Image")));
            this.TbsExcluir.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TbsExcluir.Name = "TbsExcluir";
            this.TbsExcluir.Size = new System.Drawing.Size(66, 24);
            this.TbsExcluir.Text = "E&xcluir";
            this.TbsExcluir.ToolTipText = "Excluir ( Control + X )";
            this.TbsExcluir.Click += new System.EventHandler(this.TbsExcluir_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // TbsSair
            // 
            this.TbsSair.Image = ((System.Drawing.Image)(resources.GetObject("TbsSair.Image")));
            this.TbsSair.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TbsSair.Name = "TbsSair";
            this.TbsSair.Size = new System.Drawing.Size(50, 24);
            this.TbsSair.Text = "&Sair";
            this.TbsSair.ToolTipText = "Excluir ( ESC )";
            this.TbsSair.Click += new System.EventHandler(this.TbsSair_Click);
            // 
            // toolInfo
            // 
            this.toolInfo.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolInfo.ForeColor = System.Drawing.Color.Red;
            this.toolInfo.IsLink = true;
            this.toolInfo.LinkColor = System.Drawing.Color.Red;
            this.toolInfo.Name = "toolInfo";
            this.toolInfo.Size = new System.Drawing.Size(146, 15);
            this.toolInfo.Text = "Atenção!!! Não Habilitado";
            this.toolInfo.Visible = false;
            // 
            // DBGrid1
            // 
            this.DBGrid1.AllowUserToAddRows = false;
            this.DBGrid1.AllowUserToResizeRows = false;
            this.DBGrid1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.DBGrid1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.DBGrid1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DBGrid1.Location = new System.Drawing.Point(1, 49);
            this.DBGrid1.MultiSelect = false;
            this.DBGrid1.Name = "DBGrid1";
            this.DBGrid1.ReadOnly = true;
            this.DBGrid1.RowHeadersVisible = false;
            this.DBGrid1.RowTemplate.ReadOnly = true;
            this.DBGrid1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DBGrid1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.DBGrid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DBGrid1.Size = new System.Drawing.Size(714, 324);
            this.DBGrid1.SelectionChanged += new System.EventHandler(this.DBGrid1_SelectionChanged);
            this.DBGrid1.TabIndex = 100013;
            this.DBGrid1.TabStop = false;
            // 
            // linearBarraSuperior1
            // 
            this.linearBarraSuperior1.Campo1BackColor = System.Drawing.Color.SteelBlue;
            this.linearBarraSuperior1.Campo1Descricao = " Cadastro de integrações de arquivos";
            this.linearBarraSuperior1.Campo1Fonte = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linearBarraSuperior1.Campo1ForeColor = System.Drawing.Color.White;
            this.linearBarraSuperior1.Campo2Descricao = "                               ";
            this.linearBarraSuperior1.Campo2Fonte = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linearBarraSuperior1.Campo2ForeColor = System.Drawing.Color.White;
            this.linearBarraSuperior1.Location = new System.Drawing.Point(0, 30);
            this.linearBarraSuperior1.Name = "linearBarraSuperior1";
            this.linearBarraSuperior1.Size = new System.Drawing.Size(716, 18);
            this.linearBarraSuperior1.TabIndex = 100012;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chAtivo);
            this.groupBox1.Controls.Add(this.txtExtensao);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtDescricao);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox1.Enabled = false;
            this.groupBox1.Location = new System.Drawing.Point(0, 375);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(716, 61);
            this.groupBox1.TabIndex = 100015;
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Descrição";
            // 
            // txtDescricao
            // 
            this.txtDescricao.Location = new System.Drawing.Point(13, 32);
            this.txtDescricao.MaxLength = 100;
            this.txtDescricao.Name = "txtDescricao";
            this.txtDescricao.Size = new System.Drawing.Size(434, 20);
            this.txtDescricao.TabIndex = 1;
            // 
            // txtExtensao
            // 
            this.txtExtensao.Location = new System.Drawing.Point(453, 32);
            this.txtExtensao.MaxLength = 100;
            this.txtExtensao.Name = "txtExtensao";
            this.txtExtensao.Size = new System.Drawing.Size(194, 20);
            this.txtExtensao.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(450, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(203, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Extensões separados por \';\' ex: txt;xml;pdf";
            // 
            // chAtivo
            // 
            this.chAtivo.AutoSize = true;
            this.chAtivo.Location = new System.Drawing.Point(653, 32);
            this.chAtivo.Name = "chAtivo";
            this.chAtivo.Size = new System.Drawing.Size(50, 17);
            this.chAtivo.TabIndex = 4;
            this.chAtivo.Text = "Ativo";
            this.chAtivo.UseVisualStyleBackColor = true;
            // 
            // FrmCadastroIntegracaoArquivos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(716, 436);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.Toolbar);
            this.Controls.Add(this.DBGrid1);
            this.Controls.Add(this.linearBarraSuperior1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCadastroIntegracaoArquivos";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Cadastro de integrações de arquivos";
            this.Load += new System.EventHandler(this.FrmCadastroIntegracaoArquivos_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmCadastroIntegracaoArquivos_KeyDown);
            this.Toolbar.ResumeLayout(false);
            this.Toolbar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DBGrid1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.ToolStrip Toolbar;
        private System.Windows.Forms.ToolStripButton TbsPrimeiro_Registro;
        private System.Windows.Forms.ToolStripButton TbsRegistro_Anterior;
        private System.Windows.Forms.ToolStripLabel tbsRegistros;
        private System.Windows.Forms.ToolStripButton TbsProximo_Registro;
        private System.Windows.Forms.ToolStripButton TbsUltimo_Registro;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton TbsIncluir;
        private System.Windows.Forms.ToolStripButton TbsAlterar;
        private System.Windows.Forms.ToolStripButton TbsGravar;
        private System.Windows.Forms.ToolStripButton TbsCancelar;
        private System.Windows.Forms.ToolStripButton ToolPesquisar;
        private System.Windows.Forms.ToolStripButton TbsExcluir;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton TbsSair;
        private System.Windows.Forms.ToolStripLabel toolInfo;
        private System.Windows.Forms.DataGridView DBGrid1;
        private Linear.Controles.Net.SelecaoDados.LinearBarraSuperior linearBarraSuperior1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtDescricao;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtExtensao;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chAtivo;
    }
}
