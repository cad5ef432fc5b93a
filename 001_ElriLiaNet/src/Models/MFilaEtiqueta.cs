/*
 * One queued label record: ids, branch, text, log time, a printed flag, printer and label numbers,
 * and the Es1_Desc description. All of these are tagged with DataMember names that match the
 * property names.
 */
using System;
using System.Runtime.Serialization;

namespace ElriLia.Net.Models
{
    public class MFilaEtiqueta
    {
        [DataMember(Name = "Id")]
        public long Id { get; set; }

        [DataMember(Name = "Es1_Cod")]
        public long Es1_Cod { get; set; }

        [DataMember(Name = "Filial")]
        public int Filial { get; set; }

        [DataMember(Name = "Texto")]
        public string Texto { get; set; }

        [DataMember(Name = "DataHoraLog")]
        public DateTime DataHoraLog { get; set; }

        [DataMember(Name = "Impresso")]
        public bool Impresso { get; set; }

        [DataMember(Name = "Impressora")]
        public int Impressora { get; set; }

        [DataMember(Name = "Etiqueta")]
        public int Etiqueta { get; set; }

        [DataMember(Name = "Es1_Desc")]
        public string Es1_Desc { get; set; }

        /// <summary>
        /// Neither this nor ObjEtiqueta carries a DataMember name.
        /// </summary>
        public bool Selecao { get; set; }

        /// <summary>
        /// Holds a full MEtiquetas object, while Etiqueta above holds only an int.
        /// </summary>
        public MEtiquetas ObjEtiqueta { get; set; }
    }
}
