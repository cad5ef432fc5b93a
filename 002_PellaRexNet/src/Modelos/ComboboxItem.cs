/*
 * ComboboxItem pairs display text with any value, and ToString returns Text so a list control
 * shows it. CamposComboBox is a code-and-description model.
 */
using PellaRex.Net.Modelos;
using PellaRex.Net.Controller;
using PellaRex.Net.Interface;

namespace PellaRex.Net.Modelos
{
    public class ComboboxItem
    {
        public string Text { get; set; }

        public object Value { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }

    public class CamposComboBox : BaseModel
    {
        public long Codigo { get; set; }
        public string Descricao { get; set; }
    }
}
