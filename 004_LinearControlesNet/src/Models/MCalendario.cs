using System;
using PellaRex.Net.Modelos;


namespace Linear.Controles.Net.Models
{
    /// <summary>
    /// Atributos do modelo <see cref="MCalendario"/>.
    /// </summary>
    internal class MCalendario
    {
        /// <summary>
        /// Representa a data atual.
        /// </summary>
        public DateTime DataAtual { get; set; }

        /// <summary>
        /// Representa a data mínima do calendário.
        /// </summary>
        public DateTime DataMinima { get; set; }

        /// <summary>
        /// Representa a data máxima do calendário.
        /// </summary>
        public DateTime DataMaxima { get; set; }


        /// <summary>
        /// Construtor do modelo: <see cref="MCalendario"/>.
        /// <para>Armazena parâmetros da rotina principal <see cref="Geral.LinearDate"/>.</para>
        /// </summary>
        public MCalendario()
        {
        }
    }
}
