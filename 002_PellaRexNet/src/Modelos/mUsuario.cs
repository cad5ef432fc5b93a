/*
 * User entity for the usuario table: code, name, password and e-mail, plus a printing flag and
 * ZoomRelatorio for reports.
 */
using System;
using PellaRex.Net.Modelos;

namespace PellaRex.Net.Modelos
{
    public class mUsuario : BaseModel
    {
        public mUsuario()
        {
            this.NomeEntidade = "usuario";
        }

        public Int32 Us_Cod { get; set; }

        public string Us_Nome { get; set; }

        public string Us_Senha { get; set; }

        public string Email { get; set; }

        public bool UseLinearPrint { get; set; }

        public Int32 ZoomRelatorio { get; set;}
    }
}
