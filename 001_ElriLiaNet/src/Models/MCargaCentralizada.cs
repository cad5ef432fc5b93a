/*
 * Data holder that maps Id_Monitor_Parametro, Codigo and the Caminho_Rx and Caminho_Tx paths by
 * DataMember names, plus a validity flag for the directories.
 */
using System.Runtime.Serialization;

namespace ElriLia.Net.Models
{
    public class MCargaCentralizada
    {
        [DataMember(Name = "Id_Monitor_Parametro")]
        public int Id_Monitor_Parametro { get; set; }

        [DataMember(Name = "Codigo")]
        public int Codigo { get; set; }

        [DataMember(Name = "Caminho_Rx")]
        public string Caminho_Rx { get; set; }

        [DataMember(Name = "Caminho_Tx")]
        public string Caminho_Tx { get; set; }

        /// <summary>
        /// Carries no DataMember attribute, unlike the four mapped properties.
        /// </summary>
        public bool DiretorioValido { get; set; }

        public MCargaCentralizada()
        {
        }
    }
}
