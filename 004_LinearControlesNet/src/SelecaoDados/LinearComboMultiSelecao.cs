/*
 * A read-only text box and a button that opens the data selection form in multi-select mode over
 * one selection model kept by the control. The model is driven either by a table and column names
 * set as properties, or by an in-memory list filled with Add. The Modelo getter copies the current
 * property values into the model on every read, so changes made after construction still reach the
 * form. After the dialog, the text box shows the chosen items string, or a placeholder when it is
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PellaRex.Net;
using Linear.Controles.Net.Models;
using Linear.Controles.Net.Forms;
using PellaRex.Net.Controller;
using System.Reflection;

namespace Linear.Controles.Net.SelecaoDados
{
  public partial class LinearComboMultiSelecao : UserControl
  {
    public LinearComboMultiSelecao()
    {
      InitializeComponent();

      // The company/item list is created here, so RegistrosEmpresasSelecionadas is not null before
      // the first dialog.
      _modelo = new MSelecaoDados()
      {
        ListacomEmpresaSelecionada = new List<Tuple<int, long>>()
      };

    }

    public EnuTipoOrdenacao Ordenacao { get; set; } = EnuTipoOrdenacao.descricao;

    /// <summary>
    /// Each read overwrites the column, table, criterion and ordering fields from the public
    /// properties and forces multi-select, editable mode. ItensSelecionados, ListaDados and the
    /// company list are left untouched, so they carry over between dialogs.
    /// </summary>
    private MSelecaoDados Modelo
    {
      get
      {
        _modelo.CampoCodigo = CampoCodigo;
        _modelo.CampoEmpresa = CampoEmpresa;
        _modelo.CampoDescricao = CampoDescricao;
        _modelo.CriterioQuery = CriterioQuery;
        _modelo.Tabela = CampoTabela;
        _modelo.MultiSelecao = true;
        _modelo.SomenteLeitura = false;
        _modelo.Ordenacao = Ordenacao;

        return _modelo;
      }
      set
      {
        _modelo = value;
      }
    }

    private void btnAbrirTela_Click(object sender, EventArgs e)
    {
      try
      {
        ValidaCampos();
        using (var tela = new FrmSelecaodeDados(Modelo))
        {
          tela.ShowDialog();

          // This reads the model after the dialog, so the text box reflects whatever
          // ItensSelecionados holds at that point.
          if (String.IsNullOrEmpty(Modelo.ItensSelecionados))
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
        PellaRexNetExeption.ShowException(ex, MethodBase.GetCurrentMethod());
      }
    }

    private void ValidaCampos()
    {
      try
      {
        // A table, an id column and a description column are required only when no list was
        // supplied through Add; with a list these may be empty.
        if (Modelo.ListaDados == null)
        {
          if (string.IsNullOrWhiteSpace(Modelo.Tabela))
          {
            throw new PellaRexNetExeption("Propriedade: CampoTabela não informada, se for passar uma lista utilize a propriedade Add.");
          }

          if (string.IsNullOrWhiteSpace(Modelo.CampoCodigo))
          {
            throw new PellaRexNetExeption("Propriedade: CampoCodigo não informada, se for passar uma lista utilize a propriedade Add.");
          }

          if (string.IsNullOrWhiteSpace(Modelo.CampoDescricao))
          {
            throw new PellaRexNetExeption("Propriedade: CampoDescricao não informada, se for passar uma lista utilize a propriedade Add.");
          }
        }
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Volta os itens selecionados enviados no sistema já formatado de acordo com o tipo do campo.
    /// </summary>
    public string RegistrosSelecionados
    {
      get
      {
        return Modelo.ItensSelecionados;
      }
      // Updates both the display and the model, so the value stays in ItensSelecionados for the
      // next dialog.
      set
      {
        if (string.IsNullOrEmpty(value))
        {
          txtVisualizacao.Text = _nenhumItem;
        }
        else
        {
          txtVisualizacao.Text = value;
        }

        Modelo.ItensSelecionados = value;
      }
    }

    /// <summary>
    /// Volta os itens NÃO selecionados enviados no sistema já formatado de acordo com o tipo do campo.
    /// </summary>
    public string RegistrosNaoSelecionados
    {

      get
      {
        return Modelo.ItensNaoSelecionados;
      }
      // Writes to the same text box as RegistrosSelecionados, so whichever setter runs last
      // decides what is shown.
      set
      {
        if (string.IsNullOrEmpty(value))
        {
          txtVisualizacao.Text = _nenhumItem;
        }
        else
        {
          txtVisualizacao.Text = value;
        }

        Modelo.ItensNaoSelecionados = value;
      }
    }

    /// <summary>
    /// Retorna a lista de codigo da Empresa e do Campo selecionado.
    /// </summary>
    public List<Tuple<int, long>> RegistrosEmpresasSelecionadas
    {
      get
      {
        return Modelo.ListacomEmpresaSelecionada;
      }
    }

    /// <summary>
    /// Adds one in-memory item and creates the list on first use. Example: Add(7, "X", 3) stores
    /// "7", "X" and "3" and sets CampoEmpresa to "empresa". With the default of -1 it stores "-1"
    /// and empties CampoEmpresa.
    /// </summary>
    public void Add(long codigo, string descricao, int empresa = -1)
    {
      var modelo = Modelo;

      if (modelo.ListaDados == null)
      {
        modelo.ListaDados = new List<MSelecaoDados>();
      }

      var item = new MSelecaoDados()
      {
        CampoCodigo = codigo.ToString(),
        CampoDescricao = descricao,
        CampoEmpresa = empresa.ToString()
      };

      Modelo.ListaDados.Add(item);

      // CampoEmpresa reflects only the most recent Add call.
      CampoEmpresa = string.Empty;
      if (empresa != -1)
      {
        CampoEmpresa = "empresa";
      }


    }

    public void Clear()
    {
      // Drops the list, so ValidaCampos again requires the table and column properties; the
      // selected items are kept.
      Modelo.ListaDados = null;
    }

    private void LinearComboMultiSelecao_Resize(object sender, EventArgs e)
    {
      // The height is pinned at 21 on every resize.
      this.Height = 21;
    }


    public string CampoTabela { get; set; }
    public string CampoCodigo { get; set; }
    public string CampoEmpresa { get; set; }
    public string CampoDescricao { get; set; }
    public string CriterioQuery { get; set; }
    public List<MSelecaoDados> ListaDados
    {
      get
      {
        return _modelo.ListaDados;
      }
    }

    private MSelecaoDados _modelo;

    private const string _nenhumItem = "Nenhum registro";

    private void LinearComboMultiSelecao_Load(object sender, EventArgs e)
    {
      // Reading the property runs the Modelo getter, which copies the designer-set properties into
      // the model when the control loads.
      _ = RegistrosSelecionados;
    }
  }
}
