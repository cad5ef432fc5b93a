/*
 * Outcome of a login: a success flag plus the user's code, the company code and the user name.
 */
using PellaRex.Net.Modelos;

namespace PellaRex.Net.Modelos
{
    public class MLogin
    {
        public bool LoginOk { get; set; }
        public int CodigoUsuario { get; set; }
        public int CodigoEmpresa { get; set; }
        public string NomeUsuario { get; set; }
    }
}
