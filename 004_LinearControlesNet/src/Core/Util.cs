/*
 * Holds shared WinForms helpers behind a lazily created instance, plus a static, cached database
 * connectivity flag. The helpers cover form font setup, date checks, month lengths, finding the
 * deepest visible control under a screen point, and selecting a DataGridView row by id.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using PellaRex.Net;
using PellaRex.Net.Interface;

namespace Linear.Controles.Net.Core
{
  public class Util
  {
    private static bool _statusConexaoMysql;
    public static bool ConectadoBancoDados
    {
      get
      {
        // Only a successful test is cached; while it fails, every read tests the connection again.
        if (!_statusConexaoMysql)
          _statusConexaoMysql = PellaRexNet.Me.Helper.TestarConexaoBanco();

        return _statusConexaoMysql;
      }
    }

    private static Util _me;
    public static Util Me
    {
      get
      {
        if (_me == null)
          _me = new Util();
        return _me;
      }
    }

    private readonly IFuncoesController _funcoesController;
    public Util()
    {
      _funcoesController =
        TaldaRo.Setup.RecuperaServico<IFuncoesController>();

    }
    public void Fontes(Form form)
    => _funcoesController.Fontes(form, _funcoesController.RecuperaVersaoAssembly(Assembly.GetExecutingAssembly(), false));

    public bool IsDataValida(string data)
    {
      var valid = false;

      try
      {
        // Parsing follows the current culture; a null string converts to DateTime.MinValue without
        // throwing, so it counts as valid.
        Convert.ToDateTime(data);
        valid = true;
      }
      catch
      {
        valid = false;
      }

      return valid;
    }

    /// <summary>
    /// Arguments are passed as (ano, mes), e.g. (2, 2024) gives 29; a month outside 1–12 throws.
    /// </summary>
    public int UltimoDiaMes(int mes, int ano) => DateTime.DaysInMonth(ano, mes);

    public Control FindControlAtScreenPosition(Form form, Point p)
    {
      if (!form.Bounds.Contains(p))
        return null;

      Control control = form, controlOnPoint = null;

      // Walks down from the form, converting the screen point to each control's client
      // coordinates, and keeps the last control found before GetChildAtPoint returns null.
      do
      {
        controlOnPoint = control;

        control = control.GetChildAtPoint(
            control.PointToClient(p),
            GetChildAtPointSkip.Invisible | GetChildAtPointSkip.Transparent
        );

      } while (control != null);

      return controlOnPoint;
    }

    public void PosicionaGridPorId(DataGridView grid, long id_, int colunaId_ = 0)
    {
      // Any exception, such as a colunaId_ out of range, is swallowed and the grid is left as it
      // was.
      try
      {
        // Finds the first visible column so the selected cell is one the user can see; if none is
        // visible, the index ends at the column count.
        var numeroColunaVisivel = 0;

        foreach (DataGridViewColumn column in grid.Columns)
        {
          if (grid.Columns[numeroColunaVisivel].Visible)
            break;

          numeroColunaVisivel++;
        }

        var linha = 0;
        foreach (DataGridViewRow row in grid.Rows)
        {
          // A null cell converts to 0, so id_ 0 matches empty ids.
          if (Convert.ToInt64(grid.Rows[linha].Cells[colunaId_].Value) != id_)
          {
            linha++;
            continue;
          }

          grid.ClearSelection();
          grid.Rows[linha].Cells[numeroColunaVisivel].Selected = true;

          break;
        }
      }
      catch
      { }
    }
  }
}
