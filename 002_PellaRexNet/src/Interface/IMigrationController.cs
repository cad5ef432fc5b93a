/*
 * Declares a migration runner: Setup selects the application, Add queues numbered scripts, and
 * Atualiza returns a Task<bool>.
 */
using PellaRex.Net.Controller;
using System.Threading.Tasks;

namespace PellaRex.Net.Interface
{
    public interface IMigrationController
    {
        void Setup(EnuAplicacao app);
        void Add(long codigoScript, string script);
        Task<bool> Atualiza();
    }
}
