/*
 * Holds a grid column index paired with an arbitrary cell value.
 */
namespace PellaRex.Net.ClassesInternas
{
    class PadraoGrid
    {
        public int Coluna { get; set; }
        public object Valor { get; set; }
    }
}
