/*
 * Tests the static TaldaRo.Setup wrapper around a SimpleInjector container: adopting a container,
 * registering, verifying, resolving and clearing. The container is process-wide, so every test
 * starts and ends with Clear.
 */
using SimpleInjector;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    public interface IServicoTeste { }
    public class ServicoTeste : IServicoTeste { }
    public class OutroServicoTeste : IServicoTeste { }

    namespace Outro
    {
        /// <summary>
        /// Same simple name as Program.Tests.ServicoTeste but another namespace, used to show that
        /// Add treats such pairs as repeats.
        /// </summary>
        public class ServicoTeste : IServicoTeste { }
    }

    [Collection("TaldaRo")]
    public class TaldaRoTests
    {
        [Fact]
        public void AddResolveVerifyClear()
        {
            TaldaRo.Setup.Clear();
            var adotado = new Container();
            Assert.Same(adotado, TaldaRo.Setup.InstanciaContainer(adotado));
            // Once a container exists, InstanciaContainer keeps it and ignores the one passed.
            Assert.Same(adotado, TaldaRo.Setup.InstanciaContainer(new Container()));
            TaldaRo.Setup.Add<IServicoTeste, ServicoTeste>();
            TaldaRo.Setup.Verify();
            Assert.IsType<ServicoTeste>(TaldaRo.Setup.RecuperaServico<IServicoTeste>());
            TaldaRo.Setup.Clear();
            Assert.False(TaldaRo.Setup.ContainerInstanciado);
            Assert.NotSame(adotado, TaldaRo.Setup.InstanciaContainer());
            TaldaRo.Setup.Clear();
        }

        [Fact]
        public void AddIgnoraParRepetidoPeloNomeSimples()
        {
            TaldaRo.Setup.Clear();
            TaldaRo.Setup.InstanciaContainer();
            TaldaRo.Setup.Add<IServicoTeste, ServicoTeste>(Lifestyle.Singleton);
            // Skipped: same interface and same simple implementation name as the singleton already
            // added, so that one is resolved.
            TaldaRo.Setup.Add(typeof(IServicoTeste), typeof(Outro.ServicoTeste));
            Assert.IsType<ServicoTeste>(TaldaRo.Setup.RecuperaServico<IServicoTeste>());
            TaldaRo.Setup.Clear();
            TaldaRo.Setup.InstanciaContainer();
            TaldaRo.Setup.Add(typeof(IServicoTeste), typeof(ServicoTeste));
            // A different implementation name is no repeat, and the later registration wins.
            TaldaRo.Setup.Add<IServicoTeste, OutroServicoTeste>();
            Assert.IsType<OutroServicoTeste>(TaldaRo.Setup.RecuperaServico<IServicoTeste>());
            TaldaRo.Setup.Clear();
        }

        [Fact]
        public void AddSemContainerFalha()
        {
            TaldaRo.Setup.Clear();
            // After Clear with no container created, both Add and Verify throw.
            Assert.Throws<System.Exception>(() => TaldaRo.Setup.Add<IServicoTeste, ServicoTeste>());
            Assert.Throws<System.Exception>(() => TaldaRo.Setup.Verify());
        }
    }
}
