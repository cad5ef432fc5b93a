using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using PellaRex.Net;
using PellaRex.Net.Modelos;
using static PellaRex.Net.Enums;
using PellaRex.Net.Controller;
using Linear.Controles.Net.Core;
using Linear.Controles.Net.Forms;
using Linear.Controles.Net.Models;
using MSelecaoDados = Linear.Controles.Net.Models.MSelecaoDados;
using System.Reflection;

namespace Linear.Controles.Net.Geral
{
	/// <summary>
	/// Combo box with a code/description selector. When CampoTabela, CampoCodigo and CampoDescricao
	/// are all filled, items come from that table on Load. Otherwise items come only from Add. The
	/// '+' key opens the search dialog.
	/// </summary>
	public class LinearCombo : UserControl
	{
		List<MSelecaoDados> _listaDados;
		MSelecaoDados _modelo;
		private IContainer components;
		private ComboBox cboCombo;

		public enum EnuTipoCarregamento
		{
			codigo, descricao
		}

		public LinearCombo()
		{
			InitializeComponent();
			// _listaDados mirrors the combo items one-to-one and is handed to the search dialog
			// through Modelo, so it must be kept in step with cboCombo.Items.
			this._listaDados = new List<MSelecaoDados>();
			cboCombo.SelectedIndexChanged += CboCombo_SelectedIndexChanged;
		}

		/// <summary>
		/// Adicionar Itens Manualmente?
		/// <para>Caso <see cref="CampoTabela"/> ou <see cref="CampoCodigo"/> ou <see cref="CampoDescricao"/> não estiver informado, será assumido que o controle irá adicionar itens manualmente e irá suprimir o método <see cref="PreencheComboId(ComboBox campo, string campoTabela, string campoCodigo, string campoDescricao, string criterio, EnuExibeCombo tipoInformacao, bool addTodos)"/> do loagind do controle.
		/// </summary>
		private bool AdicionarItensManualmente { get { return (string.IsNullOrWhiteSpace(CampoTabela) || string.IsNullOrWhiteSpace(CampoCodigo) || string.IsNullOrWhiteSpace(CampoDescricao)); } }

		/// <summary>
		/// Representa o campo tabela.
		/// </summary>
		public string CampoTabela { get; set; }

		/// <summary>
		/// Representa o campo código.
		/// </summary>
		public string CampoCodigo { get; set; }
		/// <summary>
		/// Representa o campo descrição.
		/// </summary>
		public string CampoDescricao { get; set; }

		/// <summary>
		/// Representa o critério de busca.
		/// </summary>
		public string CriterioQuery { get; set; }

		/// <summary>
		/// Representa se o campo aceitará to o registro "Todos".
		/// </summary>
		public bool AdicionaTodos { get; set; }

		/// <summary>
		/// Permite o auto complete do combobox?
		/// </summary>
		public bool AutoComplete { get; set; }= true;

		/// <summary>
		/// Forma como será exibido a informação nas combos.
		/// </summary>
		public EnuExibeCombo ExibeInformacaoCombo { get; set; } = EnuExibeCombo.TEnuExibeDescricao;

		private void LinearCombo_Load(object sender, EventArgs e)
		{
			if (this.AutoComplete)
			{
				PellaRexNet.Me.Library.ComboAutoComplete(cboCombo);
			}
			LinearCombo_Resize(sender, e);
			// Loads from the table only when all three field names are set and a database
			// connection exists; otherwise the combo stays empty and waits for Add.
			if (!this.AdicionarItensManualmente && Util.ConectadoBancoDados)
			{
				PellaRexNet.Me.Library.PreencheComboId(cboCombo,this.CampoTabela, this.CampoCodigo, this.CampoDescricao, this.CriterioQuery, this.ExibeInformacaoCombo, this.AdicionaTodos);
				// Copies every loaded item into _listaDados so the search dialog lists the same
				// rows as the combo.
				foreach (ComboboxItem c in this.cboCombo.Items)
				{
					var modelo = new MSelecaoDados()
					{
						CampoCodigo = c.Value.ToString(),
						CampoDescricao = c.Text.ToString()
					};
					this._listaDados.Add(modelo);
				}
			}
		}

		/// <summary>
		/// Lista de dados que compõe o combobox.
		/// </summary>
		public List<MSelecaoDados> ListaDados { get { return this._listaDados; } }

