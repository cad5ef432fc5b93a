/*
 * Holds one field's name, data type, index type, value and an exists flag, with no behavior of its
 * own.
 */
namespace PellaRex.Net.Controller
{
    public class CamposMapTmp
    {
        public string Nome { get; set; }
        public string TipoDado { get; set; }
        public string TipoIndice { get; set; }
        public object Valor { get; set; }
        public bool CampoExiste { get; set; }
    }
}
