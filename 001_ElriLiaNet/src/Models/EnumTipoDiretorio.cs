namespace ElriLia.Net.Models
{
    /// <summary>
    /// Tipo do diretório de integração; os valores seguem a ordem dos itens dos combos.
    /// </summary>
    public enum EnumTipoDiretorio
    {
        Recepcao,
        Transmissao,
        Null
    }

    /// <summary>
    /// Unidade dos intervalos do ConfigEtiquetas.ini.
    /// </summary>
    public enum EnumDiaHora
    {
        Segundos,
        Horas
    }
}
