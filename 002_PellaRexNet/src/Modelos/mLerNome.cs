/*
 * One field read by name: its name, dynamic value, index and type as text.
 */
using PellaRex.Net.Modelos;

namespace PellaRex.Net.Modelos
{
    public class mLerNome
    {
        public string NomeCampo { get; set; }
        public dynamic Value { get; set; }
        public int IndexCampo { get; set; }
        public string TipoCampo { get; set; }
    }
}
