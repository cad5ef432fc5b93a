namespace PellaRex.Net.Extensions
{
    /// <summary>
    /// String extensions over the library's own functions.
    /// </summary>
    public static class StringExtensions
    {
        public static string AjustaPath(this string caminho_) => PellaRexNet.Me.Library.AjustaPath(caminho_);

        public static string AjustaCampo(this string campo_, int tamanho_) => Utilitarios.AjustaCampo(campo_, tamanho_);
    }
}
