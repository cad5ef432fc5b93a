// A small replacement for the FastColoredTextBox control, for this project only.
namespace FastColoredTextBoxNS
{
    /// <summary>
    /// Built-in highlighting a <see cref="FastColoredTextBox"/> applies by itself. Custom means
    /// none: the owner colours the text from its TextChanged handler.
    /// </summary>
    public enum Language
    {
        Custom,
        XML,
    }
}
