using PellaRex.Net.Interface;
using System.Text;

namespace ElriLia.Net
{
    internal class Migration
    {
        private readonly IHelperSqLiteController _helperSqliteController;
        StringBuilder query = new StringBuilder();

        /// <summary>
        /// Resolved from the service container, so the container must be set up before any
        /// Migration is created.
        /// </summary>
        internal Migration() //internal, acesso somente de dentro do mesmo assembly
        {
            //busca classe do IOC.
            _helperSqliteController = TaldaRo.Setup.RecuperaServico<IHelperSqLiteController>();
        }


    }
}
