/*
 * Message box request: the text, its type, a title, a Retorno flag and SegundosFecharMensagem,
 * which defaults to 0.
 */
using System.Windows.Forms;
using PellaRex.Net.Modelos;

namespace PellaRex.Net.Modelos
{
    public class mMsgBox
    {
        public string Mensagem  { get; set; }

        public Enums.TipoMensagem TipoMensagem { get; set; }

        public string Titulo { get; set; }

        public bool Retorno { get; set; }

        public int SegundosFecharMensagem { get; set; } = 0;
        
    }
}
