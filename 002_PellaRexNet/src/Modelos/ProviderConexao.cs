/*
 * Connection settings: provider, database port, database name, user and password, all held as
 * strings.
 */
using PellaRex.Net.Modelos;

namespace PellaRex.Net.Modelos
{
    public class ProviderConexao
    {
        public string Provider { get; set; }
        public string PortaBanco { get; set; }
        public string NomeBanco { get; set; }
        public string Usuario { get; set; }
        public string Senha { get; set; }
    }
}
