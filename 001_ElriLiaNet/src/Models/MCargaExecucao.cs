/*
 * Pairs a route string with a flag telling whether it ran.
 */
namespace ElriLia.Net.Models
{
    public class MCargaExecucao
    {
        public string Rota { get; set; }
        public bool Executado { get; set; }
    }
}
