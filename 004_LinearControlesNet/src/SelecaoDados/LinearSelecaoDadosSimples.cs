/*
 * A code box, a search button and a read-only description box for picking one record. Typing a
 * code and leaving the box, or calling CarregaCampos, builds an equality filter on the id column
 * and asks LinearSelecaoController for the matching record, then either fills both boxes or clears
 * them. The button or F5 opens the data selection form in single-select mode instead. Both paths
 * go through the Modelo getter, which refreshes the shared model from the public properties and
 * the current code text. Both also go through ValidaCampos, which accepts either a table with id
 * and description columns or a list filled by Add.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using PellaRex.Net;
using Linear.Controles.Net.Models;
using Linear.Controles.Net.Forms;
using Linear.Controles.Net.Controller;
using System.Reflection;
using PellaRex.Net.Controller;

namespace Linear.Controles.Net.SelecaoDados
{
  public partial class LinearSelecaoDadosSimples : UserControl
  {
    public LinearSelecaoDadosSimples()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Copied into FormataCampoCodigo on every model read; the default is 6.
    /// </summary>
    public int CampoRetornoIdCasasDecimais { get; set; } = 6;

    public string CampoTabela { get; set; }
    public string CampoCodigo { get; set; }
    public string CampoDescricao { get; set; }
    public string CriterioQuery { get; set; }

    private MSelecaoDados _modelo;

    /// <summary>
    /// Created on first read. Each read copies the properties and the code box text into the model
    /// and forces single selection. CriterioQuery is not set here, so callers assign it themselves:
    /// the button uses the raw property, and the lookup uses the built filter.
    /// </summary>
    private MSelecaoDados Modelo
    {
      get
      {
        if (_modelo == null) { _modelo = new MSelecaoDados(); }

        _modelo.CampoCodigo = CampoCodigo;
        _modelo.CampoDescricao = CampoDescricao;
        _modelo.FormataCampoCodigo = CampoRetornoIdCasasDecimais;
        _modelo.Tabela = CampoTabela;
        _modelo.MultiSelecao = false;
        _modelo.ItensSelecionados = txtCodigo.Text;

        return _modelo;
      }
      set
      {
        _modelo = value;
      }
    }

    /// <summary>
    /// The table, id and description columns are required only when no list was added through Add.
    /// </summary>
    private void ValidaCampos()
    {
      try
      {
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

    private void btnBusca_Click(object sender, EventArgs e)
    {
      try
      {
        ValidaCampos();

        MSelecaoDados modelo = Modelo;
        modelo.CriterioQuery = CriterioQuery;
        using (var tela = new FrmSelecaodeDados(modelo))
        {
          tela.ShowDialog();

          // The boxes are overwritten only when the form left Checado true; otherwise both keep
          // their previous values.
          if (modelo != null && modelo.Checado)
          {
            txtCodigo.Text = modelo.CampoCodigo;
            txtDescricao.Text = modelo.CampoDescricao;
          }
          modelo = null;
        }
      }
      catch (Exception ex)
      {
        PellaRexNetExeption.ShowException(ex, MethodBase.GetCurrentMethod());
      }
      // Focus returns to the code box whether the dialog path succeeded or threw.
      txtCodigo.Select();
    }

    private void txtCodigo_Leave(object sender, EventArgs e)
    {
      RecuperaInformacao();
    }

    public long RecuperaCampoId()
    {
      // Empty or whitespace text returns 0; other text goes through Convert.ToInt64, which throws
      // if it is not a valid long.
      if (string.IsNullOrWhiteSpace(txtCodigo.Text))
      {
        return 0;
      }
      return Convert.ToInt64(txtCodigo.Text);
    }

    public string RecuperaCampoDescricao()
    {
      return txtDescricao.Text;
    }

    public void CarregaCampos(long codigo_)
    {
      txtCodigo.Text = codigo_.ToString();
      RecuperaInformacao();
    }

    private void RecuperaInformacao()
    {
      // Empty text or a literal "0" clears both boxes without a lookup, and text that does not
      // parse as a long does the same.
      if (string.IsNullOrEmpty(txtCodigo.Text) || txtCodigo.Text == "0")
      {
        Clear();
        return;
      }

      long codigoNumerico;
      if (!long.TryParse(txtCodigo.Text, out codigoNumerico))
      {
        Clear();
        return;
      }

      // The filter is built from the parsed number, so only digits reach the criterion. Example:
      // CampoCodigo "id" with text "0042" gives "id = 42", then " and " plus CriterioQuery, in
      // parentheses, if one is set.
      StringBuilder sbCriterio = new StringBuilder(string.Format("{0} = {1}", this.CampoCodigo, codigoNumerico));

      if (!string.IsNullOrEmpty(CriterioQuery))
      {
        sbCriterio.Append(" and (" + CriterioQuery + ")");
      }


      try
      {
        ValidaCampos();

        MSelecaoDados modelo = Modelo;
        modelo.CriterioQuery = sbCriterio.ToString();

        modelo = new LinearSelecaoController(modelo).RecuperaObjeto();

        // A null result is turned into an exception, so the catch clears both boxes and shows the
        // message.
        if (modelo == null)
        {
          txtCodigo.Select();

          throw new PellaRexNetExeption("Item inexistente ou inativo.");
        }

        txtCodigo.Text = modelo.CampoCodigo;
        txtDescricao.Text = modelo.CampoDescricao;
        modelo = null;

        txtCodigo.SelectAll();
      }
      catch (Exception ex)
      {
        Clear();
        PellaRexNetExeption.ShowException(ex, MethodBase.GetCurrentMethod());
      }
    }

    public void Clear()
    {
      txtCodigo.Clear();
      txtDescricao.Clear();
    }

    private void LinearSelecaoSimplesNet_Load(object sender, EventArgs e)
    {
      // Places the button one pixel right of the code box and the description one pixel right of
      // the button, then matches the height to the code box.
      this.btnBusca.Left = this.txtCodigo.Width + this.txtCodigo.Left + 1;
      this.txtDescricao.Left = this.btnBusca.Left + this.btnBusca.Width + 1;
      this.Height = this.txtCodigo.Height;
      txtDescricao.BackColor = PellaRexNet.Me.Library.CorHexa;
    }

    private void LinearSelecaoSimplesNet_Resize(object sender, EventArgs e)
    {

      // The minimum width is 135, and the height always follows the code box.
      if (this.Width < 135)
      {
        this.Width = 135;
      }
      this.Height = this.txtCodigo.Height;

    }

    private void txtCodigo_KeyDown(object sender, KeyEventArgs e)
    {
      switch (e.KeyCode)
      {
        // Backspace or Delete empties both boxes before the key is processed, so a single press
        // erases the whole code.
        case Keys.Back:
        case Keys.Delete:
          Clear();
          break;
        // F5 runs the same path as clicking the search button.
        case Keys.F5:
          btnBusca_Click(sender, e);
          break;
        default:
          break;
      }
    }

    private void txtCodigo_Enter(object sender, EventArgs e)
    {
      txtCodigo.Focus();
      txtCodigo.SelectAll();
    }

    /// <summary>
    /// Removes the in-memory list, so validation again needs the table and columns, and empties
    /// both boxes.
    /// </summary>
    public void ClearList()
    {
      Modelo.ListaDados = null;
      Clear();
    }

    private void txtCodigo_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Every typed character passes through the library's ObrigaNumero before it reaches the box.
      PellaRexNet.Me.Library.ObrigaNumero(e);
    }

    /// <summary>
    /// Appends one in-memory item and creates the list on first use. Once a list exists,
    /// ValidaCampos no longer requires the table or column properties.
    /// </summary>
    public void Add(long codigo, string descricao)
    {
      var modelo = Modelo;

      if (modelo.ListaDados == null)
      {
        modelo.ListaDados = new List<MSelecaoDados>();
      }

      var item = new MSelecaoDados()
      {
        CampoCodigo = codigo.ToString(),
        CampoDescricao = descricao
      };

      Modelo.ListaDados.Add(item);
    }
  }
}
