/*
 * Declares the read contract for TEntidade data: a filter object is passed on each call, and the
 * caller gets back either a list, asynchronously, or one object, synchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PellaRex.Net.Interface
{
    public interface IDalController<TEntidade>
    {
        Task<List<TEntidade>> RecuperaListaAsync(IFiltrosController filtros);
        TEntidade RecuperaObjeto(IFiltrosController filtros);
    }
}
