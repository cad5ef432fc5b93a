/*
 * Company record with Emp_Codigo, Emp_Razao and Emp_Cgc mapped by DataMember names, plus
 * DescricaoEmpresa, which has no such attribute.
 */
using System.Runtime.Serialization;

namespace ElriLia.Net.Models
{
    public class MEmpresa
    {
        [DataMember(Name = "Emp_Codigo")]
        public int Emp_Codigo { get; set; }

        [DataMember(Name = "Emp_Razao")]
        public string Emp_Razao { get; set; }

        [DataMember(Name = "Emp_Cgc")]
        public string Emp_Cgc { get; set; }

        public string DescricaoEmpresa { get; set; }
    }
}
