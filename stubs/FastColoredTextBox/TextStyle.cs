// A small replacement for the FastColoredTextBox control, for this project only.
using System.Drawing;

namespace FastColoredTextBoxNS
{
    /// <summary>
    /// How matched text is drawn: a foreground brush, a background brush and a font style.
    /// A null brush leaves that colour as the box's default. Only the colour of a SolidBrush
    /// can be shown by the underlying RichTextBox; other brush kinds are kept but not drawn.
    /// </summary>
    public class TextStyle
    {
        public TextStyle(Brush foreBrush, Brush backgroundBrush, FontStyle fontStyle)
        {
            ForeBrush = foreBrush;
            BackgroundBrush = backgroundBrush;
            FontStyle = fontStyle;
        }

        public Brush ForeBrush { get; }
        public Brush BackgroundBrush { get; }
        public FontStyle FontStyle { get; }
    }
}
