namespace ElriLia.Net.Forms
{
    partial class FrmMenu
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMenu));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.inicializaçãoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configuraçõesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.monitorEtiquetasToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gerenciamentoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.atualizaListasEstáticasToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sairToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuContexto = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.restaurarMoniToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.fecharToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusStatusFilaEtiqueta = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolRotaApi = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStatusApi = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolDataHoraAtualizacao = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolEmpresa = new System.Windows.Forms.ToolStripStatusLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.lblSiteLinear = new System.Windows.Forms.LinkLabel();
            this.Toolbar = new System.Windows.Forms.ToolStrip();
            this.ToolParametros = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolMonitorEtiqutas = new System.Windows.Forms.ToolStripButton();
            this.ToolCargasPdv = new System.Windows.Forms.ToolStripButton();
            this.ToolIntegracaoArquivos = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolSair = new System.Windows.Forms.ToolStripButton();
            this.menuStrip1.SuspendLayout();
            this.MenuContexto.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.Toolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.inicializaçãoToolStripMenuItem,
            this.atualizaListasEstáticasToolStripMenuItem,
            this.sairToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(841, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // inicializaçãoToolStripMenuItem
            // 
            this.inicializaçãoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.configuraçõesToolStripMenuItem,
            this.toolStripMenuItem2,
            this.monitorEtiquetasToolStripMenuItem,
            this.gerenciamentoToolStripMenuItem});
            this.inicializaçãoToolStripMenuItem.Name = "inicializaçãoToolStripMenuItem";
            this.inicializaçãoToolStripMenuItem.Size = new System.Drawing.Size(83, 20);
            this.inicializaçãoToolStripMenuItem.Text = "Inicialização";
            // 
            // configuraçõesToolStripMenuItem
            // 
            this.configuraçõesToolStripMenuItem.Image = global::ElriLia.Net.Properties.Resources._5_104870;
            this.configuraçõesToolStripMenuItem.Name = "configuraçõesToolStripMenuItem";
            this.configuraçõesToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
            this.configuraçõesToolStripMenuItem.Text = "&Parâmetros/Configurações";
            this.configuraçõesToolStripMenuItem.Click += new System.EventHandler(this.configuraçõesToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(213, 6);
            // 
            // monitorEtiquetasToolStripMenuItem
            // 
            this.monitorEtiquetasToolStripMenuItem.Image = global::ElriLia.Net.Properties.Resources._29_104867;
            this.monitorEtiquetasToolStripMenuItem.Name = "monitorEtiquetasToolStripMenuItem";
            this.monitorEtiquetasToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
            this.monitorEtiquetasToolStripMenuItem.Text = "Monitor Etiquetas";
            this.monitorEtiquetasToolStripMenuItem.Click += new System.EventHandler(this.monitorEtiquetasToolStripMenuItem_Click);
            // 
            // gerenciamentoToolStripMenuItem
            // 
            this.gerenciamentoToolStripMenuItem.Image = global::ElriLia.Net.Properties.Resources._3_104879;
            this.gerenciamentoToolStripMenuItem.Name = "gerenciamentoToolStripMenuItem";
            this.gerenciamentoToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
            this.gerenciamentoToolStripMenuItem.Text = "Cargas PDV";
            this.gerenciamentoToolStripMenuItem.Click += new System.EventHandler(this.gerenciamentoToolStripMenuItem_Click);
            // 
            // atualizaListasEstáticasToolStripMenuItem
            // 
            this.atualizaListasEstáticasToolStripMenuItem.Name = "atualizaListasEstáticasToolStripMenuItem";
            this.atualizaListasEstáticasToolStripMenuItem.Size = new System.Drawing.Size(145, 20);
            this.atualizaListasEstáticasToolStripMenuItem.Text = "Atualizar Listas Estáticas";
            this.atualizaListasEstáticasToolStripMenuItem.Click += new System.EventHandler(this.atualizaListasEstáticasToolStripMenuItem_Click);
            // 
            // sairToolStripMenuItem
            // 
            this.sairToolStripMenuItem.Name = "sairToolStripMenuItem";
            this.sairToolStripMenuItem.Size = new System.Drawing.Size(107, 20);
            this.sairToolStripMenuItem.Text = "Fechar aplicação";
            this.sairToolStripMenuItem.Click += new System.EventHandler(this.sairToolStripMenuItem_Click);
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
            this.restaurarMoniToolStripMenuItem.Click += new System.EventHandler(this.restaurarMoniToolStripMenuItem_Click);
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
            this.fecharToolStripMenuItem.Click += new System.EventHandler(this.fecharToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusStatusFilaEtiqueta,
            this.toolStripStatusLabel2,
            this.toolRotaApi,
            this.toolStripStatusLabel3,
            this.toolStatusApi,
            this.toolDataHoraAtualizacao,
            this.toolEmpresa});
            this.statusStrip1.Location = new System.Drawing.Point(0, 487);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(841, 22);
            this.statusStrip1.TabIndex = 100011;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // statusStatusFilaEtiqueta
            // 
            this.statusStatusFilaEtiqueta.Name = "statusStatusFilaEtiqueta";
            this.statusStatusFilaEtiqueta.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(58, 17);
            this.toolStripStatusLabel2.Text = "Rota Api: ";
            // 
            // toolRotaApi
            // 
            this.toolRotaApi.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolRotaApi.ForeColor = System.Drawing.Color.Blue;
            this.toolRotaApi.Name = "toolRotaApi";
            this.toolRotaApi.Size = new System.Drawing.Size(44, 17);
            this.toolRotaApi.Text = "http://";
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(45, 17);
            this.toolStripStatusLabel3.Text = "|Status:";
            // 
            // toolStatusApi
            // 
            this.toolStatusApi.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStatusApi.ForeColor = System.Drawing.Color.Red;
            this.toolStatusApi.Name = "toolStatusApi";
            this.toolStatusApi.Size = new System.Drawing.Size(106, 17);
            this.toolStatusApi.Text = "Api Desconectada";
            // 
            // toolDataHoraAtualizacao
            // 
            this.toolDataHoraAtualizacao.Name = "toolDataHoraAtualizacao";
            this.toolDataHoraAtualizacao.Size = new System.Drawing.Size(0, 17);
            // 
            // toolEmpresa
            // 
            this.toolEmpresa.Name = "toolEmpresa";
            this.toolEmpresa.Size = new System.Drawing.Size(10, 17);
            this.toolEmpresa.Text = "|";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ElriLia.Net.Properties.Resources.Sem_título1;
            this.pictureBox1.Location = new System.Drawing.Point(0, 24);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(863, 423);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 100013;
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.White;
            this.pictureBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pictureBox2.Image = global::ElriLia.Net.Properties.Resources.Sem_título2;
            this.pictureBox2.Location = new System.Drawing.Point(0, 449);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(841, 38);
            this.pictureBox2.TabIndex = 100014;
            this.pictureBox2.TabStop = false;
            // 
            // lblSiteLinear
            // 
            this.lblSiteLinear.AutoSize = true;
            this.lblSiteLinear.BackColor = System.Drawing.Color.White;
            this.lblSiteLinear.Location = new System.Drawing.Point(97, 455);
            this.lblSiteLinear.Name = "lblSiteLinear";
            this.lblSiteLinear.Size = new System.Drawing.Size(170, 13);
            this.lblSiteLinear.TabIndex = 100016;
            this.lblSiteLinear.TabStop = true;
            this.lblSiteLinear.Text = "https://www.fornecedor.example";
            this.lblSiteLinear.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblSiteLinear_LinkClicked);
            // 
            // Toolbar
            // 
            this.Toolbar.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.Toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolParametros,
            this.toolStripSeparator2,
            this.ToolMonitorEtiqutas,
            this.ToolCargasPdv,
            this.ToolIntegracaoArquivos,
            this.toolStripSeparator1,
            this.ToolSair});
            this.Toolbar.Location = new System.Drawing.Point(0, 24);
            this.Toolbar.Name = "Toolbar";
            this.Toolbar.Size = new System.Drawing.Size(841, 27);
            this.Toolbar.TabIndex = 100018;
            this.Toolbar.Text = "toolStrip1";
            // 
            // ToolParametros
            // 
            this.ToolParametros.Image = ((System.Drawing.Image)(resources.GetObject("ToolParametros.Image")));
            this.ToolParametros.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolParametros.Name = "ToolParametros";
            this.ToolParametros.Size = new System.Drawing.Size(173, 24);
            this.ToolParametros.Text = "Parâmetros/Configurações";
            this.ToolParametros.Click += new System.EventHandler(this.ToolParametros_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 27);
            // 
            // ToolMonitorEtiqutas
            // 
            this.ToolMonitorEtiqutas.Image = ((System.Drawing.Image)(resources.GetObject("ToolMonitorEtiqutas.Image")));
            this.ToolMonitorEtiqutas.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolMonitorEtiqutas.Name = "ToolMonitorEtiqutas";
            this.ToolMonitorEtiqutas.Size = new System.Drawing.Size(125, 24);
            this.ToolMonitorEtiqutas.Text = "&Monitor Etiquetas";
            this.ToolMonitorEtiqutas.Click += new System.EventHandler(this.ToolMonitorEtiqutas_Click);
            // 
            // ToolCargasPdv
            // 
            this.ToolCargasPdv.Image = global::ElriLia.Net.Properties.Resources._3_104879;
            this.ToolCargasPdv.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolCargasPdv.Name = "ToolCargasPdv";
            this.ToolCargasPdv.Size = new System.Drawing.Size(92, 24);
            this.ToolCargasPdv.Text = "&Cargas PDV";
            this.ToolCargasPdv.Click += new System.EventHandler(this.ToolCargasPdv_Click);
            // 
            // ToolIntegracaoArquivos
            // 
            this.ToolIntegracaoArquivos.Image = ((System.Drawing.Image)(resources.GetObject("ToolIntegracaoArquivos.Image")));
            this.ToolIntegracaoArquivos.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolIntegracaoArquivos.Name = "ToolIntegracaoArquivos";
            this.ToolIntegracaoArquivos.Size = new System.Drawing.Size(145, 24);
            this.ToolIntegracaoArquivos.Text = "&Integração Arquivo(s)";
            this.ToolIntegracaoArquivos.Click += new System.EventHandler(this.ToolIntegracaoArquivos_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // ToolSair
            // 
            this.ToolSair.Image = ((System.Drawing.Image)(resources.GetObject("ToolSair.Image")));
            this.ToolSair.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolSair.Name = "ToolSair";
            this.ToolSair.Size = new System.Drawing.Size(119, 24);
            this.ToolSair.Text = "&Fechar aplicação";
            this.ToolSair.Click += new System.EventHandler(this.ToolSair_Click);
            // 
            // FrmMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.IndianRed;
            this.ClientSize = new System.Drawing.Size(841, 509);
            this.Controls.Add(this.Toolbar);
            this.Controls.Add(this.lblSiteLinear);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(861, 552);
            this.MinimizeBox = false;
            this.Name = "FrmMenu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ElriLia.Net";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMenu_FormClosing);
            this.Load += new System.EventHandler(this.FrmMenu_Load);
            this.Resize += new System.EventHandler(this.FrmMenu_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.MenuContexto.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.Toolbar.ResumeLayout(false);
            this.Toolbar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem inicializaçãoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem monitorEtiquetasToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gerenciamentoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sairToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip MenuContexto;
        private System.Windows.Forms.ToolStripMenuItem restaurarMoniToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem fecharToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel statusStatusFilaEtiqueta;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        public System.Windows.Forms.ToolStripStatusLabel toolDataHoraAtualizacao;
        public System.Windows.Forms.ToolStripStatusLabel toolRotaApi;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem configuraçõesToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel toolEmpresa;
        private System.Windows.Forms.ToolStripStatusLabel toolStatusApi;
        private System.Windows.Forms.LinkLabel lblSiteLinear;
        private System.Windows.Forms.ToolStrip Toolbar;
        private System.Windows.Forms.ToolStripButton ToolMonitorEtiqutas;
        private System.Windows.Forms.ToolStripButton ToolCargasPdv;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton ToolParametros;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton ToolSair;
        private System.Windows.Forms.ToolStripButton ToolIntegracaoArquivos;
        private System.Windows.Forms.ToolStripMenuItem atualizaListasEstáticasToolStripMenuItem;
    }
}
