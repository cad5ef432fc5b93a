namespace ElriLia.Net.Models
{
    public class MParametro
    {
        public string Pr_Chave { get; set; }

        public int Empresa { get; set; }

        /// <summary>
        /// Typed as object, so callers must cast or convert it to what the key expects.
        /// </summary>
        public dynamic Pr_Valor { get; set; }
    }
}
