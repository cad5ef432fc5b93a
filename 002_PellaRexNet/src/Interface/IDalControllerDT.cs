using System.Collections.Generic;
using System.Threading.Tasks;

namespace PellaRex.Net.Interface
{
    /// <summary>
    /// DAL DATASET GERICO
    /// </summary>
    /// <typeparam name="TEntidade"></typeparam>
    public interface IDalControllerDT<TEntidade>
    {
        /// <summary>
        /// Recupera a partir do controle de filtros configurado uma lista de entidades;
        /// OBS o filtro padrão no banco de dados é: Not Deleted
        /// </summary>
        /// <param name="filtroController">Controle ARF</param>
        /// <returns>Lista de entidades informada</returns>
        Task<IList<TEntidade>> RecuperaListaAsyncDT(IFiltrosController filtroController);

        /// <summary>
        /// Recupera a partir do controle de filtros configurado uma de entidades;
        /// OBS o filtro padrão no banco de dados é: Not Deleted
        /// </summary>
        /// <param name="filtroController">Controle ARF</param>
        /// <returns>Lista de entidades informada</returns>
        TEntidade RecuperaObjetoDT(IFiltrosController filtroController);
    }
}
