namespace PellaRex.Net.Controller
{
    /// <summary>
    /// Aplicações possíveis que usufruem da versão do Librarys
    /// </summary>
    public enum EnuAplicacao
    {
        Todos = -1,
        SGLinear = 0,
        LinearConciliador = 1,
        LinearIntegrador = 2,
    } 
}
