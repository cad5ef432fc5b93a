using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PellaRex.Net.Forms;
using PellaRex.Net.Modelos;
using PellaRex.Net.Controller;

namespace PellaRex.Net.UserControls
{
    public partial class CoreNetComboMultiSelecao : UserControl
    {
        public CoreNetComboMultiSelecao()
        {
            InitializeComponent();

            _listaDados = null;
        }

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
        public string CriterioQuery { get; set; }

        private MSelecaoDados _modelo;

        /// <summary>
        /// Modelo dos dados utilizados no componente, é utilizado para manter persistência da tela.
        /// </summary>
        private MSelecaoDados Modelo
        {
            // Settings are copied from this instance on every read. ListaDados is replaced only when
            // Add was used.
            get
            {
                if (_modelo == null) { _modelo = new MSelecaoDados(); }
                _modelo.CampoCodigo = CampoCodigo;
                _modelo.CampoDescricao = CampoDescricao;
                _modelo.CriterioQuery = CriterioQuery;

                _modelo.Tabela = CampoTabela;
                _modelo.MultiSelecao = true;
                _modelo.SomenteLeitura = false;
                if (_listaDados != null)
                    _modelo.ListaDados = _listaDados;
                return _modelo;
            }
            set { _modelo = value; }
        }

        private List<MSelecaoDados> _listaDados = null;

        /// <summary>
        /// A list supplied through Add takes the place of the table settings. Otherwise the table,
        /// code and description fields are all required, and a missing one throws.
        /// </summary>
        private void ValidaCampos()
        {
            try
            {
                if (_listaDados != null)
                    return;

                if (string.IsNullOrWhiteSpace(Modelo.Tabela)) { throw new PellaRexNetExeption("Propriedade: CampoTabela não informada, se for passar uma lista utilize a propriedade Add."); }
                if (string.IsNullOrWhiteSpace(Modelo.CampoCodigo)) { throw new PellaRexNetExeption("Propriedade: CampoCodigo não informada, se for passar uma lista utilize a propriedade Add."); }
                if (string.IsNullOrWhiteSpace(Modelo.CampoDescricao)) { throw new PellaRexNetExeption("Propriedade: CampoDescricao não informada, se for passar uma lista utilize a propriedade Add."); }
            }
            catch
            {
                throw;
            }
        }
        private const string _nenhumItem = "Nenhum registro";
        private void btnAbrirTela_Click(object sender, EventArgs e)
        {
            try
            {
                // A validation error is shown by the handler below, and the dialog is not opened.
                ValidaCampos();

                using (var frm = new SelecaoDados(Modelo))
                {
                    frm.ShowDialog();

                    // An empty selection shows the "Nenhum registro" placeholder instead of a
                    // blank box.
                    if (string.IsNullOrEmpty(Modelo.ItensSelecionados))
                    {
                        txtVisualizacao.Text = _nenhumItem;
                    }
                    else
                    {
                        txtVisualizacao.Text = Modelo.ItensSelecionados;
                    }
                }
            }
            catch (Exception ex)
            {
                PellaRexNetExeption.ShowException(ex, System.Reflection.MethodBase.GetCurrentMethod(), null, true, false);
            }
        }

        /// <summary>
        /// Propriedade que retorna registros selecionados para SQL.
        /// </summary>
        public string RegistrosSelecionados()
        {
            return Modelo.ItensSelecionados;
        }

        /// <summary>
        /// Propriedade que retorna registros não selecionados para SQL.
        /// </summary>
        public string RegistrosNaoSelecionados()
        {
            return Modelo.ItensNaoSelecionados;
        }

        /// <summary>
        /// Adiciona itens para fonte de dados da tela.
        /// </summary>
        /// <param name="codigo">long com codigo do registro, não será a exibição na tela, apenas para uso futuro no SQL.</param>
        /// <param name="descricao">Informação de descrição que será inserida no grid e exibida para o usuário.</param>
        public void Add(long codigo, string descricao)
        {
            // The list is created on first use. While it stays null, the control loads from the
            // table settings.
            if (_listaDados == null)
                _listaDados = new List<MSelecaoDados>();

            var obj = new MSelecaoDados { CampoCodigo = codigo.ToString(), CampoDescricao = descricao };
            _listaDados.Add(obj);
        }

        private void LinearComboMultiSelecao_Resize(object sender, EventArgs e)
        {
            // Height is pinned to 21 whatever size the designer or layout asks for.
            this.Height = 21;
        }

        private void LinearComboMultiSelecao_Load(object sender, EventArgs e)
        {
            txtVisualizacao.Text = _nenhumItem;
        }
    }
}
