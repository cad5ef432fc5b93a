// A small replacement for the FastColoredTextBox control, for this project only.
using System;

namespace FastColoredTextBoxNS
{
    /// <summary>
    /// Passed to <see cref="FastColoredTextBox.TextChanged"/>. In this replacement the changed
    /// range is always the whole text, and the text has been reset to default formatting.
    /// </summary>
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(Range changedRange)
        {
            ChangedRange = changedRange;
        }

        public Range ChangedRange { get; }
    }
}
