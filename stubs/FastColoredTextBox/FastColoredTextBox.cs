// A small replacement for the FastColoredTextBox control, for this project only.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace FastColoredTextBoxNS
{
    /// <summary>
    /// A RichTextBox that colours its text through <see cref="TextStyle"/>s. Every text change
    /// resets the formatting, applies the built-in highlighting of <see cref="Language"/> (only
    /// XML has one) and raises <see cref="TextChanged"/> with the whole text as the changed
    /// range, where the owner adds its own styles.
    /// Folding, the service decorations and the drawing options below are not drawn: their
    /// properties only keep the value assigned.
    /// </summary>
    public class FastColoredTextBox : RichTextBox, ISupportInitialize
    {
        private static readonly TextStyle XmlTagStyle = new TextStyle(Brushes.Blue, null, FontStyle.Regular);
        private static readonly TextStyle XmlAttributeStyle = new TextStyle(Brushes.Red, null, FontStyle.Regular);
        private static readonly TextStyle XmlAttributeValueStyle = new TextStyle(Brushes.Brown, null, FontStyle.Regular);
        private static readonly TextStyle XmlCommentStyle = new TextStyle(Brushes.Green, null, FontStyle.Italic);

        private readonly List<StyledSpan> _spans = new List<StyledSpan>();
        private readonly Dictionary<FontStyle, Font> _fonts = new Dictionary<FontStyle, Font>();
        private bool _formatting;
        private Language _language = Language.Custom;
        private int _zoom = 100;
        private Brush _backBrush;

        public FastColoredTextBox()
        {
            // Plain-text editor defaults: no wrapping until asked, no automatic link styling.
            WordWrap = false;
            DetectUrls = false;
        }

        /// <summary>
        /// Hides Control.TextChanged: raised after each text change with the changed range.
        /// </summary>
        public new event EventHandler<TextChangedEventArgs> TextChanged;

        public Language Language
        {
            get => _language;
            set
            {
                if (_language == value)
                    return;
                _language = value;
                var all = new Range(this, 0, Text.Length);
                all.ClearStyle(XmlTagStyle, XmlAttributeStyle, XmlAttributeValueStyle, XmlCommentStyle);
                if (value == Language.XML)
                    HighlightXml(all);
            }
        }

        /// <summary>Kept only; later styles simply overwrite earlier ones on the same text.</summary>
        public bool AllowSeveralTextStyleDrawing { get; set; }

        public char[] AutoCompleteBracketsList { get; set; } = new char[0];

        public Size AutoScrollMinSize { get; set; }

        /// <summary>The colour of a SolidBrush becomes BackColor; null leaves BackColor as it is.</summary>
        public Brush BackBrush
        {
            get => _backBrush;
            set
            {
                _backBrush = value;
                if (value is SolidBrush solid)
                    BackColor = solid.Color;
            }
        }

        public int CharHeight { get; set; }

        public int CharWidth { get; set; }

        public string DescriptionFile { get; set; } = "";

        public Color DisabledColor { get; set; }

        public bool IsReplaceMode { get; set; }

        public Padding Paddings { get; set; }

        /// <summary>
        /// Hides RichTextBox.SelectionColor (the foreground of the selected text): here it is the
        /// highlight colour of the selection, which the RichTextBox cannot draw, so it is kept only.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Color SelectionColor { get; set; } = Color.FromArgb(60, 0, 0, 255);

        public ServiceColors ServiceColors { get; set; }

        /// <summary>Percent of normal size, passed to ZoomFactor when it is in that range (1/64 to 64).</summary>
        public int Zoom
        {
            get => _zoom;
            set
            {
                if (value <= 0)
                    throw new ArgumentOutOfRangeException(nameof(value));
                _zoom = value;
                float factor = value / 100f;
                if (factor > 1f / 64f && factor < 64f)
                    ZoomFactor = factor;
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (_formatting)
                return;

            var all = new Range(this, 0, Text.Length);
            _spans.Clear();
            Format(() => FormatStretch(0, Text.Length, null));
            if (_language == Language.XML)
                HighlightXml(all);
            TextChanged?.Invoke(this, new TextChangedEventArgs(all));
        }

        protected override void OnFontChanged(EventArgs e)
        {
            // Fonts made from the old one are dropped, not disposed: the text may still use them.
            _fonts.Clear();
            base.OnFontChanged(e);
            Redraw();
        }

        // Mono's RichTextBox drops the text's colours when its handle is made or its font changes: draw the styles again.
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Redraw();
        }

        private void Redraw() => Format(() => _spans.ForEach(span => FormatStretch(span.Start, span.Length, span.Style)));

        internal void ApplyStyle(TextStyle style, Regex regex, int start, int end)
        {
            string text = Text;
            Clip(text.Length, ref start, ref end);
            var added = new List<StyledSpan>();
            foreach (Match match in regex.Matches(text.Substring(start, end - start)))
            {
                if (match.Length > 0)
                    added.Add(new StyledSpan(start + match.Index, match.Length, style));
            }
            if (added.Count == 0)
                return;

            _spans.AddRange(added);
            Format(() =>
            {
                foreach (var span in added)
                    FormatStretch(span.Start, span.Length, style);
            });
        }

        internal void RemoveStyles(TextStyle[] styles, int start, int end)
        {
            if (styles == null || styles.Length == 0)
                return;
            Clip(Text.Length, ref start, ref end);

            bool removed = false;
            var kept = new List<StyledSpan>(_spans.Count);
            foreach (var span in _spans)
            {
                if (!styles.Contains(span.Style) || span.End <= start || span.Start >= end)
                {
                    kept.Add(span);
                    continue;
                }
                removed = true;
                if (span.Start < start)
                    kept.Add(new StyledSpan(span.Start, start - span.Start, span.Style));
                if (span.End > end)
                    kept.Add(new StyledSpan(end, span.End - end, span.Style));
            }
            if (!removed)
                return;

            _spans.Clear();
            _spans.AddRange(kept);
            // Reset the range, then redraw the styles that remain in it, in the order applied.
            Format(() =>
            {
                FormatStretch(start, end - start, null);
                foreach (var span in _spans)
                {
                    int from = Math.Max(span.Start, start);
                    int to = Math.Min(span.End, end);
                    if (to > from)
                        FormatStretch(from, to - from, span.Style);
                }
            });
        }

        private void HighlightXml(Range range)
        {
            range.SetStyle(XmlAttributeValueStyle, @"(?<==\s*)(""[^""]*""|'[^']*')");
            range.SetStyle(XmlAttributeStyle, @"[\w:.-]+(?=\s*=\s*[""'])");
            range.SetStyle(XmlTagStyle, @"<[?!/]?[\w:.-]+|[/?]?>");
            range.SetStyle(XmlCommentStyle, @"<!--[\s\S]*?-->");
        }

        /// <summary>
        /// Runs formatting work with the user's selection saved and restored, and without the
        /// formatting itself counting as a text change.
        /// </summary>
        private void Format(Action work)
        {
            int selectionStart = SelectionStart;
            int selectionLength = SelectionLength;
            bool wasFormatting = _formatting;
            _formatting = true;
            try
            {
                work();
            }
            finally
            {
                Select(selectionStart, selectionLength);
                _formatting = wasFormatting;
            }
        }

        /// <summary>Formats one stretch with a style, or back to the box defaults when style is null.</summary>
        private void FormatStretch(int start, int length, TextStyle style)
        {
            if (length <= 0)
                return;
            Select(start, length);
            if (style == null)
            {
                base.SelectionColor = ForeColor;
                SelectionBackColor = BackColor;
                SelectionFont = Font;
                return;
            }
            if (style.ForeBrush is SolidBrush fore)
                base.SelectionColor = fore.Color;
            if (style.BackgroundBrush is SolidBrush back)
                SelectionBackColor = back.Color;
            SelectionFont = FontFor(style.FontStyle);
        }

        private Font FontFor(FontStyle fontStyle)
        {
            if (fontStyle == Font.Style)
                return Font;
            if (!_fonts.TryGetValue(fontStyle, out var font))
            {
                font = new Font(Font, fontStyle);
                _fonts[fontStyle] = font;
            }
            return font;
        }

        private static void Clip(int length, ref int start, ref int end)
        {
            start = Math.Min(start, length);
            end = Math.Min(end, length);
        }

        private sealed class StyledSpan
        {
            public StyledSpan(int start, int length, TextStyle style)
            {
                Start = start;
                Length = length;
                Style = style;
            }

            public int Start { get; }
            public int Length { get; }
            public int End => Start + Length;
            public TextStyle Style { get; }
        }
    }
}
