/*
 * Holds a field's name together with its key kind and data type.
 */
using static PellaRex.Net.Enums;

namespace PellaRex.Net.Controller
{
    public class CamposAutoMapKey
    {
        public string Nome { get; set; }
        public TipoKey TipoKey { get; set; }
        public TipoDado TipoDado { get; set; }
    }
}
