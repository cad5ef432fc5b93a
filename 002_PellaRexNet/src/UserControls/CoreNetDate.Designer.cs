namespace PellaRex.Net.UserControls
{
    partial class CoreNetDate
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
            this.mskControle = new System.Windows.Forms.MaskedTextBox();
            this.btnCalendario = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mskControle
            // 
            this.mskControle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mskControle.Location = new System.Drawing.Point(0, 0);
            this.mskControle.Mask = "##/##/####";
            this.mskControle.Name = "mskControle";
            this.mskControle.Size = new System.Drawing.Size(70, 21);
            this.mskControle.TabIndex = 9;
            this.mskControle.TextChanged += new System.EventHandler(this.mskControle_TextChanged);
            this.mskControle.Enter += new System.EventHandler(this.mskControle_Enter);
            this.mskControle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mskControle_KeyDown);
            this.mskControle.Leave += new System.EventHandler(this.mskControle_Leave);
            // 
            // btnCalendario
            // 
            this.btnCalendario.Image = global::PellaRex.Net.Properties.Resources.favicon1;
            this.btnCalendario.Location = new System.Drawing.Point(71, 0);
            this.btnCalendario.Name = "btnCalendario";
            this.btnCalendario.Size = new System.Drawing.Size(24, 21);
            this.btnCalendario.TabIndex = 10;
            this.btnCalendario.TabStop = false;
            this.btnCalendario.UseVisualStyleBackColor = true;
            this.btnCalendario.Click += new System.EventHandler(this.btnCalendario_Click);
            // 
            // CoreNetDate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCalendario);
            this.Controls.Add(this.mskControle);
            this.Name = "CoreNetDate";
            this.Size = new System.Drawing.Size(99, 23);
            this.Load += new System.EventHandler(this.LinearDate_Load);
            this.Resize += new System.EventHandler(this.LinearDate_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnCalendario;
        private System.Windows.Forms.MaskedTextBox mskControle;
    }
}
