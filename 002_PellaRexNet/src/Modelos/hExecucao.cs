/*
 * Outcome of running a query: the SQL text, an isInclusao flag, LastId, a success flag, any
 * exception, the saved object and the affected row count. ImpressoraMap returns LastId as the
 * saved key.
 */
using System;
using System.Text;
using PellaRex.Net.Modelos;
using MySql.Data.MySqlClient;

namespace PellaRex.Net.Modelos
{
    public class hExecucao
    {
        public StringBuilder Query { get; set; } = null;
        public bool isInclusao { get; set; }
        public long LastId { get; set; } = 0;
        public bool ExecutadocomExito { get; set; } = false;
        public Exception Exception { get; set; } = null;
        public object ObjetoSalvo { get; set; } = null;
        public long RegistrosAfetados { get; set; }
        public Enums.TipoExecucaoQuery Tipo { get; set; }
    }
}
