/*
 * Fills the TaldaRo container at startup and resolves services from it. RegistrarDependencias must
 * run first, because it creates the container before the library and controller registrations are
 * added.
 */
using ElriLia.Net.Controller;
using ElriLia.Net.Interface;
using TaldaRo;

namespace ElriLia.Net
{
    public class Setup
    {
        /// <summary>
        /// Program.Main calls this before any form is created.
        /// </summary>
        public static void RegistrarDependencias()
        {
            //Cria instancia do container.
            global::TaldaRo.Setup.InstanciaContainer(null);

            //chama container da biblioteca.
            PellaRex.Net.Setup.InjetarDependencias();
            global::TaldaRo.Setup.Add<IFilaEtiquetaController, FilaEtiquetaController>();
            global::TaldaRo.Setup.Add<IDistribuicaoCargaController, DistribuicaoCargaController>();
            global::TaldaRo.Setup.Add<IIntegracaoArquivoController, IntegracaoArquivoController>();
        }

        /// <summary>
        /// Recupera um servico registrado no container.
        /// </summary>
        public static TServico RecuperaServico<TServico>() where TServico : class => global::TaldaRo.Setup.RecuperaServico<TServico>();
    }
}
