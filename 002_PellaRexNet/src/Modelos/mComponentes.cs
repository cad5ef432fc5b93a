/*
 * Describes a component: its name, version, build time text, the related control and its index,
 * and flags for registration and architecture. ListaComponentesSistema is static, shared by all
 * instances, and starts null.
 */
using System.Collections.Generic;
using PellaRex.Net.Modelos;

namespace PellaRex.Net.Modelos
{
    public class mComponentes
    {

        public bool ArquiteturaDotNet { get; set;}

        public static List<mComponentes> ListaComponentesSistema { get; set; }

        public string Componente { get; set; }
        public string ComponenteVersao { get; set; }
        public string ComponenteDataHoraCompilacao { get; set; }
        public System.Windows.Forms.Control Controle { get; set;}
        public int ControleIndex { get; set; }
        public bool ComponenteRegistrado { get; set; }
        
    }
}
