/*
 * Calendar entity for the calendario table: a date and a flag for whether the event is permanent.
 */
using System;
using PellaRex.Net.Modelos;

namespace PellaRex.Net.Modelos
{
    public class mCalendario : BaseModel
    {
        public mCalendario()
        {
            this.NomeEntidade = "calendario";
        }
        public DateTime Cal_Data { get;  set; }
        public bool Cal_Evento_Permanente { get; set; }
    }
}
