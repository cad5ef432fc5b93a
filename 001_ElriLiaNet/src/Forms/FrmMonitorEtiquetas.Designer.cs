namespace ElriLia.Net.Forms
{
    partial class FrmMonitorEtiquetas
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMonitorEtiquetas));
            this.lblInformacao = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.dtpInicio = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dtpFim = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cboExibicao = new System.Windows.Forms.ComboBox();
            this.btnFiltrar = new System.Windows.Forms.Button();
            this.Toolbar = new System.Windows.Forms.ToolStrip();
            this.TbsPrimeiro_Registro = new System.Windows.Forms.ToolStripButton();
            this.TbsRegistro_Anterior = new System.Windows.Forms.ToolStripButton();
            this.tbsRegistros = new System.Windows.Forms.ToolStripLabel();
            this.TbsProximo_Registro = new System.Windows.Forms.ToolStripButton();
            this.TbsUltimo_Registro = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolImprimir = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.TbsExcluir = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.TbsSair = new System.Windows.Forms.ToolStripButton();
            this.DBGrid1 = new System.Windows.Forms.DataGridView();
            this.chMarcacao = new System.Windows.Forms.CheckBox();
            this.MenuContexto = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.restaurarMoniToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.fecharToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusStatusFilaEtiqueta = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusMonitoramento = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolDataHoraAtualizacao = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBox1.SuspendLayout();
            this.Toolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DBGrid1)).BeginInit();
            this.MenuContexto.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInformacao
            // 
            this.lblInformacao.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInformacao.BackColor = System.Drawing.Color.Gray;
            this.lblInformacao.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInformacao.ForeColor = System.Drawing.Color.White;
            this.lblInformacao.Location = new System.Drawing.Point(190, 25);
            this.lblInformacao.MaximumSize = new System.Drawing.Size(5000, 5000);
            this.lblInformacao.Name = "lblInformacao";
            this.lblInformacao.Size = new System.Drawing.Size(854, 16);
            this.lblInformacao.TabIndex = 100003;
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(154)))), ((int)(((byte)(206)))));
            this.label10.ForeColor = System.Drawing.Color.White;
            this.label10.Location = new System.Drawing.Point(3, 25);
            this.label10.MaximumSize = new System.Drawing.Size(5000, 5000);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(200, 16);
            this.label10.TabIndex = 100004;
            this.label10.Text = "Filtro(s)";
            // 
            // dtpInicio
            // 
            this.dtpInicio.CustomFormat = "dd/MM/yy HH:mm";
            this.dtpInicio.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpInicio.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpInicio.Location = new System.Drawing.Point(6, 34);
            this.dtpInicio.Name = "dtpInicio";
            this.dtpInicio.Size = new System.Drawing.Size(127, 21);
            this.dtpInicio.TabIndex = 1;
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
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dtpFim);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cboExibicao);
            this.groupBox1.Controls.Add(this.btnFiltrar);
            this.groupBox1.Controls.Add(this.dtpInicio);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(3, 37);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1040, 64);
            this.groupBox1.TabIndex = 100002;
            this.groupBox1.TabStop = false;
            // 
            // dtpFim
            // 
            this.dtpFim.CustomFormat = "dd/MM/yy HH:mm";
            this.dtpFim.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpFim.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpFim.Location = new System.Drawing.Point(158, 34);
            this.dtpFim.Name = "dtpFim";
            this.dtpFim.Size = new System.Drawing.Size(127, 21);
            this.dtpFim.TabIndex = 2;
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
            this.label2.Location = new System.Drawing.Point(295, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 13);
            this.label2.TabIndex = 100008;
            this.label2.Text = "Exibir Etiquetas";
            // 
            // cboExibicao
            // 
            this.cboExibicao.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboExibicao.FormattingEnabled = true;
            this.cboExibicao.Location = new System.Drawing.Point(295, 34);
            this.cboExibicao.Name = "cboExibicao";
            this.cboExibicao.Size = new System.Drawing.Size(131, 21);
            this.cboExibicao.TabIndex = 3;
            // 
            // btnFiltrar
            // 
            this.btnFiltrar.Location = new System.Drawing.Point(966, 34);
            this.btnFiltrar.Name = "btnFiltrar";
            this.btnFiltrar.Size = new System.Drawing.Size(62, 21);
            this.btnFiltrar.TabIndex = 4;
            this.btnFiltrar.Text = "[F5] &Filtrar";
            this.btnFiltrar.UseVisualStyleBackColor = true;
            this.btnFiltrar.Click += new System.EventHandler(this.btnFiltrar_Click);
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
            this.toolImprimir,
            this.toolStripSeparator3,
            this.TbsExcluir,
            this.toolStripSeparator1,
            this.TbsSair});
            this.Toolbar.Location = new System.Drawing.Point(0, 0);
            this.Toolbar.Name = "Toolbar";
            this.Toolbar.Size = new System.Drawing.Size(1043, 25);
            this.Toolbar.TabIndex = 100007;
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
            // toolImprimir
            // 
            this.toolImprimir.Image = ((System.Drawing.Image)(resources.GetObject("toolImprimir.Image")));
            this.toolImprimir.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolImprimir.Name = "toolImprimir";
            this.toolImprimir.Size = new System.Drawing.Size(142, 22);
            this.toolImprimir.Text = "Imprimir/Re-Imprimir";
            this.toolImprimir.Click += new System.EventHandler(this.toolImprimir_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // TbsExcluir
            // 
            this.TbsExcluir.Image = ((System.Drawing.Image)(resources.GetObject("TbsExcluir.Image")));
            this.TbsExcluir.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TbsExcluir.Name = "TbsExcluir";
            this.TbsExcluir.Size = new System.Drawing.Size(62, 22);
            this.TbsExcluir.Text = "&Excluir";
            this.TbsExcluir.Click += new System.EventHandler(this.TbsExcluir_Click);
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
            // DBGrid1
            // 
            this.DBGrid1.AllowUserToAddRows = false;
            this.DBGrid1.AllowUserToResizeRows = false;
            this.DBGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DBGrid1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.DBGrid1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DBGrid1.Location = new System.Drawing.Point(0, 128);
            this.DBGrid1.MultiSelect = false;
            this.DBGrid1.Name = "DBGrid1";
            this.DBGrid1.ReadOnly = true;
            this.DBGrid1.RowHeadersVisible = false;
            this.DBGrid1.RowTemplate.ReadOnly = true;
            this.DBGrid1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DBGrid1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.DBGrid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DBGrid1.Size = new System.Drawing.Size(1043, 465);
            this.DBGrid1.TabIndex = 100008;
            this.DBGrid1.TabStop = false;
            this.DBGrid1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DBGrid1_CellContentClick);
            this.DBGrid1.SelectionChanged += new System.EventHandler(this.DBGrid1_SelectionChanged);
            // 
            // chMarcacao
            // 
            this.chMarcacao.AutoSize = true;
            this.chMarcacao.Enabled = false;
            this.chMarcacao.Location = new System.Drawing.Point(3, 105);
            this.chMarcacao.Name = "chMarcacao";
            this.chMarcacao.Size = new System.Drawing.Size(144, 17);
            this.chMarcacao.TabIndex = 100009;
            this.chMarcacao.Text = "Marcar/Desmarcar todos";
            this.chMarcacao.UseVisualStyleBackColor = true;
            this.chMarcacao.CheckedChanged += new System.EventHandler(this.chMarcacao_CheckedChanged);
            // 
            // MenuContexto
            // 
            this.MenuContexto.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.restaurarMoniToolStripMenuItem,
            this.toolStripMenuItem1,
            this.toolStripSeparator5,
            this.fecharToolStripMenuItem});
            this.MenuContexto.Name = "MenuContexto";
            this.MenuContexto.Size = new System.Drawing.Size(152, 76);
            // 
            // restaurarMoniToolStripMenuItem
            // 
            this.restaurarMoniToolStripMenuItem.Image = global::ElriLia.Net.Properties.Resources.restaurar;
            this.restaurarMoniToolStripMenuItem.Name = "restaurarMoniToolStripMenuItem";
            this.restaurarMoniToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.restaurarMoniToolStripMenuItem.Text = "Restaurar";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Image = global::ElriLia.Net.Properties.Resources.engrenagens;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(151, 22);
            this.toolStripMenuItem1.Text = "Configurações";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(148, 6);
            // 
            // fecharToolStripMenuItem
            // 
            this.fecharToolStripMenuItem.Image = global::ElriLia.Net.Properties.Resources.fechar;
            this.fecharToolStripMenuItem.Name = "fecharToolStripMenuItem";
            this.fecharToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.fecharToolStripMenuItem.Text = "Sair";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusStatusFilaEtiqueta,
            this.toolStripStatusLabel1,
            this.statusMonitoramento,
            this.toolDataHoraAtualizacao});
            this.statusStrip1.Location = new System.Drawing.Point(0, 596);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1043, 22);
            this.statusStrip1.TabIndex = 100010;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // statusStatusFilaEtiqueta
            // 
            this.statusStatusFilaEtiqueta.Name = "statusStatusFilaEtiqueta";
            this.statusStatusFilaEtiqueta.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(236, 17);
            this.toolStripStatusLabel1.Text = "Monitoramento automático de etiqueta(s): ";
            // 
            // statusMonitoramento
            // 
            this.statusMonitoramento.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusMonitoramento.Name = "statusMonitoramento";
            this.statusMonitoramento.Size = new System.Drawing.Size(28, 17);
            this.statusMonitoramento.Text = "Sim";
            // 
            // toolDataHoraAtualizacao
            // 
            this.toolDataHoraAtualizacao.Name = "toolDataHoraAtualizacao";
            this.toolDataHoraAtualizacao.Size = new System.Drawing.Size(0, 17);
            // 
            // FrmMonitorEtiquetas
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1043, 618);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.chMarcacao);
            this.Controls.Add(this.DBGrid1);
            this.Controls.Add(this.Toolbar);
            this.Controls.Add(this.lblInformacao);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMonitorEtiquetas";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Painel de Etiquetas";
            this.Load += new System.EventHandler(this.FrmMonitorEtiquetas_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmMonitorEtiquetas_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.Toolbar.ResumeLayout(false);
            this.Toolbar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DBGrid1)).EndInit();
            this.MenuContexto.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblInformacao;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.DateTimePicker dtpInicio;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnFiltrar;
        private System.Windows.Forms.ToolStrip Toolbar;
        private System.Windows.Forms.ToolStripButton TbsPrimeiro_Registro;
        private System.Windows.Forms.ToolStripButton TbsRegistro_Anterior;
        private System.Windows.Forms.ToolStripLabel tbsRegistros;
        private System.Windows.Forms.ToolStripButton TbsProximo_Registro;
        private System.Windows.Forms.ToolStripButton TbsUltimo_Registro;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton TbsExcluir;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton TbsSair;
        private System.Windows.Forms.DataGridView DBGrid1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cboExibicao;
        private System.Windows.Forms.DateTimePicker dtpFim;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ToolStripButton toolImprimir;
        private System.Windows.Forms.CheckBox chMarcacao;
        private System.Windows.Forms.ContextMenuStrip MenuContexto;
        private System.Windows.Forms.ToolStripMenuItem restaurarMoniToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fecharToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripStatusLabel statusStatusFilaEtiqueta;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel statusMonitoramento;
        public System.Windows.Forms.ToolStripStatusLabel toolDataHoraAtualizacao;
    }
}
