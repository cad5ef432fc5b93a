/*
 * Carries one field's name, its processed and raw values, its key kind and data type, and a flag
 * for removing special characters.
 */
using static PellaRex.Net.Enums;

namespace PellaRex.Net.Controller
{
    public class CamposMap
    {
        public string Nome { get; set; }
        public object Valor { get; set; }
        public object ValorBruto { get; set; } //valor sem função de processamento de caracteres
        public TipoKey TipoKey { get; set; }
        public TipoDado TipoDado { get; set; }
        public bool RemoveCaracteresEspeciais { get; set; }
    }
}
