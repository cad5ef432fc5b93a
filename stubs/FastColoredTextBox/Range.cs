// A small replacement for the FastColoredTextBox control, for this project only.
using System;
using System.Text.RegularExpressions;

namespace FastColoredTextBoxNS
{
    /// <summary>
    /// A stretch of a <see cref="FastColoredTextBox"/>'s text, as character offsets into its
    /// Text. The offsets are fixed when the range is made; if the text later gets shorter they
    /// are clipped to its end.
    /// </summary>
    public class Range
    {
        private readonly FastColoredTextBox _box;
        private readonly int _start;
        private readonly int _end;

        internal Range(FastColoredTextBox box, int start, int end)
        {
            _box = box ?? throw new ArgumentNullException(nameof(box));
            if (start < 0 || end < start)
                throw new ArgumentOutOfRangeException(nameof(start));
            _start = start;
            _end = end;
        }

        /// <summary>
        /// Draws every match of <paramref name="regexPattern"/> inside this range with
        /// <paramref name="style"/>. Matches may span lines; empty matches are skipped.
        /// </summary>
        public void SetStyle(TextStyle style, string regexPattern)
        {
            if (style == null)
                throw new ArgumentNullException(nameof(style));
            var regex = new Regex(regexPattern ?? throw new ArgumentNullException(nameof(regexPattern)));
            _box.ApplyStyle(style, regex, _start, _end);
        }

        /// <summary>
        /// Removes the given styles from this range; text outside the range keeps them, and
        /// other styles inside the range stay.
        /// </summary>
        public void ClearStyle(params TextStyle[] styles)
        {
            _box.RemoveStyles(styles, _start, _end);
        }

        /// <summary>
        /// The RichTextBox underneath cannot fold blocks, so the markers are not used. The two
        /// patterns are still parsed, so an invalid regex fails here as it would with folding.
        /// </summary>
        public void SetFoldingMarkers(string startFoldingPattern, string finishFoldingPattern)
        {
            _ = new Regex(startFoldingPattern ?? throw new ArgumentNullException(nameof(startFoldingPattern)));
            _ = new Regex(finishFoldingPattern ?? throw new ArgumentNullException(nameof(finishFoldingPattern)));
        }
    }
}
