/*
 * Company entity for the empresa table, holding Emp_Codigo and Emp_Fantasia.
 */
using System;
using PellaRex.Net.Modelos;

namespace PellaRex.Net.Modelos
{
    public class mEmpresa : BaseModel
    {
        public mEmpresa()
        {
            this.NomeEntidade = "empresa";
        }
        public Int32 Emp_Codigo { get; set; }
        public string Emp_Fantasia { get; set; }      
    }    
}
