/*
 * Shows a month calendar limited to the model's DataMinima to DataMaxima range and opened on
 * DataAtual, then writes the chosen date back into that same model before closing, so the caller
 * reads the result from the model afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PellaRex.Net.Modelos;

namespace PellaRex.Net.Forms
{
	/// <summary>
	/// Borderless pop-up that returns its result by changing the MUserControlCalendario passed in.
	/// </summary>
	public class FrmCalendario : Form
	{
		private IContainer components;
		private MonthCalendar Calendario;

		public MUserControlCalendario ModeloCalendario { get; set; }

		public FrmCalendario(MUserControlCalendario modelo)
		{
			this.InitializeComponent();
			this.ModeloCalendario = modelo;
			this.Calendario.MinDate = this.ModeloCalendario.DataMinima;
			this.Calendario.MaxDate = this.ModeloCalendario.DataMaxima;
			// SetDate runs after MinDate and MaxDate are applied.
			this.Calendario.SetDate(modelo.DataAtual);
		}

		private void Calendario_DateSelected(object sender, DateRangeEventArgs e)
		{
			// Clicking a date stores it and closes.
			var data = ((MonthCalendar)sender).SelectionStart;
			this.ModeloCalendario.DataAtual = data;
			this.Close();
		}

		/// <summary>
		/// KeyPreview is set, so the form sees these keys before the calendar does.
		/// </summary>
		private void FrmCalendario_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Escape:
					{
						// The default DateTime (year 1) tells LinearDate the choice was cancelled.
						this.ModeloCalendario.DataAtual = new DateTime();
						this.Close();
						break;
					}
				case Keys.Enter:
					{
						// Enter accepts the highlighted date, the same as a click.
						this.ModeloCalendario.DataAtual = this.Calendario.SelectionStart;
						this.Close();
						break;
					}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// StartPosition is Manual, so the caller sets Location before showing the form.
		/// </summary>
		private void InitializeComponent()
		{
			this.Calendario = new MonthCalendar();
			this.SuspendLayout();
			// 
			// Calendario
			// 
			this.Calendario.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.Calendario.Location = new Point(5, 4);
			this.Calendario.Name = "Calendario";
			this.Calendario.TabIndex = 0;
			this.Calendario.DateSelected += new DateRangeEventHandler(this.Calendario_DateSelected);
			// 
			// FrmCalendario
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.FromArgb(255, 128, 128);
			this.ClientSize = new Size(237, 170);
			this.Controls.Add(this.Calendario);
			this.FormBorderStyle = FormBorderStyle.None;
			this.KeyPreview = true;
			this.Name = "FrmCalendario";
			this.StartPosition = FormStartPosition.Manual;
			this.KeyDown += new KeyEventHandler(this.FrmCalendario_KeyDown);
			this.ResumeLayout(false);
		}
	}
}
