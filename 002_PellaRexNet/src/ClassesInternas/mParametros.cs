/*
 * Cached parameter entry by key and company, plus the shared static cache list and the detected
 * parameter version.
 */
using System.Collections.Generic;

namespace PellaRex.Net.ClassesInternas
{
    public class mParametros
    {
        public static List<mParametros> ListaParametros;
        public static long VersaoParametros { get; set; }
        public string Chave { get; set; }
        public int Empresa { get; set; }
        public string Valor { get; set; }
        public int Usuario { get; set; }
    }
}
