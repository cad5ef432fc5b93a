/*
 * Holds a user code, a company code and a password.
 */
namespace PellaRex.Net.Modelos
{
    public class mConfig
    {
        public int Usuario { get; set; }
        public int Empresa { get; set; }
        public string Senha { get; set; }
    }
}
