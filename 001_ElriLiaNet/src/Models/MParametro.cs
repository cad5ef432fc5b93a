namespace ElriLia.Net.Models
{
    public class MParametro
    {
        public string Pr_Chave { get; set; }

        public int Empresa { get; set; }

        /// <summary>
        /// The key's value as the service sends it (text or number); typed dynamic, callers use it as the key expects.
        /// </summary>
        public dynamic Pr_Valor { get; set; }
    }
}
