using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using PellaRex.Net;
using static PellaRex.Net.Enums;
using PellaRex.Net.Controller;

namespace Linear.Controles.Net.Geral
{
	/// <summary>
	/// Decimal field that uses a comma as decimal separator and is reformatted through Moeda on
	/// Leave.
	/// </summary>
	public class LinearMoeda : UserControl
	{
		int _qtdDecimais = 2;
		decimal _valorMaximo = 999999999999.99M;
		decimal _valorMinimo = -999999999999.99M;
		bool _aceitaValoresNegativos = false;
		private IContainer components;
		private TextBox txtBase;

		public LinearMoeda()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Representa a quantidade de casas decimais do campo: <see cref="LinearMoeda"/>.
		/// </summary>
		[Browsable(true)]
		[Bindable(true)]
		public int Decimais
		{
			get
			{
				return _qtdDecimais;
			}
			set
			{
				_qtdDecimais = value;
			}
		}

		/// <summary>
		/// Representa o valor máximo que o controle: <see cref="LinearMoeda"/> aceita.
		/// </summary>
		[Browsable(true)]
		[Bindable(true)]
		public decimal ValorMaximoPermitido
		{
			get
			{
				return _valorMaximo;
			}
			set
			{
				_valorMaximo = value;
			}
		}

		/// <summary>
		/// Representa o valor mínimo que o controle: <see cref="LinearMoeda"/> aceita.
		/// </summary>
		[Browsable(true)]
		[Bindable(true)]
		public decimal ValorMinimoPermitido
		{
			get
			{
				return _valorMinimo;
			}
			set
			{
				_valorMinimo = value;
			}
		}

		/// <summary>
		/// Representa se o controle aceita valores negativos (facultativo).
		/// </summary>
		[Browsable(true)]
		[Bindable(true)]
		public bool AceitaValoresNegativos
		{
			get
			{
				return _aceitaValoresNegativos;
			}
			set
			{
				_aceitaValoresNegativos = value;
			}
		}

		private void txtBase_Leave(object sender, EventArgs e)
		{
			if (string.IsNullOrWhiteSpace(txtBase.Text))
			{
				txtBase.Text = "0";
			}
			var valor = 0M;
			try
			{
				// Dots are turned into commas before parsing, so "1.5" is read as 1,5 under a
				// comma-decimal culture.
				valor = Convert.ToDecimal(txtBase.Text.Replace('.', ','));
			}
			catch
			{
				// On invalid input the text is left unformatted and focus returns to the box.
				PellaRexNet.Me.Library.MsgBox("O valor informado é inválido, verifique.", TipoMensagem.Erro);
				txtBase.Focus();
				txtBase.Select();
				return;
			}
			this.CarregaControle(valor);
		}

		private void txtBase_KeyPress(object sender, KeyPressEventArgs e)
		{
			var text = txtBase.Text;
			// With an empty box no key is filtered at all.
			if (string.IsNullOrWhiteSpace(text))
			{
				return;
			}
			// Blocks a second comma, a dot once a comma exists, and a second minus.
			if ((e.KeyChar == ',' & text.Contains(',')) | (e.KeyChar == '.' & text.Contains(',')) | (e.KeyChar == '-' & text.Contains('-')))
			{
				e.Handled = true;
				return;
			}
			else
			{
				e.Handled = false;
			}
			// Minus is in the allowed set only when the minimum is negative and
			// AceitaValoresNegativos is true; by default it is false, so minus is left out.
			var teclasPermitidas = (ValorMinimoPermitido < 0 && AceitaValoresNegativos) ? "0123456789,-" : "0123456789,";
			PellaRexNet.Me.Library.ObrigaTeclas(e, txtBase, teclasPermitidas);
		}

		/// <summary>
		/// Retorna o valor do campo usando ponto como separador decimal.
		/// </summary>
		public string GvGpt()
		{
			if (string.IsNullOrEmpty(txtBase.Text))
			{
				txtBase.Text = "0";
			}
			// Writes "0" into the box when empty; "12,50" is returned as "12.50".
			return txtBase.Text.Replace(',', '.');
		}

		/// <summary>
		/// Representa o controle text.
		/// </summary>
		public override string Text
		{
			get
			{
				return txtBase.Text;
			}
			set
			{
				txtBase.Text = value;
			}
		}

