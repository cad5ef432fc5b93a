/*
 * Describes a selection list taken from a table: the code and description columns, a query
 * criterion, and the selected and unselected items as strings.
 */
using System.Collections.Generic;
using PellaRex.Net.Modelos;
using PellaRex.Net.Interface;

namespace PellaRex.Net.Modelos
{
    public class MSelecaoDados : BaseModel
    {
        /// <summary>
        /// Rows are nested items of the same type, each with its own Checado flag.
        /// </summary>
        public List<MSelecaoDados> ListaDados { get; set; }
        public bool Checado { get; set; }
        public string Tabela { get; set; }
        public string CampoCodigo { get; set; }
        /// <summary>
        /// Defaults to 6.
        /// </summary>
        public int FormataCampoCodigo { get; set; } = 6;
        public string CampoDescricao { get; set; }
        public string CriterioQuery { get; set; }
        public string ItensSelecionados { get; set; }
        public string ItensNaoSelecionados { get; set; }
        public bool SomenteLeitura { get; set; }        
        public bool MultiSelecao { get; set;}

    }
}
