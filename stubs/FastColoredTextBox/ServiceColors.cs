// A small replacement for the FastColoredTextBox control, for this project only.
using System;

namespace FastColoredTextBoxNS
{
    /// <summary>
    /// Colours of the box's own decorations. This replacement draws none, so the value is only
    /// kept; forms assign it (possibly null) from their resources.
    /// </summary>
    [Serializable]
    public class ServiceColors
    {
    }
}
