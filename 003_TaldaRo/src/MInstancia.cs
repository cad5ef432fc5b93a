/*
 * Holds the simple names of one registered interface/implementation pair.
 */
namespace TaldaRo
{
    class MInstancia
    {
        public string NomeController { get; set; }
        public string NomeInterface { get; set; }
    }
}
