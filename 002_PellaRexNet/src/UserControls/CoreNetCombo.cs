/*
 * Wraps a single ComboBox whose entries come from one of two sources. They are loaded from a
 * database table on Load when CampoTabela, CampoCodigo and CampoDescricao are all set and a
 * connection exists, or added through Add when any of the three is blank. Each entry is also
 * recorded as an MSelecaoDados in _listaDados, and Clear empties both together. Pressing the plus
 * key opens the SelecaoDados dialog with a model built from the current settings, then moves the
 * selection to the code chosen there. RecuperaValor and CarregaControle read and set the selection
 * by code or by shown text.
 */
using PellaRex.Net.Controller;
using PellaRex.Net.Forms;
using PellaRex.Net.Modelos;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace PellaRex.Net.UserControls
{
    public partial class CoreNetCombo : UserControl
    {
        public CoreNetCombo()
        {
            InitializeComponent();

            _listaDados = new List<MSelecaoDados>();
        }

        /// <summary>
        /// Mirror of the combo entries, one record per item in the order added; the same list
        /// object is handed to the search dialog through Modelo.ListaDados.
        /// </summary>
        private List<MSelecaoDados> _listaDados;
        private MSelecaoDados _modelo;
        /// <summary>
        /// Reuses one MSelecaoDados and overwrites its fields on every read, so each search starts
        /// from the control's current state. ItensSelecionados is the selected item's value, or
        /// "-1" when the list is empty or nothing is selected. Checado is reset to false here, so a
        /// later true can only come from the dialog.
        /// </summary>
        private MSelecaoDados Modelo
        {
            get
            {
                string itensSelecionados = "-1";

                if (cboCombo.Items.Count > 0)
                {
                    if (cboCombo.SelectedItem != null)
                    {
                        itensSelecionados = (cboCombo.SelectedItem as ComboboxItem).Value.ToString();
                    }
                }

                if (_modelo == null) { _modelo = new MSelecaoDados(); }
                _modelo.CampoCodigo = null;
                // In manual mode, where at least one of the three field names is blank, the code
                // field is left null.
                if (AdicionarItensManualmente == false) { _modelo.CampoCodigo = CampoCodigo; }
                _modelo.CampoDescricao = CampoDescricao;
                _modelo.Tabela = CampoTabela;
                _modelo.MultiSelecao = false;
                _modelo.Checado = false;
                _modelo.ItensSelecionados = itensSelecionados;
                _modelo.ListaDados = _listaDados;
                return _modelo;
            }
            set { _modelo = value; }
        }
        #region Propriedades

        /// <summary>
        /// Adicionar item todos
        /// </summary>
        public bool AdicionaTodos { get; set; } = false;

        /// <summary>
        /// Habilita autocomplete do combo
        /// </summary>
        public bool AutoComplete { get; set; } = true;

        /// <summary>
        /// Propriedade para escolher qual informação o combo vai exibir
        /// </summary>
        public Enums.EnuExibeCombo ExibeInformacaoCombo { get; set; } = Enums.EnuExibeCombo.SomenteDescricao;

        /// <summary>
        /// Enumerador do tipo da carga
        /// </summary>
        public enum EnuTipoCarregamento
        {
            /// <summary>
            /// Código  
            /// </summary>
            codigo = 0,

            /// <summary>
            /// Descrição
            /// </summary>
            descricao = 1
        }
        #endregion

        #region Valida informações para add manual
        /// <summary>
        /// True when any of CampoTabela, CampoCodigo or CampoDescricao is blank or whitespace. For
        /// example, setting only CampoTabela and CampoCodigo still gives true, so Load skips the
        /// database fill and Add is accepted.
        /// </summary>
        private bool AdicionarItensManualmente
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(CampoTabela) &&
                    !string.IsNullOrWhiteSpace(CampoCodigo) &&
                    !string.IsNullOrWhiteSpace(CampoDescricao))
                {
                    return false;
                }
                return true;
            }
        }
        #endregion

        #region Configura dados do combo

        /// <summary>
        /// Propriedade campo tabela (from)
        /// </summary>
        public string CampoTabela { get; set; }

        /// <summary>
        /// Propriedade campo codigo (Value)
        /// </summary>
        public string CampoCodigo { get; set; }

        /// <summary>
        /// Propriedade campo descrição (Text)
        /// </summary>
        public string CampoDescricao { get; set; }
        #endregion

        #region Eventos
        private void CoreNetCombo_Load(object sender, EventArgs e)
        {
            // Autocomplete is configured before items are loaded, and the resize call fits the
            // inner combo to the control's size.
            if (AutoComplete) { PellaRexNet.Me.Library.ComboAutoComplete(cboCombo); }
            CoreNetCombo_Resize(sender, e);

            // The database fill runs only when all three field names are set and Utilitarios
            // reports a connection; otherwise the combo keeps whatever Add put in it.
            if (AdicionarItensManualmente == false && Utilitarios.ConectadoBancoDados)
            {
                PellaRexNet.Me.Library.PreencheComboId(
                    cboCombo,
                    CampoTabela,
                    CampoCodigo,
                    CampoDescricao,
                    CriterioQuery,
                    ExibeInformacaoCombo,
                    AdicionaTodos);

                // Each filled item's Value and Text are copied into _listaDados, reading the item
                // as a ComboboxItem.
                foreach (var item in cboCombo.Items)
                {
                    var dado = new MSelecaoDados() { CampoCodigo = (item as ComboboxItem).Value.ToString(), CampoDescricao = (item as ComboboxItem).Text.ToString() };
                    _listaDados.Add(dado);
                }
            }
        }
        #endregion

        public string CriterioQuery { get; set; }

        /// <summary>
        /// Adiciona valores no combo quando o mesmo não é alimentado por banco
        /// </summary>
        /// <param name="codigo">codigo</param>
        /// <param name="descricao">descricao</param>
        public void Add(long codigo, string descricao)
        {
            // Ignored when the control is database-bound, so manual entries never mix with table
            // rows.
            if (AdicionarItensManualmente == false) { return; }

            var comboBoxItem = new ComboboxItem { Value = codigo.ToString() };
            // Shown text follows ExibeInformacaoCombo. For code 7 and description "Box",
            // CodigoDescricao gives "7-Box" and DescricaoCodigo gives "Box-7", while Value stays
            // "7" in every case.
            switch (ExibeInformacaoCombo)
            {
                case Enums.EnuExibeCombo.SomenteCodigo:
                    comboBoxItem.Text = codigo.ToString();
                    break;
                case Enums.EnuExibeCombo.SomenteDescricao:
                    comboBoxItem.Text = descricao;
                    break;
                case Enums.EnuExibeCombo.CodigoDescricao:
                    comboBoxItem.Text = String.Format("{0}-{1}", codigo.ToString(), descricao);
                    break;
                case Enums.EnuExibeCombo.DescricaoCodigo:
                    comboBoxItem.Text = String.Format("{0}-{1}", descricao, codigo.ToString());
                    break;
            }
            cboCombo.Items.Add(comboBoxItem);

            var dado = new MSelecaoDados() { CampoCodigo = comboBoxItem.Value.ToString(), CampoDescricao = comboBoxItem.Text };
            _listaDados.Add(dado);
        }

        /// <summary>
        /// Saves the current index before the dialog so it can be restored when nothing is
        /// confirmed.
        /// </summary>
        private void ExibeBusca()
        {
            try
            {
                var indice = cboCombo.SelectedIndex;
                // Altera combo para simples e revolta dnv antes de abrir a tela para evitar bug de item duplicado
                if (AutoComplete) { cboCombo.DropDownStyle = ComboBoxStyle.Simple; }

                var modelo = this.Modelo;
                // CriterioQuery is set here because the Modelo getter does not copy it.
                modelo.CriterioQuery = CriterioQuery;

                using (var frm = new SelecaoDados(modelo))
                {
                    frm.ShowDialog();

                    // Checado was reset to false by the Modelo getter, so this branch covers a
                    // dialog closed without a confirmed choice.
                    if ((modelo == null) || (modelo.Checado == false)) { cboCombo.SelectedIndex = indice; return; }

                    PellaRexNet.Me.Library.PosicionaComboPorId(cboCombo, Convert.ToInt64(modelo.CampoCodigo));

                    modelo = null;
                }
            }
            catch (Exception ex)
            {
                PellaRexNetExeption.ShowException(ex, System.Reflection.MethodBase.GetCurrentMethod(), null, true, false);
            }
            finally
            {
                // Runs on the early return and after an exception too, so the combo ends in
                // DropDownList style whenever AutoComplete is on.
                if (AutoComplete) { cboCombo.DropDownStyle = ComboBoxStyle.DropDownList; }
            }
        }

        /// <summary>
        /// Quantidade de itens no combo
        /// </summary>
        public long ListCount
        {
            get
            {
                return cboCombo.Items.Count;
            }
        }

        /// <summary>
        /// Propriedade para retornar o index do combo
        /// </summary>
        [DefaultValue(typeof(int), "-1")]
        public int SelectedIndex
        {
            get
            {
                return cboCombo.SelectedIndex;
            }
            set
            {
                cboCombo.SelectedIndex = value;
            }
        }
        private void cboCombo_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the OEM plus key opens the search; other keys are left to the combo.
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Oemplus:
                    ExibeBusca();
                    break;
            }
        }
        /// <summary>
        /// Metodo recupera valor
        /// </summary>
        /// <param name="tipoRetorno">Retorno codigo ou descricao</param>
        /// <returns>Retorna valor do provider/display member, caso valor seja vazio retorna "" ou -1</returns>
        public Object RecuperaValor(EnuTipoCarregamento tipoRetorno)
        {
            // With no selection, a code request gets the int -1 and a text request gets an empty
            // string.
            if ((cboCombo.SelectedIndex == -1) || (cboCombo.Items.Count == 0))
            {
                if (tipoRetorno == EnuTipoCarregamento.codigo) return -1;
                return "";
            }
            else
            {
                if (tipoRetorno == EnuTipoCarregamento.codigo)
                {
                    // A blank value is read as 0, so Value "" returns 0L and Value "42" returns
                    // 42L; a non-numeric value makes Convert.ToInt64 throw.
                    string retorno = (cboCombo.SelectedItem as ComboboxItem).Value.ToString();
                    if (string.IsNullOrWhiteSpace(retorno))
                        retorno = "0";

                    return Convert.ToInt64(retorno);
                }
                else
                    return (cboCombo.SelectedItem as ComboboxItem).Text.ToString();
            }
        }

        /// <summary>
        /// Método para carregar valor no controle
        /// </summary>
        /// <param name="id">Código ou descrição a posicionar</param>
        public void CarregaControle(string id = null, EnuTipoCarregamento tipoCarregamento = EnuTipoCarregamento.codigo)
        {
            // A null or blank id clears the selection. A numeric id in codigo mode is matched by
            // id; anything else, including a non-numeric id such as "ABC" in codigo mode, is
            // matched by shown text.
            if (string.IsNullOrWhiteSpace(id))
            {
                cboCombo.SelectedIndex = -1;
            }
            else
            {
                if (tipoCarregamento == EnuTipoCarregamento.codigo && PellaRexNet.Me.Library.IsNumeric(id))
                    PellaRexNet.Me.Library.PosicionaComboPorId(cboCombo, Convert.ToInt64(id));
                else
                    PellaRexNet.Me.Library.PosicionaCombo(cboCombo, id);
            }
        }

        /// <summary>
        /// Hooked to the inner combo's Resize and called from Load, it sets the combo back to the
        /// user control's size.
        /// </summary>
        private void CoreNetCombo_Resize(object sender, EventArgs e)
        {
            cboCombo.Size = this.Size;
        }

        /// <summary>
        /// Método para limpar conteúdos do controle.
        /// </summary>
        public void Clear()
        {
            // Items and the mirror list are cleared together so _listaDados keeps matching the
            // combo.
            cboCombo.Items.Clear();
            _listaDados.Clear();
            cboCombo.SelectedIndex = -1;
        }
    }
}