		/// <summary>
		/// Adicione os itens que deverão estar contidos no controle.
		/// <para>Pode ser usado a qualquer momento da programação.</para>
		/// <para>Mesmo assim, o ideal é que seja usado no FormLoad do form em execução.</para>
		/// </summary>
		public void Add(long codigo, string descricao)
		{
			// Ignored in table-bound mode, so manual items never mix with database items.
			if (!this.AdicionarItensManualmente)
			{
				return;
			}
			// Value is always the code as text; Text follows ExibeInformacaoCombo. For code 12 and
			// "Caixa": code only gives "12", CodigoeDescricao gives "12-Caixa", DescricaoeCodigo
			// gives "Caixa-12". Any other value leaves Text unset.
			var item = new ComboboxItem() { Value = codigo.ToString() };
			switch (ExibeInformacaoCombo)
			{
				case EnuExibeCombo.TEnuExibeCodigo:
					{
						item.Text = codigo.ToString();
						break;
					}
				case EnuExibeCombo.TEnuExibeDescricao:
					{
						item.Text = descricao;
						break;
					}
				case EnuExibeCombo.TEnuExibeCodigoeDescricao:
					{
						item.Text = $@"{codigo.ToString()}-{descricao}";
						break;
					}
				case EnuExibeCombo.TEnuExibeDescricaoeCodigo:
					{
						item.Text = $@"{descricao}-{codigo.ToString()}";
						break;
					}
			}
			this.cboCombo.Items.Add(item);
			var modelo = new MSelecaoDados()
			{
				CampoCodigo = item.Value.ToString(),
				CampoDescricao = item.Text
			};
			this._listaDados.Add(modelo);
		}

		/// <summary>
		/// The getter rebuilds the shared instance on every read from the current state.
		/// ItensSelecionados carries the selected code, or "-1" when nothing is selected.
		/// </summary>
		private MSelecaoDados Modelo
		{
			get
			{
				var idselecionado = "-1";
				if (this.cboCombo.Items.Count > 0 && this.cboCombo.SelectedItem != null)
				{
					idselecionado = ((ComboboxItem)this.cboCombo.SelectedItem).Value.ToString();
				}
				if (this._modelo == null)
				{
					this._modelo = new MSelecaoDados();
				}
				// The code column name is passed only in table-bound mode; in manual mode it stays
				// null.
				this._modelo.CampoCodigo = null;
				if (!this.AdicionarItensManualmente)
				{
					this._modelo.CampoCodigo = this.CampoCodigo;
				}
				this._modelo.CampoDescricao = this.CampoDescricao;
				this._modelo.Tabela = this.CampoTabela;
				this._modelo.MultiSelecao = false;
				this._modelo.ItensSelecionados = idselecionado;
				this._modelo.ListaDados = this._listaDados;
				return this._modelo;
			}
			set
			{
				this._modelo = value;
			}
		}

		/// <summary>
		/// Exibe a busca.
		/// </summary>
		private void ExibeBusca()
		{
			try
			{
				// While the dialog is open the combo is set to Simple; the finally block sets
				// DropDownList again even if the dialog or positioning throws.
				var indice = this.cboCombo.SelectedIndex;
				if(this.AutoComplete)
				{
					this.cboCombo.DropDownStyle = ComboBoxStyle.Simple;
				}
				var modelo = this.Modelo;
				modelo.CriterioQuery = this.CriterioQuery;
				using (var tela = new FrmSelecaodeDados(modelo))
				{
					tela.ShowDialog();

					// Checado marks that a choice was made; CampoCodigo is then read as the chosen
					// code and converted to long, so a non-numeric value throws and is reported by
					// the catch.
					if (!(modelo == null) && modelo.Checado)
					{
						PellaRexNet.Me.Library.PosicionaComboPorId(this.cboCombo, Convert.ToInt64(modelo.CampoCodigo));
					}
					else
					{
						this.cboCombo.SelectedIndex = indice;
					}
					modelo = null;
				}
			}
			catch (Exception ex)
			{
				PellaRexNetExeption.ShowException(ex, MethodBase.GetCurrentMethod(), null, true, false);
			}
			finally
			{
				if (this.AutoComplete)
				{
					this.cboCombo.DropDownStyle = ComboBoxStyle.DropDownList;
				}
			}
		}

		/// <summary>
		/// Representa a quantidade de itens existentes na combobox.
		/// </summary>
		public long ListCount { get { return cboCombo.Items.Count; } }

		/// <summary>
		/// Representa o index selecionado.
		/// </summary>
		[DefaultValue(typeof(int), "-1")]
		public int SelectedIndex
		{
			get
			{
				return this.cboCombo.SelectedIndex;
			}
			set
			{
				this.cboCombo.SelectedIndex = value;
			}
		}

		private void cboCombo_KeyDown(object sender, KeyEventArgs e)
		{
			// Keys.Oemplus is the plus key on the main keyboard.
			if (e.KeyCode == Keys.Oemplus)
			{
				this.ExibeBusca();
			}
		}

