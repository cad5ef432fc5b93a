/*
 * Result for one file: its name, an error text and a hash string.
 */
using PellaRex.Net.Modelos;

namespace PellaRex.Net.Modelos
{
    public class MArquivo
    {
        public string FileName { get; set; }
        public string Erro { get; set; }
        public string HashArquivo { get; set; }
    }
}
