namespace PellaRex.Net.Forms
{
    /// <summary>
    /// Tipo de linguagem para selecionar no componente do FastColoredText. 
    /// </summary>
    public enum TipoLinguagem
    {
        /// <summary>
        /// Texto is 0, so it is the enum's default value. XML and Json follow as 1 and 2.
        /// </summary>
        Texto = 0,
        XML,
        Json
    }
}
