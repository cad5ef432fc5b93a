/*
 * One storage engine entry: its name, the Support text and whether it supports transactions.
 */
using PellaRex.Net.Modelos;
using PellaRex.Net.Controller;
using PellaRex.Net.Interface;

namespace PellaRex.Net.Modelos
{
    public class EngineMySQL
    {
        public string Engine { get; set; }
        public string Support { get; set; }
        public bool Transactions { get; set; }
    }
}
