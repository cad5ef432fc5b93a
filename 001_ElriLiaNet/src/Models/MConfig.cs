/*
 * Holds the settings: API route, chosen company, timers for label refresh and file monitoring, the
 * update-check interval and the start-with-Windows flag.
 */
namespace ElriLia.Net.Models
{
    public class MConfig
    {
        public string RotaApi { get; set; }
        public int Empresa { get; set; }
        /// <summary>
        /// A public field rather than a property, unlike every other member here.
        /// </summary>
        public MEmpresa EmpresaSelecionada;
        public int TipoTempoEtiquetas { get; set; }
        public int TempoAtualizacaoEtiquetas { get; set; }
        public int TempoAtualizacaoEtiquetasSegundos { get; set; }
        public int TempoMonitoramentoArquivosTipo { get; set; }
        public int TempoMonitoramentoArquivos { get; set; }
        public int TempoMonitoramentoArquivosSegundos { get; set; }
        /// <summary>
        /// This is the only member with an initializer, so it reads 5 when nothing sets it.
        /// </summary>
        public int TempoVerificaAtualizacaoSistema { get; set; } = 5;
        public bool IniciacomWindows { get; set; }
    }
}
