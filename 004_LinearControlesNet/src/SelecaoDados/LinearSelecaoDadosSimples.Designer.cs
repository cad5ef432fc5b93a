namespace Linear.Controles.Net.SelecaoDados
{
    partial class LinearSelecaoDadosSimples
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LinearSelecaoDadosSimples));
      this.txtCodigo = new System.Windows.Forms.TextBox();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.txtDescricao = new System.Windows.Forms.TextBox();
      this.btnBusca = new System.Windows.Forms.Button();
      this.tableLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // txtCodigo
      // 
      this.txtCodigo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.txtCodigo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtCodigo.Location = new System.Drawing.Point(0, 0);
      this.txtCodigo.Margin = new System.Windows.Forms.Padding(0);
      this.txtCodigo.Name = "txtCodigo";
      this.txtCodigo.Size = new System.Drawing.Size(69, 21);
      this.txtCodigo.TabIndex = 1;
      this.txtCodigo.Enter += new System.EventHandler(this.txtCodigo_Enter);
      this.txtCodigo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCodigo_KeyDown);
      this.txtCodigo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCodigo_KeyPress);
      this.txtCodigo.Leave += new System.EventHandler(this.txtCodigo_Leave);
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.tableLayoutPanel1.ColumnCount = 3;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 69F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 26F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Controls.Add(this.txtDescricao, 2, 0);
      this.tableLayoutPanel1.Controls.Add(this.btnBusca, 1, 0);
      this.tableLayoutPanel1.Controls.Add(this.txtCodigo, 0, 0);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 1;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.Size = new System.Drawing.Size(216, 21);
      this.tableLayoutPanel1.TabIndex = 4;
      // 
      // txtDescricao
      // 
      this.txtDescricao.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.txtDescricao.Dock = System.Windows.Forms.DockStyle.Top;
      this.txtDescricao.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtDescricao.Location = new System.Drawing.Point(95, 0);
      this.txtDescricao.Margin = new System.Windows.Forms.Padding(0);
      this.txtDescricao.Name = "txtDescricao";
      this.txtDescricao.ReadOnly = true;
      this.txtDescricao.Size = new System.Drawing.Size(121, 21);
      this.txtDescricao.TabIndex = 5;
      this.txtDescricao.TabStop = false;
      this.txtDescricao.Tag = "";
      // 
      // btnBusca
      // 
      this.btnBusca.BackColor = System.Drawing.Color.LightBlue;
      this.btnBusca.Dock = System.Windows.Forms.DockStyle.Top;
      this.btnBusca.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnBusca.Image = ((System.Drawing.Image)(resources.GetObject("btnBusca.Image")));
      this.btnBusca.Location = new System.Drawing.Point(70, 1);
      this.btnBusca.Margin = new System.Windows.Forms.Padding(1);
      this.btnBusca.Name = "btnBusca";
      this.btnBusca.Size = new System.Drawing.Size(24, 18);
      this.btnBusca.TabIndex = 4;
      this.btnBusca.TabStop = false;
      this.btnBusca.UseVisualStyleBackColor = false;
      this.btnBusca.Click += new System.EventHandler(this.btnBusca_Click);
      // 
      // LinearSelecaoDadosSimples
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tableLayoutPanel1);
      this.Name = "LinearSelecaoDadosSimples";
      this.Size = new System.Drawing.Size(216, 21);
      this.Load += new System.EventHandler(this.LinearSelecaoSimplesNet_Load);
      this.Resize += new System.EventHandler(this.LinearSelecaoSimplesNet_Resize);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.ResumeLayout(false);

        }

        #endregion

      private System.Windows.Forms.TextBox txtCodigo;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
      public System.Windows.Forms.TextBox txtDescricao;
      private System.Windows.Forms.Button btnBusca;
  }
}
