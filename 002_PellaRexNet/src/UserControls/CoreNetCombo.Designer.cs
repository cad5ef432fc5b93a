namespace PellaRex.Net.UserControls
{
    partial class CoreNetCombo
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
            this.cboCombo = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // cboCombo
            // 
            this.cboCombo.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboCombo.FormattingEnabled = true;
            this.cboCombo.Location = new System.Drawing.Point(0, 0);
            this.cboCombo.Name = "cboCombo";
            this.cboCombo.Size = new System.Drawing.Size(120, 22);
            this.cboCombo.TabIndex = 1;
            this.cboCombo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboCombo_KeyDown);
            this.cboCombo.Resize += new System.EventHandler(this.CoreNetCombo_Resize);
            // 
            // CoreNetCombo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cboCombo);
            this.Name = "CoreNetCombo";
            this.Size = new System.Drawing.Size(120, 22);
            this.Load += new System.EventHandler(this.CoreNetCombo_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ComboBox cboCombo;
    }
}
