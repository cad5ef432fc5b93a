using System;

namespace PellaRex.Net.Modelos
{
    /// <summary>
    /// Current, minimum and maximum dates for the calendar control (FrmCalendario, used by CoreNetDate and LinearDate).
    /// </summary>
    public class MUserControlCalendario
    {
        public DateTime DataAtual { get; set; }
        public DateTime DataMinima { get; set; }
        public DateTime DataMaxima { get; set; }
    }
}