		/// <summary>
		/// Valida o valor inserido no campo: <see cref="LinearMoeda"/> com relação ao valor mínimo e máximo parametrizado nas propriedades
		/// <para> <see cref="LinearMoeda.ValorMinimoPermitido"/> e <see cref="LinearMoeda.ValorMaximoPermitido"/>.</para>
		/// Caso seja menor ou maior, exibe uma exceção com a informação.
		/// </summary>
		public void ValidaValoresMinimoeMaximo()
		{
			try
			{
				var mvalor = txtBase.Text.Replace('.', ',');
				if (string.IsNullOrWhiteSpace(mvalor))
				{
					mvalor = "0";
				}
				var valor = Convert.ToDecimal(mvalor);
				// Both limits are inclusive; blank text counts as zero.
				if (valor < this.ValorMinimoPermitido)
				{
					// The limit is always shown with 2 decimals, whatever Decimais is.
					throw new PellaRexNetExeption("O valor mínimo permitido é de: " + PellaRexNet.Me.Library.Moeda(this.ValorMinimoPermitido, 2) + ".");
				}
				else if (valor > this.ValorMaximoPermitido)
				{
					throw new PellaRexNetExeption("O valor máximo permitido é de: " + PellaRexNet.Me.Library.Moeda(this.ValorMaximoPermitido, 2) + ".");
				}
			}
			catch (OverflowException)
			{
				txtBase.Focus();
				txtBase.Select();
				throw new PellaRexNetExeption("O valor informado é inválido, verifique.");
			}
			catch
			{
				txtBase.Focus();
				txtBase.Select();
				throw;
			}
		}

		/// <summary>
		/// Carrega o valor no text.
		/// </summary>
		public void CarregaControle(decimal valor)
		{
			txtBase.Text = PellaRexNet.Me.Library.Moeda(valor, this.Decimais);
		}

		/// <summary>
		/// Valor atual do do campo.
		/// </summary>
		public decimal Value
		{
			get
			{
				// Reading Value writes "0" into a blank box, and parses without the dot-to-comma
				// replacement.
				if (string.IsNullOrWhiteSpace(txtBase.Text))
				{
					txtBase.Text = "0";
				}
				return Convert.ToDecimal(txtBase.Text);
			}
		}

		private void LinearMoeda_Resize(object sender, EventArgs e)
		{
			// Width never drops below 20 px; height always follows the text box.
			if (this.Width <= 20)
			{
				this.Width = 20;
			}
			txtBase.Width = this.Width;
			this.Height = txtBase.Height;
		}

		/// <summary>
		/// Limpa o campo.
		/// </summary>
		public void Clear()
		{
			this.CarregaControle(0);
		}

		private void txtBase_Enter(object sender, EventArgs e)
		{
			PellaRexNet.Me.Library.SelecionaCampo(this.txtBase);
		}

		private void LinearMoeda_Load(object sender, EventArgs e)
		{
			// Digits of the maximum plus one character: the default 999999999999.99 has 14 digits,
			// giving 15.
			var maxvalor = Convert.ToString(this.ValorMaximoPermitido).Replace(".","").Replace(",","");
			this.txtBase.MaxLength = maxvalor.Length + 1;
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
			this.txtBase = new TextBox();
			this.SuspendLayout();
			// 
			// txtBase
			// 
			this.txtBase.Location = new Point(0, 0);
			this.txtBase.Name = "txtBase";
			this.txtBase.Size = new Size(80, 20);
			this.txtBase.TabIndex = 0;
			this.txtBase.Text = "0,00";
			this.txtBase.TextAlign = HorizontalAlignment.Right;
			this.txtBase.Enter += new EventHandler(this.txtBase_Enter);
			this.txtBase.KeyPress += new KeyPressEventHandler(this.txtBase_KeyPress);
			this.txtBase.Leave += new EventHandler(this.txtBase_Leave);
			// 
			// LinearMoeda
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.txtBase);
			this.Name = "LinearMoeda";
			this.Size = new Size(80, 20);
			this.Load += new EventHandler(this.LinearMoeda_Load);
			this.Resize += new EventHandler(this.LinearMoeda_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
