/*
 * A two-label header bar in which the first label is sized to fit its own text, and the second
 * label starts where the first ends and fills the remaining width. The width is measured with a
 * hidden autosize label that copies the first label's text. The resize handler reruns this layout
 * on load, on every resize, and whenever the first label's text or font or the second label's text
 * is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PellaRex.Net;
using PellaRex.Net.Controller;

namespace Linear.Controles.Net.SelecaoDados
{
  public partial class LinearBarraSuperior : UserControl
  {
    /// <summary>
    /// Each read copies lblCampo1's text into the hidden autosize label and returns that label's
    /// width plus 2, so the result follows the current text and font.
    /// </summary>
    private int _tamanhoCampo
    {
      get
      {
        lblMedeCampo.Text = lblCampo1.Text;
        return lblMedeCampo.Width + 2;
      }
    }

    /// <summary>
    /// These are never assigned, so the setters pass null to the resize handler, which uses neither
    /// argument.
    /// </summary>
    private readonly object sender;
    private readonly EventArgs e;

    public LinearBarraSuperior()
    {
      InitializeComponent();
    }

    public string Campo1Descricao
    {
      get
      {
        // Adds a leading space to the trimmed text; Campo2Descricao adds the space without
        // trimming.
        return string.Format(" {0}", lblCampo1.Text.Trim());
      }
      set
      {
        lblCampo1.Text = value;
        LinearFrameNet_Resize(sender, e);
      }
    }

    public string Campo2Descricao
    {
      get
      {
        return string.Format(" {0}", lblCampo2.Text);
      }
      set
      {
        lblCampo2.Text = value;
        LinearFrameNet_Resize(sender, e);
      }
    }

    public Color Campo1BackColor
    {
      get
      {
        return lblCampo1.BackColor;
      }

      set
      {
        lblCampo1.BackColor = value;
      }
    }

    public Color Campo1ForeColor
    {
      get
      {
        return lblCampo1.ForeColor;
      }

      set
      {
        lblCampo1.ForeColor = value;
      }
    }

    public Font Campo1Fonte
    {
      get
      {
        return lblCampo1.Font;
      }

      set
      {
        // The measuring label must share the font, or _tamanhoCampo would measure with the old
        // one.
        lblMedeCampo.Font = value;
        lblCampo1.Font = value;
        LinearFrameNet_Resize(sender, e);
      }
    }

    public Color Campo2ForeColor
    {
      set
      {
        lblCampo2.ForeColor = value;
      }

      get
      {
        return lblCampo2.ForeColor;
      }
    }

    public Font Campo2Fonte
    {
      get
      {
        return lblCampo2.Font;
      }

      set
      {
        lblCampo2.Font = value;
      }
    }

    private void LinearFrameNet_Load(object sender, EventArgs e)
    {
      LinearFrameNet_Resize(sender, e);
    }

    private void LinearFrameNet_Resize(object sender, EventArgs e)
    {
      lblCampo1.Width = _tamanhoCampo;
      // Example: a measured width of 100 gives lblCampo1 a width of 100 and lblCampo2 a Left of
      // 99, so their single-pixel borders overlap.
      lblCampo2.Left = lblCampo1.Left + _tamanhoCampo - 1;
      this.Height = lblCampo1.Height;
      // Example: a control width of 215 with lblCampo1 at width 100 gives lblCampo2 a width of
      // 116, which reaches the right edge from Left 99.
      lblCampo2.Width = this.Width - lblCampo1.Width + 1;
    }
  }
}
