/*
 * Holds one MySQL server variable name and value; InternalMySQL fills the shared static list once
 * and searches it.
 */
using System.Collections.Generic;
using PellaRex.Net.Controller;

namespace PellaRex.Net.ClassesInternas
{
    public class mMySQL
    {
        public static List<mMySQL> ListaVariaveisMySQL { get => _listaVariaveisMySQL ?? (_listaVariaveisMySQL = new List<mMySQL>()); set => _listaVariaveisMySQL = value; }
        private static List<mMySQL> _listaVariaveisMySQL { get; set; }
        public string NomeVariavel { get; set; }
        public string ValorVariavel { get; set; }
    }
}
