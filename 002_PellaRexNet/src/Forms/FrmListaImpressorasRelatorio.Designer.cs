namespace PellaRex.Net.Forms
{
    partial class FrmListaImpressorasRelatorio
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmListaImpressorasRelatorio));
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.DBGrid1 = new System.Windows.Forms.DataGridView();
            this.label10 = new System.Windows.Forms.Label();
            this.lblInformacao = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.Toolbar = new System.Windows.Forms.ToolStrip();
            this.TbsPrimeiro_Registro = new System.Windows.Forms.ToolStripButton();
            this.TbsRegistro_Anterior = new System.Windows.Forms.ToolStripButton();
            this.tbsRegistros = new System.Windows.Forms.ToolStripLabel();
            this.TbsProximo_Registro = new System.Windows.Forms.ToolStripButton();
            this.TbsUltimo_Registro = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.ToolTextBoxQtdCopias = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolConfirmar = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.TbsSair = new System.Windows.Forms.ToolStripButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtPesquisa = new System.Windows.Forms.TextBox();
            this.txtObservacoes = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolImpressoraPadrao = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolAtualizaLista = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolFilaImpressao = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolImpressoras = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DBGrid1)).BeginInit();
            this.Toolbar.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox3
            // 
            this.pictureBox3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox3.Image = global::PellaRex.Net.Properties.Resources.printer_text_10868;
            this.pictureBox3.Location = new System.Drawing.Point(12, 77);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(59, 53);
            this.pictureBox3.TabIndex = 126;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Click += new System.EventHandler(this.pictureBox3_Click);
            // 
            // DBGrid1
            // 
            this.DBGrid1.AllowUserToAddRows = false;
            this.DBGrid1.AllowUserToResizeRows = false;
            this.DBGrid1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.DBGrid1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DBGrid1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.DBGrid1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DBGrid1.DefaultCellStyle = dataGridViewCellStyle4;
            this.DBGrid1.Location = new System.Drawing.Point(77, 77);
            this.DBGrid1.MultiSelect = false;
            this.DBGrid1.Name = "DBGrid1";
            this.DBGrid1.ReadOnly = true;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DBGrid1.RowHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.DBGrid1.RowHeadersVisible = false;
            this.DBGrid1.RowHeadersWidth = 62;
            this.DBGrid1.RowTemplate.ReadOnly = true;
            this.DBGrid1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DBGrid1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.DBGrid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DBGrid1.Size = new System.Drawing.Size(580, 211);
            this.DBGrid1.TabIndex = 1;
            this.DBGrid1.TabStop = false;
            this.DBGrid1.SelectionChanged += new System.EventHandler(this.DBGrid1_SelectionChanged);
            this.DBGrid1.DoubleClick += new System.EventHandler(this.DBGrid1_DoubleClick);
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(154)))), ((int)(((byte)(206)))));
            this.label10.ForeColor = System.Drawing.Color.White;
            this.label10.Location = new System.Drawing.Point(0, 0);
            this.label10.MaximumSize = new System.Drawing.Size(5000, 5000);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(200, 16);
            this.label10.TabIndex = 100012;
            this.label10.Text = "Seleção de impressora";
            // 
            // lblInformacao
            // 
            this.lblInformacao.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInformacao.BackColor = System.Drawing.Color.Gray;
            this.lblInformacao.ForeColor = System.Drawing.Color.White;
            this.lblInformacao.Location = new System.Drawing.Point(186, 0);
            this.lblInformacao.MaximumSize = new System.Drawing.Size(5000, 5000);
            this.lblInformacao.Name = "lblInformacao";
            this.lblInformacao.Size = new System.Drawing.Size(649, 16);
            this.lblInformacao.TabIndex = 100011;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(77, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(114, 14);
            this.label1.TabIndex = 100014;
            this.label1.Text = "Pesquisa impressora";
            // 
            // Toolbar
            // 
            this.Toolbar.Dock = System.Windows.Forms.DockStyle.None;
            this.Toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TbsPrimeiro_Registro,
            this.TbsRegistro_Anterior,
            this.tbsRegistros,
            this.TbsProximo_Registro,
            this.TbsUltimo_Registro,
            this.toolStripSeparator2,
            this.toolStripLabel1,
            this.ToolTextBoxQtdCopias,
            this.toolStripSeparator4,
            this.ToolConfirmar,
            this.toolStripSeparator3,
            this.TbsSair});
            this.Toolbar.Location = new System.Drawing.Point(0, 16);
            this.Toolbar.Name = "Toolbar";
            this.Toolbar.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.Toolbar.Size = new System.Drawing.Size(473, 25);
            this.Toolbar.TabIndex = 100015;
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
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(60, 22);
            this.toolStripLabel1.Text = "Nº.Cópias";
            // 
            // ToolTextBoxQtdCopias
            // 
            this.ToolTextBoxQtdCopias.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ToolTextBoxQtdCopias.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.ToolTextBoxQtdCopias.Name = "ToolTextBoxQtdCopias";
            this.ToolTextBoxQtdCopias.Size = new System.Drawing.Size(35, 25);
            this.ToolTextBoxQtdCopias.Text = "1";
            this.ToolTextBoxQtdCopias.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ToolTextBoxQtdCopias.Leave += new System.EventHandler(this.ToolTextBoxQtdCopias_Leave);
            this.ToolTextBoxQtdCopias.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ToolTextBoxQtdCopias_KeyPress);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // ToolConfirmar
            // 
            this.ToolConfirmar.Image = global::PellaRex.Net.Properties.Resources.printer_text_10868;
            this.ToolConfirmar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolConfirmar.Name = "ToolConfirmar";
            this.ToolConfirmar.Size = new System.Drawing.Size(120, 22);
            this.ToolConfirmar.Text = "&Imprimir relatório";
            this.ToolConfirmar.ToolTipText = "Imprimir relatório ( Control + I )";
            this.ToolConfirmar.Click += new System.EventHandler(this.ToolConfirmar_Click);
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
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(-50, 40);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(787, 10);
            this.groupBox1.TabIndex = 100016;
            this.groupBox1.TabStop = false;
            // 
            // txtPesquisa
            // 
            this.txtPesquisa.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPesquisa.Location = new System.Drawing.Point(220, 54);
            this.txtPesquisa.Name = "txtPesquisa";
            this.txtPesquisa.Size = new System.Drawing.Size(437, 20);
            this.txtPesquisa.TabIndex = 0;
            this.txtPesquisa.TextChanged += new System.EventHandler(this.txtPesquisa_TextChanged);
            // 
            // txtObservacoes
            // 
            this.txtObservacoes.Location = new System.Drawing.Point(77, 307);
            this.txtObservacoes.Multiline = true;
            this.txtObservacoes.Name = "txtObservacoes";
            this.txtObservacoes.ReadOnly = true;
            this.txtObservacoes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtObservacoes.Size = new System.Drawing.Size(580, 26);
            this.txtObservacoes.TabIndex = 100021;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(74, 291);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(121, 13);
            this.label2.TabIndex = 100022;
            this.label2.Text = "Descrição/observações";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolImpressoraPadrao,
            this.toolAtualizaLista,
            this.toolFilaImpressao,
            this.toolImpressoras});
            this.statusStrip1.Location = new System.Drawing.Point(0, 336);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(660, 22);
            this.statusStrip1.TabIndex = 100023;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolImpressoraPadrao
            // 
            this.toolImpressoraPadrao.AutoSize = false;
            this.toolImpressoraPadrao.Image = global::PellaRex.Net.Properties.Resources.cursor_default_click_icon_137701__1_;
            this.toolImpressoraPadrao.IsLink = true;
            this.toolImpressoraPadrao.Name = "toolImpressoraPadrao";
            this.toolImpressoraPadrao.Size = new System.Drawing.Size(193, 17);
            this.toolImpressoraPadrao.Text = "Definir impressora como padrão";
            this.toolImpressoraPadrao.Click += new System.EventHandler(this.toolImpressoraPadrao_Click);
            // 
            // toolAtualizaLista
            // 
            this.toolAtualizaLista.AutoSize = false;
            this.toolAtualizaLista.Image = global::PellaRex.Net.Properties.Resources.refresh_arrow_1546__1_;
            this.toolAtualizaLista.IsLink = true;
            this.toolAtualizaLista.Name = "toolAtualizaLista";
            this.toolAtualizaLista.Size = new System.Drawing.Size(179, 17);
            this.toolAtualizaLista.Text = "Atualiza lista de impressora(s)";
            this.toolAtualizaLista.Click += new System.EventHandler(this.toolAtualizaLista_Click);
            // 
            // toolFilaImpressao
            // 
            this.toolFilaImpressao.AutoSize = false;
            this.toolFilaImpressao.Image = global::PellaRex.Net.Properties.Resources.queue_query_icon_216694__1_;
            this.toolFilaImpressao.IsLink = true;
            this.toolFilaImpressao.Name = "toolFilaImpressao";
            this.toolFilaImpressao.Size = new System.Drawing.Size(114, 17);
            this.toolFilaImpressao.Text = "Fila de Impressão";
            this.toolFilaImpressao.Click += new System.EventHandler(this.toolFilaImpressao_Click);
            // 
            // toolImpressoras
            // 
            this.toolImpressoras.AutoSize = false;
            this.toolImpressoras.Image = global::PellaRex.Net.Properties.Resources.checklist_25365__1_;
            this.toolImpressoras.IsLink = true;
            this.toolImpressoras.Name = "toolImpressoras";
            this.toolImpressoras.Size = new System.Drawing.Size(86, 17);
            this.toolImpressoras.Text = "Impressoras";
            this.toolImpressoras.Click += new System.EventHandler(this.toolImpressoras_Click);
            // 
            // FrmListaImpressorasRelatorio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(660, 358);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtObservacoes);
            this.Controls.Add(this.txtPesquisa);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.Toolbar);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.lblInformacao);
            this.Controls.Add(this.DBGrid1);
            this.Controls.Add(this.pictureBox3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmListaImpressorasRelatorio";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Seleção de impressora";
            this.Load += new System.EventHandler(this.FrmListaImpressorasRelatorio_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmListaImpressorasRelatorio_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DBGrid1)).EndInit();
            this.Toolbar.ResumeLayout(false);
            this.Toolbar.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.DataGridView DBGrid1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lblInformacao;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStrip Toolbar;
        private System.Windows.Forms.ToolStripButton TbsPrimeiro_Registro;
        private System.Windows.Forms.ToolStripButton TbsRegistro_Anterior;
        private System.Windows.Forms.ToolStripLabel tbsRegistros;
        private System.Windows.Forms.ToolStripButton TbsProximo_Registro;
        private System.Windows.Forms.ToolStripButton TbsUltimo_Registro;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton ToolConfirmar;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ToolStripButton TbsSair;
        private System.Windows.Forms.TextBox txtPesquisa;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox ToolTextBoxQtdCopias;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.TextBox txtObservacoes;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolImpressoraPadrao;
        private System.Windows.Forms.ToolStripStatusLabel toolAtualizaLista;
        private System.Windows.Forms.ToolStripStatusLabel toolFilaImpressao;
        private System.Windows.Forms.ToolStripStatusLabel toolImpressoras;
    }
}
