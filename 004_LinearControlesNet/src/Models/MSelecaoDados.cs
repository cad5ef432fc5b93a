using System;
using System.Collections.Generic;
using PellaRex.Net.Modelos;
using Linear.Controles.Net.Forms;

namespace Linear.Controles.Net.Models
{
    /// <summary>
    /// Atributos do modelo <see cref="MSelecaoDados"/>.
    /// <para>Armazena parâmetros da rotina principal <see cref="FrmSelecaodeDados"/>.</para>
    /// </summary>
    public class MSelecaoDados : BaseModel
    {
        /// <summary>
        /// Defaults: order by code, no criteria and no company field; FormataCampoCodigo stays 6.
        /// </summary>
        public MSelecaoDados()
        {
            tipoOrdenacao = EnuTipoOrdenacao.codigo;
            criterioQuery = "";
            CriaCampoEmpresa = false;
        }

        /// <summary>
        /// Atribui a lista de dados exibida na tela de seleção.
        /// </summary>
        public List<MSelecaoDados> ListaDados;

        /// <summary>
        /// Checado.
        /// </summary>
        public bool Checado { get; set; }

        /// <summary>
        /// Atribui a formatação do campo código em caracteres.
        /// </summary>
        public int FormataCampoCodigo { get; set; } = 6;

        /// <summary>
        /// Atribui o nome da tabela para consulta no banco de dados.
        /// </summary>
        public string Tabela { get; set; }

        /// <summary>
        /// Atribui o nome da coluna do campo código.
        /// </summary>
        public string CampoCodigo { get; set; }

        /// <summary>
        /// Atribui o nome da coluna do campo código da empresa.
        /// </summary>
        public string CampoEmpresa { get; set; }

        /// <summary>
        /// Atribui o nome da coluna do campo descrição.
        /// </summary>
        public string CampoDescricao { get; set; }

        /// <summary>
        /// Atribui o critério de pesquisa da qyery dos dados.
        /// </summary>
        private string criterioQuery;
        public string CriterioQuery
        {
            get { return criterioQuery; }

            // "WHERE " is prepended, so assign only the condition; assigning "" still yields "WHERE ".
            set { criterioQuery = "WHERE " + value; }
        }

        /// <summary>
        /// Nome do grid que deve receber a informação
        /// Ex.: GrdProduto
        /// </summary>
        public string NomeGrid { get; set; }

        /// <summary>
        /// Essa propriedade será habilitada quando NomeGrid não for null e
        /// quando a coluna estiver como visível e selecionado o item do grid
        /// que devera ser retornado
        /// Ex.: Se colunas for:
        /// Coluna 0 IdInterno = visível
        /// Coluna 1 Código = visível
        /// Coluna 2 Descrição = visível
        /// 
        /// Vou querer pegar o item selecionado no formulário de Linear.Controles.Forms.FrmDadosProduto
        /// na Coluna 1
        /// </summary>
        public int NumeroColuna { get; set; }

        /// <summary>
        /// Itens que devem ser selecionados no checkboxList com base nos dados pré existentes vindo da tabela - relation.
        /// </summary>
        public string ItensSelecionados { get; set; }

        /// <summary>
        /// Itens que não devem ser selecionados no checkboxList com base nos dados pré existentes vindo da tabela - relation.
        /// </summary>
        public string ItensNaoSelecionados { get; set; }

        /// <summary>
        /// Empresas que devem ser selecionadas no checkboxList com base nos dados pré existentes vindo da tabela - relation.
        /// </summary>
        public List<Tuple<int, long>> ListacomEmpresaSelecionada { get; set; }

        ///<summary>
        /// Atribui se o checkboxList deve ser somente leitura.
        /// </summary>
        public bool SomenteLeitura { get; set; }

        /// <summary>
        /// Atribui se o CheckBoxList pode selecionar várias opções, caso seja falso, só poderá ser selecionado uma opção.
        /// </summary>
        public bool MultiSelecao { get; set; }

        /// <summary>
        /// Atribui a ordenação que a query irá executar.
        /// </summary>
        public EnuTipoOrdenacao Ordenacao { get; set; }

        public EnuTipoOrdenacao tipoOrdenacao { get { return Ordenacao; } set { Ordenacao = value; } }

        public bool CriaCampoEmpresa { get; set; }

        public dynamic Objeto { get; set; }
    }

    public enum EnuTipoOrdenacao
    {
        codigo,
        descricao
    }

    /// <summary>
    /// Atributos do modelo <see cref="MSelecaoDadosAdd"/>.
    /// <para>Armazena parâmetros do método Add <see cref="Geral.LinearCombo"/>.</para>
    /// </summary>
    public class MSelecaoDadosAdd
    {
        /// <summary>
        /// Adiciona id na lista.
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Adiciona descrição na lista.
        /// </summary>
        public string Descricao { get; set; }
    }
}
