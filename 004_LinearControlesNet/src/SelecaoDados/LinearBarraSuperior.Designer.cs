namespace Linear.Controles.Net.SelecaoDados
{
  partial class LinearBarraSuperior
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
      this.lblMedeCampo = new System.Windows.Forms.Label();
      this.lblCampo2 = new System.Windows.Forms.Label();
      this.lblCampo1 = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // lblMedeCampo
      // 
      this.lblMedeCampo.AutoSize = true;
      this.lblMedeCampo.BackColor = System.Drawing.Color.SteelBlue;
      this.lblMedeCampo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblMedeCampo.ForeColor = System.Drawing.Color.White;
      this.lblMedeCampo.Location = new System.Drawing.Point(397, 36);
      this.lblMedeCampo.Name = "lblMedeCampo";
      this.lblMedeCampo.Size = new System.Drawing.Size(105, 13);
      this.lblMedeCampo.TabIndex = 100036;
      this.lblMedeCampo.Text = "Pesquisa Registro(s)";
      this.lblMedeCampo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lblMedeCampo.Visible = false;
      // 
      // lblCampo2
      // 
      this.lblCampo2.BackColor = System.Drawing.SystemColors.ControlDark;
      this.lblCampo2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblCampo2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblCampo2.ForeColor = System.Drawing.Color.White;
      this.lblCampo2.Location = new System.Drawing.Point(177, 0);
      this.lblCampo2.Name = "lblCampo2";
      this.lblCampo2.Size = new System.Drawing.Size(179, 18);
      this.lblCampo2.TabIndex = 100045;
      this.lblCampo2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblCampo1
      // 
      this.lblCampo1.BackColor = System.Drawing.Color.SteelBlue;
      this.lblCampo1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblCampo1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblCampo1.ForeColor = System.Drawing.Color.White;
      this.lblCampo1.Location = new System.Drawing.Point(0, 0);
      this.lblCampo1.Name = "lblCampo1";
      this.lblCampo1.Size = new System.Drawing.Size(179, 18);
      this.lblCampo1.TabIndex = 100044;
      this.lblCampo1.Text = "Empresa Exemplo";
      this.lblCampo1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // LinearBarraSuperior
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.lblCampo2);
      this.Controls.Add(this.lblCampo1);
      this.Controls.Add(this.lblMedeCampo);
      this.Name = "LinearBarraSuperior";
      this.Size = new System.Drawing.Size(215, 19);
      this.Load += new System.EventHandler(this.LinearFrameNet_Load);
      this.Resize += new System.EventHandler(this.LinearFrameNet_Resize);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Label lblMedeCampo;
    private System.Windows.Forms.Label lblCampo2;
    private System.Windows.Forms.Label lblCampo1;
  }
}
