/*
 * Declares the pieces a filter object exposes. Five string members, covering fields, select,
 * table, where and audit history, each take one optional string that defaults to null and return a
 * string. Beside them sit the Distinct and ExibeErro flags and a Clear method.
 */
namespace PellaRex.Net.Interface
{
    public interface IFiltrosController
    {
        string SelectCampos(string campos = null);
        string SelectQuery(string select_ = null);
        string Tabela(string tabela_ = null);
        string Where(string where_ = null);
        bool Distinct { get; set; }
        bool ExibeErro { get; set; }
        void Clear();
        string HistoricoAuditoria(string historicoAuditoria = null);
    }
}
