namespace PellaRex.Net.UserControls
{
    partial class CoreNetComboMultiSelecao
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CoreNetComboMultiSelecao));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.layoutTxtVisualizacao = new System.Windows.Forms.TableLayoutPanel();
            this.txtVisualizacao = new System.Windows.Forms.TextBox();
            this.btnAbrirTela = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.layoutTxtVisualizacao.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.Controls.Add(this.btnAbrirTela, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.layoutTxtVisualizacao, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(112, 20);
            this.tableLayoutPanel1.TabIndex = 5;
            // 
            // layoutTxtVisualizacao
            // 
            this.layoutTxtVisualizacao.AutoSize = true;
            this.layoutTxtVisualizacao.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.layoutTxtVisualizacao.BackColor = System.Drawing.SystemColors.Window;
            this.layoutTxtVisualizacao.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.layoutTxtVisualizacao.ColumnCount = 1;
            this.layoutTxtVisualizacao.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutTxtVisualizacao.Controls.Add(this.txtVisualizacao, 0, 0);
            this.layoutTxtVisualizacao.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutTxtVisualizacao.Location = new System.Drawing.Point(0, 0);
            this.layoutTxtVisualizacao.Margin = new System.Windows.Forms.Padding(0);
            this.layoutTxtVisualizacao.Name = "layoutTxtVisualizacao";
            this.layoutTxtVisualizacao.RowCount = 1;
            this.layoutTxtVisualizacao.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutTxtVisualizacao.Size = new System.Drawing.Size(88, 20);
            this.layoutTxtVisualizacao.TabIndex = 2;
            // 
            // txtVisualizacao
            // 
            this.txtVisualizacao.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtVisualizacao.BackColor = System.Drawing.SystemColors.HighlightText;
            this.txtVisualizacao.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtVisualizacao.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtVisualizacao.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtVisualizacao.Location = new System.Drawing.Point(1, 1);
            this.txtVisualizacao.Margin = new System.Windows.Forms.Padding(0);
            this.txtVisualizacao.Multiline = true;
            this.txtVisualizacao.Name = "txtVisualizacao";
            this.txtVisualizacao.ReadOnly = true;
            this.txtVisualizacao.Size = new System.Drawing.Size(86, 18);
            this.txtVisualizacao.TabIndex = 6;
            this.txtVisualizacao.Text = "Nenhum registro";
            // 
            // btnAbrirTela
            // 
            this.btnAbrirTela.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAbrirTela.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAbrirTela.Image = ((System.Drawing.Image)(resources.GetObject("btnAbrirTela.Image")));
            this.btnAbrirTela.Location = new System.Drawing.Point(88, 0);
            this.btnAbrirTela.Margin = new System.Windows.Forms.Padding(0);
            this.btnAbrirTela.Name = "btnAbrirTela";
            this.btnAbrirTela.Size = new System.Drawing.Size(24, 20);
            this.btnAbrirTela.TabIndex = 3;
            this.btnAbrirTela.UseVisualStyleBackColor = true;
            this.btnAbrirTela.Click += new System.EventHandler(this.btnAbrirTela_Click);
            // 
            // CoreNetComboMultiSelecao
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CoreNetComboMultiSelecao";
            this.Size = new System.Drawing.Size(112, 20);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.layoutTxtVisualizacao.ResumeLayout(false);
            this.layoutTxtVisualizacao.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btnAbrirTela;
        private System.Windows.Forms.TableLayoutPanel layoutTxtVisualizacao;
        private System.Windows.Forms.TextBox txtVisualizacao;
    }
}
