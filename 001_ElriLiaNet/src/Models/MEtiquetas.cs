/*
 * Label definition: an id, a description and a port, each tagged with a DataMember name equal to
 * its property name.
 */
using System.Runtime.Serialization;

namespace ElriLia.Net.Models
{
    public class MEtiquetas
    {
        [DataMember(Name = "Id")]
        public long Id { get; set; }

        [DataMember(Name = "Descricao")]
        public string Descricao { get; set; }

        [DataMember(Name = "Porta")]
        public string Porta { get; set; }
    }
}
