namespace ElriLia.Net.Forms
{
    partial class FrmDiretoriosIntegracaoArquivos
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDiretoriosIntegracaoArquivos));
            this.linearBarraSuperior1 = new Linear.Controles.Net.SelecaoDados.LinearBarraSuperior();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chAtivo = new System.Windows.Forms.CheckBox();
            this.txtIntegracao = new Linear.Controles.Net.SelecaoDados.LinearSelecaoDadosSimples();
            this.groupOrigem = new System.Windows.Forms.GroupBox();
            this.linearBarraSuperior3 = new Linear.Controles.Net.SelecaoDados.LinearBarraSuperior();
            this.Toolbar1 = new System.Windows.Forms.ToolStrip();
            this.TbsIncluir1 = new System.Windows.Forms.ToolStripButton();
            this.TbsAlterar1 = new System.Windows.Forms.ToolStripButton();
            this.TbsExcluir1 = new System.Windows.Forms.ToolStripButton();
            this.DBGrid2 = new System.Windows.Forms.DataGridView();
            this.DBGrid1 = new System.Windows.Forms.DataGridView();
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
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.groupBox1.SuspendLayout();
            this.groupOrigem.SuspendLayout();
            this.Toolbar1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DBGrid2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DBGrid1)).BeginInit();
            this.Toolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // linearBarraSuperior1
            // 
            this.linearBarraSuperior1.Campo1BackColor = System.Drawing.Color.SteelBlue;
            this.linearBarraSuperior1.Campo1Descricao = " Integração de Arquivo(s) - Diretórios";
            this.linearBarraSuperior1.Campo1Fonte = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linearBarraSuperior1.Campo1ForeColor = System.Drawing.Color.White;
            this.linearBarraSuperior1.Campo2Descricao = "                               ";
            this.linearBarraSuperior1.Campo2Fonte = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linearBarraSuperior1.Campo2ForeColor = System.Drawing.Color.White;
            this.linearBarraSuperior1.Location = new System.Drawing.Point(0, 30);
            this.linearBarraSuperior1.Name = "linearBarraSuperior1";
            this.linearBarraSuperior1.Size = new System.Drawing.Size(716, 18);
            this.linearBarraSuperior1.TabIndex = 79;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.linkLabel1);
            this.groupBox1.Controls.Add(this.chAtivo);
            this.groupBox1.Controls.Add(this.txtIntegracao);
            this.groupBox1.Enabled = false;
            this.groupBox1.Location = new System.Drawing.Point(2, 168);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(712, 55);
            this.groupBox1.TabIndex = 80;
            this.groupBox1.TabStop = false;
            // 
            // chAtivo
            // 
            this.chAtivo.AutoSize = true;
            this.chAtivo.Location = new System.Drawing.Point(655, 27);
            this.chAtivo.Name = "chAtivo";
            this.chAtivo.Size = new System.Drawing.Size(50, 17);
            this.chAtivo.TabIndex = 1;
            this.chAtivo.Text = "Ativo";
            this.chAtivo.UseVisualStyleBackColor = true;
            // 
            // txtIntegracao
            // 
            this.txtIntegracao.CampoCodigo = null;
            this.txtIntegracao.CampoDescricao = null;
            this.txtIntegracao.CampoRetornoIdCasasDecimais = 6;
            this.txtIntegracao.CampoTabela = null;
            this.txtIntegracao.CriterioQuery = null;
            this.txtIntegracao.Location = new System.Drawing.Point(6, 27);
            this.txtIntegracao.Name = "txtIntegracao";
            this.txtIntegracao.Size = new System.Drawing.Size(643, 21);
            this.txtIntegracao.TabIndex = 0;
            // 
            // groupOrigem
            // 
            this.groupOrigem.Controls.Add(this.linearBarraSuperior3);
            this.groupOrigem.Controls.Add(this.Toolbar1);
            this.groupOrigem.Controls.Add(this.DBGrid2);
            this.groupOrigem.Location = new System.Drawing.Point(3, 225);
            this.groupOrigem.Name = "groupOrigem";
            this.groupOrigem.Size = new System.Drawing.Size(711, 209);
            this.groupOrigem.TabIndex = 81;
            this.groupOrigem.TabStop = false;
            // 
            // linearBarraSuperior3
            // 
            this.linearBarraSuperior3.Campo1BackColor = System.Drawing.Color.SteelBlue;
            this.linearBarraSuperior3.Campo1Descricao = " Diretório do(s) arquivo(s)";
            this.linearBarraSuperior3.Campo1Fonte = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linearBarraSuperior3.Campo1ForeColor = System.Drawing.Color.White;
            this.linearBarraSuperior3.Campo2Descricao = "                                ";
            this.linearBarraSuperior3.Campo2Fonte = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linearBarraSuperior3.Campo2ForeColor = System.Drawing.Color.White;
            this.linearBarraSuperior3.Location = new System.Drawing.Point(0, 2);
            this.linearBarraSuperior3.Name = "linearBarraSuperior3";
            this.linearBarraSuperior3.Size = new System.Drawing.Size(712, 18);
            this.linearBarraSuperior3.TabIndex = 100014;
            // 
            // Toolbar1
            // 
            this.Toolbar1.Dock = System.Windows.Forms.DockStyle.None;
            this.Toolbar1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.Toolbar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TbsIncluir1,
            this.TbsAlterar1,
            this.TbsExcluir1});
            this.Toolbar1.Location = new System.Drawing.Point(3, 21);
            this.Toolbar1.Name = "Toolbar1";
            this.Toolbar1.Size = new System.Drawing.Size(208, 27);
            this.Toolbar1.TabIndex = 100011;
            this.Toolbar1.Text = "toolStrip1";
            // 
            // TbsIncluir1
            // 
            this.TbsIncluir1.Enabled = false;
            this.TbsIncluir1.Image = ((System.Drawing.Image)(resources.GetObject("TbsIncluir1.Image")));
            this.TbsIncluir1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TbsIncluir1.Name = "TbsIncluir1";
            this.TbsIncluir1.Size = new System.Drawing.Size(64, 24);
            this.TbsIncluir1.Text = "Incluir";
            this.TbsIncluir1.Click += new System.EventHandler(this.TbsIncluir1_Click);
            // 
            // TbsAlterar1
            // 
            this.TbsAlterar1.Enabled = false;
            this.TbsAlterar1.Image = ((System.Drawing.Image)(resources.GetObject("TbsAlterar1.Image")));
            this.TbsAlterar1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TbsAlterar1.Name = "TbsAlterar1";
            this.TbsAlterar1.Size = new System.Drawing.Size(66, 24);
            this.TbsAlterar1.Text = "Alterar";
            this.TbsAlterar1.Click += new System.EventHandler(this.TbsAlterar1_Click);
            // 
            // TbsExcluir1
            // 
            this.TbsExcluir1.Enabled = false;
            this.TbsExcluir1.Image = ((System.Drawing.Image)(resources.GetObject("TbsExcluir1.Image")));
            this.TbsExcluir1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TbsExcluir1.Name = "TbsExcluir1";
            this.TbsExcluir1.Size = new System.Drawing.Size(66, 24);
            this.TbsExcluir1.Text = "Excluir";
            this.TbsExcluir1.Click += new System.EventHandler(this.TbsExcluir1_Click);
            // 
            // DBGrid2
            // 
            this.DBGrid2.AllowUserToAddRows = false;
            this.DBGrid2.AllowUserToResizeRows = false;
            this.DBGrid2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.DBGrid2.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.DBGrid2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DBGrid2.Location = new System.Drawing.Point(7, 51);
            this.DBGrid2.MultiSelect = false;
            this.DBGrid2.Name = "DBGrid2";
            this.DBGrid2.ReadOnly = true;
            this.DBGrid2.RowHeadersVisible = false;
            this.DBGrid2.RowTemplate.ReadOnly = true;
            this.DBGrid2.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DBGrid2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.DBGrid2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DBGrid2.Size = new System.Drawing.Size(699, 153);
            this.DBGrid2.TabIndex = 100010;
            this.DBGrid2.TabStop = false;
            // 
            // DBGrid1
            // 
            this.DBGrid1.AllowUserToAddRows = false;
            this.DBGrid1.AllowUserToResizeRows = false;
            this.DBGrid1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.DBGrid1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.DBGrid1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DBGrid1.Location = new System.Drawing.Point(1, 50);
            this.DBGrid1.MultiSelect = false;
            this.DBGrid1.Name = "DBGrid1";
            this.DBGrid1.ReadOnly = true;
            this.DBGrid1.RowHeadersVisible = false;
            this.DBGrid1.RowTemplate.ReadOnly = true;
            this.DBGrid1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DBGrid1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.DBGrid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DBGrid1.Size = new System.Drawing.Size(714, 120);
            this.DBGrid1.TabIndex = 100010;
            this.DBGrid1.TabStop = false;
            this.DBGrid1.SelectionChanged += new System.EventHandler(this.DBGrid1_SelectionChanged);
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
            this.Toolbar.TabIndex = 100011;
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
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(6, 9);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(58, 13);
            this.linkLabel1.TabIndex = 2;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Integração";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // FrmDiretoriosIntegracaoArquivos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(716, 436);
            this.Controls.Add(this.Toolbar);
            this.Controls.Add(this.DBGrid1);
            this.Controls.Add(this.groupOrigem);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.linearBarraSuperior1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDiretoriosIntegracaoArquivos";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Integração de Arquivo(s) - Diretórios";
            this.Load += new System.EventHandler(this.FrmDiretoriosIntegracaoArquivos_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmDiretoriosIntegracaoArquivos_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupOrigem.ResumeLayout(false);
            this.groupOrigem.PerformLayout();
            this.Toolbar1.ResumeLayout(false);
            this.Toolbar1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DBGrid2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DBGrid1)).EndInit();
            this.Toolbar.ResumeLayout(false);
            this.Toolbar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Linear.Controles.Net.SelecaoDados.LinearBarraSuperior linearBarraSuperior1;
        private System.Windows.Forms.GroupBox groupBox1;
        private Linear.Controles.Net.SelecaoDados.LinearSelecaoDadosSimples txtIntegracao;
        private System.Windows.Forms.GroupBox groupOrigem;
        private Linear.Controles.Net.SelecaoDados.LinearBarraSuperior linearBarraSuperior3;
        private System.Windows.Forms.ToolStrip Toolbar1;
        private System.Windows.Forms.ToolStripButton TbsIncluir1;
        private System.Windows.Forms.ToolStripButton TbsAlterar1;
        private System.Windows.Forms.ToolStripButton TbsExcluir1;
        private System.Windows.Forms.DataGridView DBGrid2;
        private System.Windows.Forms.DataGridView DBGrid1;
        private System.Windows.Forms.CheckBox chAtivo;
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
        private System.Windows.Forms.LinkLabel linkLabel1;
    }
}
