/*
 * Pairs a message text with the reflected method it refers to.
 */
using System.Reflection;

namespace PellaRex.Net.Controller
{
    public class LogORM
    {
        public string Msg { get; set; }
        public MethodBase Metodo { get; set; }
    }
}
