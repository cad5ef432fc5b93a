using System.Collections.Generic;

namespace Linear.Controles.Net.Models
{
  public class MSelecaoDados
  {

    /// <summary>
    /// Defaults: order by code, no criteria, pad width 1 so codes stay unpadded, and no company
    /// field.
    /// </summary>
    public MSelecaoDados()
    {
      tipoOrdenacao = EnuTipoOrdenacao.codigo;
      criterioQuery = "";
      FormataCampoCodigo = 1;
      CriaCampoEmpresa = false;
    }

    public string CampoCodigo { get; set; }
    public string CampoDescricao { get; set; }
    public string CampoEmpresa { get; set; }
    public string Tabela { get; set; }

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
    /// Item(ns) que permaneceram selecionados 
    /// Ex.: 1 - Somente o primeiro item da lista
    /// 1, 3, 4 - Os três primeiros itens
    /// </summary>
    public string ItensSelecionados { get; set; }

    public EnuTipoOrdenacao tipoOrdenacao { get; set; }

    public IList<MSelecaoDados> ListaDados { get; set; }

    /// <summary>
    /// Total width for zero-padding CampoCodigo; a width at or below the code's length leaves it
    /// unchanged.
    /// </summary>
    public int FormataCampoCodigo { get; set; }

    public bool CriaCampoEmpresa { get; set; }

    public dynamic Objeto { get; set; }

    /// <summary>
    /// Read after the dialog closes; when true, the grid moves to the row for CampoCodigo.
    /// </summary>
    public bool Checado { get; set; }
  }

  public enum EnuTipoOrdenacao
  {
    codigo,
    descricao
  }
}
