/*
 * Content of a wait message: two text lines, each with its own bold flag, a custom text, the
 * message type, a progress flag and a flag that ends the function.
 */
using System.Windows.Forms;
using PellaRex.Net.Modelos;

namespace PellaRex.Net.Modelos
{
    public class MensagemProgress
    {
        public bool FinalizaFuncao { get; set;}
        public string Mensagem1 { get; set; }
        public string Mensagem2 { get; set; }        
        public bool Negrito1 { get; set; }
        public bool Negrito2 { get; set; }
        public bool ExibeProgresso { get; set; }        
        public Enums.TipoMensagemAguarde TipoMensagagemAguarde { get; set; }
        public string MensagemCustomizada { get; set; }
    }
}
