/*
 * Date entry control made of a masked dd/MM/yyyy text box and a button that opens a calendar
 * dialog. Text turns red as it is typed until the mask is full and the date is valid. On leaving
 * the box, AjustaData pads the day and month, widens short years and clamps the date to
 * DataMinima..DataMaxima. F3 fills in today's date, and F5 or the button opens FrmCalendario
 * within the same limits.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Linear.Controles.Net.Core;
using Linear.Controles.Net.Models;
using Linear.Controles.Net.Forms;
using PellaRex.Net.Forms;
using Linear.Controles.Net.Properties;

namespace Linear.Controles.Net.Geral
{
	public class LinearDate : UserControl
	{

		/// <summary>
		/// "Today", read at each use.
		/// </summary>
		private static DateTime _dataNow => DateTime.Now;
		/// <summary>
		/// Both limits start at the full range DateTimePicker accepts, so by default only that
		/// range is enforced.
		/// </summary>
		DateTime _dataMinima = DateTimePicker.MinimumDateTime;
		DateTime _dataMaxima = DateTimePicker.MaximumDateTime;
		private IContainer components;
		private MaskedTextBox mskControle;
		private Button btnCalendario;

		public LinearDate()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Representa a data mínima que poderá ser informada.
		/// </summary>
		public DateTime DataMinima
		{
			get
			{
				return this._dataMinima;
			}
			set
			{
				this._dataMinima = value;
			}
		}

		/// <summary>
		/// representa a data máxima que poderá ser informada.
		/// </summary>
		public DateTime DataMaxima
		{
			get
			{
				return this._dataMaxima;
			}
			set
			{
				// A year of 1 is DateTime's default value, so an unset maximum becomes DataMinima
				// plus 3000 years.
				if (value.Year == 1)
				{
					value = this.DataMinima.AddYears(3000);
				}
				this._dataMaxima = value;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Bindable(true)]
		[DefaultValue(typeof(string), "")]

		/// <summary>
		/// Representa o Text do controle.
		/// </summary>
		public override string Text
		{
			get { return this.mskControle.Text; }
			set { this.mskControle.Text = value; }
		}

		/// <summary>
		/// Ajusta a data digitada, evitar que seja uma data inválida.
		/// </summary>
		private string AjustaData(string data)
		{
			// Today's date is returned whenever splitting or converting the text throws, because
			// the catch below is empty.
			var dataRetorno = _dataNow.ToString("dd/MM/yyyy");
			try
			{
				var dadosdata = data.Split('/');
				for (var i = 0; i < 3; i++)
				{
					// The mask leaves '_' in empty positions; these are removed so "5_" becomes
					// "5" and then "05".
					dadosdata[i] = dadosdata[i].Replace('_', ' ').Trim();
					if (i <= 1)
					{
						dadosdata[i] = dadosdata[i].PadLeft(2, '0');
					}
					else
					{
						var numero = Convert.ToInt32(dadosdata[i]);
						var digitos = dadosdata[i].Count();
						switch (digitos)
						{
							// One digit "5" becomes "2005", and three digits "024" become "2024".
							case 1:
								dadosdata[i] = "200" + dadosdata[i];
								break;
							case 3:
								dadosdata[i] = "2" + dadosdata[i];
								break;
							case 2:
								// Two digits are compared with the last two digits of the current
								// year; with those digits at 25, "40" gives 15 ≥ 10 and becomes
								// 1940, while "30" gives 5 and becomes 2030.
								if (numero - Convert.ToInt32(_dataNow.Year.ToString().Substring(2, 2)) >= 10)
								{
									dadosdata[i] = "19" + dadosdata[i];
								}
								else
								{
									dadosdata[i] = "20" + dadosdata[i];
								}
								break;
							// Four-digit years are kept, and so is any other length, which may
							// fail in the conversion below and fall back to today.
							default:
								break;
						}
					}
				}
				dataRetorno = dadosdata[0] + "/" + dadosdata[1] + "/" + dadosdata[2];
				// Clamping is applied after the year is widened, so the limits are compared with a
				// full date.
				if (Convert.ToDateTime(dataRetorno) < this.DataMinima)
				{
					dataRetorno = this.DataMinima.ToString("dd/MM/yyyy");
				}
				if(Convert.ToDateTime(dataRetorno) > this.DataMaxima)
				{
					dataRetorno = this.DataMaxima.ToString("dd/MM/yyyy");
				}
			}
			catch { }
			return dataRetorno;
		}
		private void mskControle_Leave(object sender, EventArgs e)
		{
			var data = AjustaData(mskControle.Text);
			if (Util.Me.IsDataValida(data))
			{
				mskControle.Text = data;
			}
			else
			{
				return;
			}
		}
		private void SetMaskedTextBoxSelectAll(MaskedTextBox controle)
		{
			controle.Focus();
			controle.SelectAll();
		}

		private void mskControle_Enter(object sender, EventArgs e)
		{
			// Select-all is deferred with BeginInvoke so it runs after focus handling has
			// finished, rather than inside the Enter event.
			this.BeginInvoke((Action)(() => SetMaskedTextBoxSelectAll((MaskedTextBox)sender)));
		}

		private void LinearDate_Resize(object sender, EventArgs e)
		{
			// The extra pixel matches the button sitting at x = 71 beside the 70-wide text box.
			this.Width = this.mskControle.Width + btnCalendario.Width + 1;
			this.Height = this.mskControle.Height;
		}

		private void btnCalendario_Click(object sender, EventArgs e)
		{
			var data = _dataNow;
			if (Util.Me.IsDataValida(this.mskControle.Text))
			{
				data = Convert.ToDateTime(this.mskControle.Text);
			}
			var modelo = new PellaRex.Net.Modelos.MUserControlCalendario();
			modelo.DataAtual = data;
			modelo.DataMinima = this.DataMinima;
			modelo.DataMaxima = this.DataMaxima;
			using (var tela = new FrmCalendario(modelo))
			{
				// The dialog opens at the screen position just right of the text box, next to the
				// button.
				var pontoNaTela = this.PointToScreen(Point.Empty);
				pontoNaTela.X += this.mskControle.Width;
				tela.Location = pontoNaTela;
				tela.StartPosition = FormStartPosition.Manual;
				tela.ShowDialog();
				// A returned year of 1 means the dialog left the default value, so the typed text
				// is kept.
				if (tela.ModeloCalendario.DataAtual.Year != 1)
				{
					this.mskControle.Text = tela.ModeloCalendario.DataAtual.ToString("dd/MM/yyyy");
				}
				mskControle.Focus();
			} 
		}

		private void LinearDate_Load(object sender, EventArgs e)
		{
			LinearDate_Resize(sender, e);
			this.mskControle.Text = "";
		}

		private void mskControle_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.F3:
					{
						this.mskControle.Text = _dataNow.ToString("dd/MM/yyyy");
						break;
					}
				case Keys.F5:
					{
						btnCalendario_Click(sender, e);
						break;
					}
			}

		}

		private void mskControle_TextChanged(object sender, EventArgs e)
		{
			if (!this.mskControle.MaskFull)
			{
				this.mskControle.ForeColor = Color.Red;
			}
			else
			{
				if (Util.Me.IsDataValida(this.mskControle.Text))
				{
					this.mskControle.ForeColor = Color.Black;
				}
				else
				{
					this.mskControle.ForeColor = Color.Red;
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

		private void InitializeComponent()
		{
			this.mskControle = new MaskedTextBox();
			this.btnCalendario = new Button();
			this.SuspendLayout();
			// 
			// mskControle
			// 
			this.mskControle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.mskControle.Location = new Point(0, 0);
			this.mskControle.Mask = "##/##/####";
			this.mskControle.Name = "mskControle";
			this.mskControle.Size = new Size(70, 21);
			this.mskControle.TabIndex = 0;
			this.mskControle.TextChanged += new EventHandler(this.mskControle_TextChanged);
			this.mskControle.Enter += new EventHandler(this.mskControle_Enter);
			this.mskControle.KeyDown += new KeyEventHandler(this.mskControle_KeyDown);
			this.mskControle.Leave += new EventHandler(this.mskControle_Leave);
			// 
			// btnCalendario
			// 
			this.btnCalendario.Image = Resources.favicon1;
			this.btnCalendario.Location = new Point(71, 0);
			this.btnCalendario.Name = "btnCalendario";
			this.btnCalendario.Size = new Size(24, 21);
			this.btnCalendario.TabIndex = 8;
			this.btnCalendario.TabStop = false;
			this.btnCalendario.UseVisualStyleBackColor = true;
			this.btnCalendario.Click += new EventHandler(this.btnCalendario_Click);
			// 
			// LinearDate
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Control;
			this.Controls.Add(this.btnCalendario);
			this.Controls.Add(this.mskControle);
			this.Name = "LinearDate";
			this.Size = new Size(99, 23);
			this.Load += new EventHandler(this.LinearDate_Load);
			this.Resize += new EventHandler(this.LinearDate_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}

}