		/// <summary>
		/// Recupera o combo com base no tipo de retorno escolhido.
		/// </summary>
		public object RecuperaValor(EnuTipoCarregamento tipoRetorno)
		{
			// With no selection it returns -1 for codigo and "" for descricao. The -1 is a boxed
			// int while a selected code is a boxed long, so callers should convert rather than
			// cast.
			if (this.cboCombo.SelectedIndex == -1 || this.cboCombo.Items.Count == 0)
			{
				if (tipoRetorno == EnuTipoCarregamento.codigo)
				{
					return -1;
				}
				else
				{
					return "";
				}
			}
			else
			{
				if (tipoRetorno == EnuTipoCarregamento.codigo)
				{
					var idretornar = ((ComboboxItem)this.cboCombo.SelectedItem).Value.ToString();
					// A blank Value counts as code 0.
					if (string.IsNullOrWhiteSpace(idretornar))
					{
						idretornar = "0";
					}
					return Convert.ToInt64(idretornar);
				}
				else
				{
					return ((ComboboxItem)this.cboCombo.SelectedItem).Text.ToString();
				}
			}
		}

		/// <summary>
		/// Carrega o controle e faz a busca do campo codigo.
		/// </summary>
		public void CarregaControle(string id = null,EnuTipoCarregamento tipoCarregamento = EnuTipoCarregamento.codigo)
		{
			// Null or blank id only clears the selection.
			if (string.IsNullOrWhiteSpace(id))
			{
				this.cboCombo.SelectedIndex = -1;
				return;
			}
			// A numeric id with codigo is located by code; anything else, including a non-numeric
			// id with codigo, is located by text.
			if (tipoCarregamento == EnuTipoCarregamento.codigo && PellaRexNet.Me.Library.IsNumeric(id))
			{
				PellaRexNet.Me.Library.PosicionaComboPorId(this.cboCombo, Convert.ToInt64(id));
				return;
			}
			else
			{
				PellaRexNet.Me.Library.PosicionaCombo(this.cboCombo, id);
				return;
			}
		}

		/// <summary>
		/// Representa a propriedade text da combobox.
		/// </summary>
		public override string Text
		{
			get
			{
				return this.cboCombo.Text;
			}
			set
			{
				this.cboCombo.Text = value;
			}
		}

		/// <summary>
		/// Ajusta a controle.
		/// </summary>
		private void LinearCombo_Resize(object sender, EventArgs e)
		{
			// The inner combo always takes the full size of this control.
			this.cboCombo.Size = this.Size;
		}

		/// <summary>
		/// Limpa o campo.
		/// </summary>
		public void Clear()
		{
			this.cboCombo.Items.Clear();
			this._listaDados.Clear();
			this.SelectedIndex = -1;
		}

		/// <summary>
		/// Representa a quantidade de itens.
		/// </summary>
		public int Count() { return this.cboCombo.Items.Count; }

		/// <summary>
		/// Propriedade: <see cref="TEnuEvento.SelectedIndexChanged"/> do objeto <see cref="LinearCombo"/>.
		/// <para>Evento usado para o usuário receber o index alterado do <see cref="LinearCombo"/>, assim o usuário pode usar este evendo de forma independente no sistema.</para>
		/// </summary>
		public event EventHandler SelectedIndexChanged;

		/// <summary>
		/// Evento <see cref="TEnuEvento.SelectedIndexChanged"/> do objeto <see cref="LinearCombo"/>.
		/// <para>Evento usado para o usuário receber o index alterado do <see cref="LinearCombo"/>, assim o usuário pode usar este evendo de forma independente no sistema.</para>
		/// </summary>
		protected void CboCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Re-raises the inner combo's event; sender is the inner ComboBox, not this control.
			this.SelectedIndexChanged?.Invoke(sender, e);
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
			this.cboCombo = new ComboBox();
			this.SuspendLayout();
			// 
			// cboCombo
			// 
			this.cboCombo.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.cboCombo.FormattingEnabled = true;
			this.cboCombo.Location = new Point(0, 0);
			this.cboCombo.Name = "cboCombo";
			this.cboCombo.Size = new Size(216, 22);
			this.cboCombo.TabIndex = 0;
			this.cboCombo.KeyDown += new KeyEventHandler(this.cboCombo_KeyDown);
			// 
			// LinearCombo
			// 
			this.AccessibleName = "LinearCombo";
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.cboCombo);
			this.Name = "LinearCombo";
			this.Size = new Size(216, 22);
			this.Load += new EventHandler(this.LinearCombo_Load);
			this.Resize += new EventHandler(this.LinearCombo_Resize);
			this.ResumeLayout(false);
		}
	}
}
