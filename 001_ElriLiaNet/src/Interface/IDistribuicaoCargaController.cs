namespace ElriLia.Net.Interface
{
    /// <summary>
    /// Distribuição automática das cargas centralizadas para os PDVs.
    /// </summary>
    public interface IDistribuicaoCargaController
    {
        void MonitoraCargasPdvAutomatica();
    }
}
