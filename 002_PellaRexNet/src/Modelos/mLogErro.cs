/*
 * Error record: the exception and the method it came from, the error line number, and text fields
 * for project, number, description, module, routine, system version, notes, stack trace and full
 * message.
 */
using System;
using System.Reflection;
using PellaRex.Net.Modelos;

namespace PellaRex.Net.Modelos
{
    public class mLogErro
    {
        public Exception Exception { get; set; } = null;
        public MethodBase MethodBase  { get; set; } = null;
        public string Projeto  { get; set; }
        public string Numero  { get; set; }
        public string Descricao { get; set; }
        public int LinhaErro { get; set; }
        public string Modulo { get; set; }
        public string Rotina { get; set; }
        public string VersaoSistema { get; set; }
        public string Observacao { get; set; }
        public string StarckTrace { get; set; }
        public string MsgFull { get; set; }
    }
}
