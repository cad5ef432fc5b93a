/*
 * Declares a variant of the read contract in which the filter lives in the settable Filtro
 * property, so neither read method takes an argument.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PellaRex.Net.Interface
{
    public interface IDalSQLiteController<TEntidade>
    {
        IFiltrosController Filtro { get; set; }
        Task<List<TEntidade>> RecuperaListaAsync();
        TEntidade RecuperaObjeto();
    }
}
