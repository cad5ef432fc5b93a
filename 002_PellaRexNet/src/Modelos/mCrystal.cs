/*
 * Settings for one Crystal Reports table or formula: original and temp table names, a formula name
 * with a dynamic value, a subreport, a sort field with its direction, and a DataTable. Defaults
 * are ascending sort, FormulaComum true and TabelaCriada false.
 */
using System.Data;
using CrystalDecisions.Shared;
using PellaRex.Net.Interface;
using PellaRex.Net.Modelos;

namespace PellaRex.Net.Modelos
{
    public class mCrystal
    {
        public string NomeTabelaOriginal { get; set; }
        public string NomeTabelaTemp { get; set; }
        public string FormulaName { get; set; }
        public dynamic FormulaValue { get; set; }
        public string NomeSubRelatorio { get; set; }
        public string NomeCampoOrdenacao { get; set; }
        public DataTable ObjetoDataTable { get; set; }
        public SortDirection Ordenacao { get; set; } = SortDirection.AscendingOrder;
        public bool FormulaComum { get; set; } = true;
        public bool TabelaCriada { get; set; } = false;
    }
}
