namespace ElriLia.Net.Forms
{
    partial class FrmMonitorArquivosIntegracao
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMonitorArquivosIntegracao));
            this.Toolbar = new System.Windows.Forms.ToolStrip();
            this.TbsPrimeiro_Registro = new System.Windows.Forms.ToolStripButton();
            this.TbsRegistro_Anterior = new System.Windows.Forms.ToolStripButton();
            this.tbsRegistros = new System.Windows.Forms.ToolStripLabel();
            this.TbsProximo_Registro = new System.Windows.Forms.ToolStripButton();
            this.TbsUltimo_Registro = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolParametros = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.TbsSair = new System.Windows.Forms.ToolStripButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cboExibir = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtIntegracao = new Linear.Controles.Net.SelecaoDados.LinearSelecaoDadosSimples();
            this.txtFim = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cboExibicao = new System.Windows.Forms.ComboBox();
            this.btnFiltrar = new System.Windows.Forms.Button();
            this.txtInicio = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.linearBarraSuperior1 = new Linear.Controles.Net.SelecaoDados.LinearBarraSuperior();
            this.DBGrid1 = new System.Windows.Forms.DataGridView();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusStatusFilaEtiqueta = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolDataHoraAtualizacao = new System.Windows.Forms.ToolStripStatusLabel();
            this.ToolCadastroIntegracao = new System.Windows.Forms.ToolStripButton();
            this.Toolbar.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DBGrid1)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Toolbar
            // 
            this.Toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TbsPrimeiro_Registro,
            this.TbsRegistro_Anterior,
            this.tbsRegistros,
            this.TbsProximo_Registro,
            this.TbsUltimo_Registro,
            this.toolStripSeparator2,
            this.ToolCadastroIntegracao,
            this.ToolParametros,
            this.toolStripSeparator1,
            this.TbsSair});
            this.Toolbar.Location = new System.Drawing.Point(0, 0);
            this.Toolbar.Name = "Toolbar";
            this.Toolbar.Size = new System.Drawing.Size(1043, 25);
            this.Toolbar.TabIndex = 100009;
            this.Toolbar.Text = "toolStrip1";
            // 
            // TbsPrimeiro_Registro
            // 
            this.TbsPrimeiro_Registro.Image = ((System.Drawing.Image)(resources.GetObject("TbsPrimeiro_Registro.Image")));
            this.TbsPrimeiro_Registro.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TbsPrimeiro_Registro.Name = "TbsPrimeiro_Registro";
            this.TbsPrimeiro_Registro.Size = new System.Drawing.Size(23, 22);
            this.TbsPrimeiro_Registro.ToolTipText = "Primeiro Registro";
            this.TbsPrimeiro_Registro.Click += new System.EventHandler(this.TbsPrimeiro_Registro_Click);
            // 
            // TbsRegistro_Anterior
            // 
            this.TbsRegistro_Anterior.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TbsRegistro_Anterior.Image = ((System.Drawing.Image)(resources.GetObject("TbsRegistro_Anterior.Image")));
            this.TbsRegistro_Anterior.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TbsRegistro_Anterior.Name = "TbsRegistro_Anterior";
            this.TbsRegistro_Anterior.Size = new System.Drawing.Size(23, 22);
            this.TbsRegistro_Anterior.ToolTipText = "Registro Anterior";
            this.TbsRegistro_Anterior.Click += new System.EventHandler(this.TbsRegistro_Anterior_Click);
            // 
            // tbsRegistros
            // 
            this.tbsRegistros.Name = "tbsRegistros";
            this.tbsRegistros.Size = new System.Drawing.Size(87, 22);
            this.tbsRegistros.Text = "Registro: 0 de 0";
            // 
            // TbsProximo_Registro
            // 
            this.TbsProximo_Registro.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TbsProximo_Registro.Image = ((System.Drawing.Image)(resources.GetObject("TbsProximo_Registro.Image")));
            this.TbsProximo_Registro.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TbsProximo_Registro.Name = "TbsProximo_Registro";
            this.TbsProximo_Registro.Size = new System.Drawing.Size(23, 22);
            this.TbsProximo_Registro.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.TbsProximo_Registro.ToolTipText = "Próximo Registro";
            this.TbsProximo_Registro.Click += new System.EventHandler(this.TbsProximo_Registro_Click);
            // 
            // TbsUltimo_Registro
            // 
            this.TbsUltimo_Registro.Image = ((System.Drawing.Image)(resources.GetObject("TbsUltimo_Registro.Image")));
            this.TbsUltimo_Registro.Name = "TbsUltimo_Registro";
            this.TbsUltimo_Registro.Size = new System.Drawing.Size(23, 22);
            this.TbsUltimo_Registro.ToolTipText = "Último Registro";
            this.TbsUltimo_Registro.Click += new System.EventHandler(this.TbsUltimo_Registro_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // ToolParametros
            // 
            this.ToolParametros.Image = global::ElriLia.Net.Properties.Resources.arquivos;
            this.ToolParametros.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolParametros.Name = "ToolParametros";
            this.ToolParametros.Size = new System.Drawing.Size(145, 22);
            this.ToolParametros.Text = "Diretório(s) Integração";
            this.ToolParametros.Click += new System.EventHandler(this.ToolParametros_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // TbsSair
            // 
            this.TbsSair.Image = ((System.Drawing.Image)(resources.GetObject("TbsSair.Image")));
            this.TbsSair.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TbsSair.Name = "TbsSair";
            this.TbsSair.Size = new System.Drawing.Size(46, 22);
            this.TbsSair.Text = "Sair";
            this.TbsSair.Click += new System.EventHandler(this.TbsSair_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.cboExibir);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txtIntegracao);
            this.groupBox1.Controls.Add(this.txtFim);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cboExibicao);
            this.groupBox1.Controls.Add(this.btnFiltrar);
            this.groupBox1.Controls.Add(this.txtInicio);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(1, 42);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1040, 64);
            this.groupBox1.TabIndex = 100008;
            this.groupBox1.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(399, 18);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(85, 13);
            this.label5.TabIndex = 100013;
            this.label5.Text = "Exibir Registro(s)";
            // 
            // cboExibir
            // 
            this.cboExibir.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboExibir.FormattingEnabled = true;
            this.cboExibir.Location = new System.Drawing.Point(402, 35);
            this.cboExibir.Name = "cboExibir";
            this.cboExibir.Size = new System.Drawing.Size(101, 21);
            this.cboExibir.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(506, 18);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(58, 13);
            this.label4.TabIndex = 100011;
            this.label4.Text = "Integração";
            // 
            // txtIntegracao
            // 
            this.txtIntegracao.CampoCodigo = null;
            this.txtIntegracao.CampoDescricao = null;
            this.txtIntegracao.CampoRetornoIdCasasDecimais = 6;
            this.txtIntegracao.CampoTabela = null;
            this.txtIntegracao.CriterioQuery = null;
            this.txtIntegracao.Location = new System.Drawing.Point(509, 34);
            this.txtIntegracao.Name = "txtIntegracao";
            this.txtIntegracao.Size = new System.Drawing.Size(451, 21);
            this.txtIntegracao.TabIndex = 4;
            // 
            // txtFim
            // 
            this.txtFim.CustomFormat = "dd/MM/yy HH:mm";
            this.txtFim.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txtFim.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.txtFim.Location = new System.Drawing.Point(158, 34);
            this.txtFim.Name = "txtFim";
            this.txtFim.Size = new System.Drawing.Size(127, 21);
            this.txtFim.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(139, 37);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(13, 13);
            this.label3.TabIndex = 100009;
            this.label3.Text = "a";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(292, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 13);
            this.label2.TabIndex = 100008;
            this.label2.Text = "Tipo Envio";
            // 
            // cboExibicao
            // 
            this.cboExibicao.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboExibicao.FormattingEnabled = true;
            this.cboExibicao.Location = new System.Drawing.Point(295, 34);
            this.cboExibicao.Name = "cboExibicao";
            this.cboExibicao.Size = new System.Drawing.Size(101, 21);
            this.cboExibicao.TabIndex = 2;
            // 
            // btnFiltrar
            // 
            this.btnFiltrar.Location = new System.Drawing.Point(966, 34);
            this.btnFiltrar.Name = "btnFiltrar";
            this.btnFiltrar.Size = new System.Drawing.Size(62, 21);
            this.btnFiltrar.TabIndex = 5;
            this.btnFiltrar.Text = "[F5] &Filtrar";
            this.btnFiltrar.UseVisualStyleBackColor = true;
            this.btnFiltrar.Click += new System.EventHandler(this.btnFiltrar_Click);
            // 
            // txtInicio
            // 
            this.txtInicio.CustomFormat = "dd/MM/yy HH:mm";
            this.txtInicio.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txtInicio.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.txtInicio.Location = new System.Drawing.Point(6, 34);
            this.txtInicio.Name = "txtInicio";
            this.txtInicio.Size = new System.Drawing.Size(127, 21);
            this.txtInicio.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(30, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Data";
            // 
            // linearBarraSuperior1
            // 
            this.linearBarraSuperior1.Campo1BackColor = System.Drawing.Color.SteelBlue;
            this.linearBarraSuperior1.Campo1Descricao = " Painel de arquivos de Integração";
            this.linearBarraSuperior1.Campo1Fonte = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.linearBarraSuperior1.Campo1ForeColor = System.Drawing.Color.White;
            this.linearBarraSuperior1.Campo2Descricao = "  ";
            this.linearBarraSuperior1.Campo2Fonte = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.linearBarraSuperior1.Campo2ForeColor = System.Drawing.Color.White;
            this.linearBarraSuperior1.Location = new System.Drawing.Point(0, 28);
            this.linearBarraSuperior1.Name = "linearBarraSuperior1";
            this.linearBarraSuperior1.Size = new System.Drawing.Size(1043, 18);
            this.linearBarraSuperior1.TabIndex = 100010;
            // 
            // DBGrid1
            // 
            this.DBGrid1.AllowUserToAddRows = false;
            this.DBGrid1.AllowUserToResizeRows = false;
            this.DBGrid1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.DBGrid1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.DBGrid1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DBGrid1.Location = new System.Drawing.Point(0, 112);
            this.DBGrid1.MultiSelect = false;
            this.DBGrid1.Name = "DBGrid1";
            this.DBGrid1.ReadOnly = true;
            this.DBGrid1.RowHeadersVisible = false;
            this.DBGrid1.RowTemplate.ReadOnly = true;
            this.DBGrid1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DBGrid1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.DBGrid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DBGrid1.Size = new System.Drawing.Size(1043, 480);
            this.DBGrid1.TabIndex = 100011;
            this.DBGrid1.TabStop = false;
            this.DBGrid1.SelectionChanged += new System.EventHandler(this.DBGrid1_SelectionChanged);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusStatusFilaEtiqueta,
            this.toolDataHoraAtualizacao});
            this.statusStrip1.Location = new System.Drawing.Point(0, 596);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1043, 22);
            this.statusStrip1.TabIndex = 100012;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // statusStatusFilaEtiqueta
            // 
            this.statusStatusFilaEtiqueta.Name = "statusStatusFilaEtiqueta";
            this.statusStatusFilaEtiqueta.Size = new System.Drawing.Size(0, 17);
            // 
            // toolDataHoraAtualizacao
            // 
            this.toolDataHoraAtualizacao.Name = "toolDataHoraAtualizacao";
            this.toolDataHoraAtualizacao.Size = new System.Drawing.Size(0, 17);
            // 
            // ToolCadastroIntegracao
            // 
            this.ToolCadastroIntegracao.Image = ((System.Drawing.Image)(resources.GetObject("ToolCadastroIntegracao.Image")));
            this.ToolCadastroIntegracao.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolCadastroIntegracao.Name = "ToolCadastroIntegracao";
            this.ToolCadastroIntegracao.Size = new System.Drawing.Size(205, 22);
            this.ToolCadastroIntegracao.Text = "Cadastro Integração de arquivo(s)";
            this.ToolCadastroIntegracao.Click += new System.EventHandler(this.ToolCadastroIntegracao_Click);
            // 
            // FrmMonitorArquivosIntegracao
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1043, 618);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.DBGrid1);
            this.Controls.Add(this.linearBarraSuperior1);
            this.Controls.Add(this.Toolbar);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMonitorArquivosIntegracao";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Painel de arquivos de Integração";
            this.Load += new System.EventHandler(this.FrmMonitorArquivosIntegracao_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmMonitorArquivosIntegracao_KeyDown);
            this.Toolbar.ResumeLayout(false);
            this.Toolbar.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DBGrid1)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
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
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton TbsSair;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DateTimePicker txtFim;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cboExibicao;
        private System.Windows.Forms.Button btnFiltrar;
        private System.Windows.Forms.DateTimePicker txtInicio;
        private System.Windows.Forms.Label label1;
        private Linear.Controles.Net.SelecaoDados.LinearBarraSuperior linearBarraSuperior1;
        private System.Windows.Forms.Label label4;
        private Linear.Controles.Net.SelecaoDados.LinearSelecaoDadosSimples txtIntegracao;
        private System.Windows.Forms.DataGridView DBGrid1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cboExibir;
        private System.Windows.Forms.ToolStripButton ToolParametros;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel statusStatusFilaEtiqueta;
        public System.Windows.Forms.ToolStripStatusLabel toolDataHoraAtualizacao;
        private System.Windows.Forms.ToolStripButton ToolCadastroIntegracao;
    }
}
