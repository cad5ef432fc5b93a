/*
 * Pairs a connection with a flag that says whether the holder may close it.
 */
using System.Data;
using PellaRex.Net.Modelos;
using PellaRex.Net.Controller;
using PellaRex.Net.Interface;

namespace PellaRex.Net.Modelos
{
    public class MapConnection
    {
        public IDbConnection Conexao { get; set; }
        public bool PodeFecharConexao { get; set; }
    }
}
