/*
 * Builds the dependency container, injects PellaRex.Net's registrations and checks that each
 * listed controller interface resolves. TaldaRo.Setup.Clear runs at both ends, and Verify runs
 * between injection and the lookups.
 */
using PellaRex.Net.Interface;
using PellaRex.Net.Modelos;
using Xunit;

namespace Program.Tests
{
    public class PellaRexSetupTests
    {
        [Fact]
        public void InjetarDependenciasRegistraServicosQueResolvem()
        {
            TaldaRo.Setup.Clear();
            PellaRex.Net.Setup.InstanciaContainer();
            PellaRex.Net.Setup.InjetarDependencias();
            TaldaRo.Setup.Verify();
            Assert.NotNull(PellaRex.Net.Setup.RecuperaServico<IFuncoesController>());
            Assert.NotNull(PellaRex.Net.Setup.RecuperaServico<IDalController<MSelecaoDados>>());
            Assert.NotNull(PellaRex.Net.Setup.RecuperaServico<IMapController<MSelecaoDados>>());
            Assert.NotNull(PellaRex.Net.Setup.RecuperaServico<IDalControllerDT<MSelecaoDados>>());
            // Same rather than NotNull: two lookups of the filters controller must return one
            // shared instance.
            Assert.Same(PellaRex.Net.Setup.RecuperaServico<IFiltrosController>(), PellaRex.Net.Setup.RecuperaServico<IFiltrosController>());
            TaldaRo.Setup.Clear();
        }
    }
}
