using PellaRex.Net.ClassesInternas;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace PellaRex.Net.Interface
{
    /// <summary>
    /// Classe de Data acess layer generica onde passa objeto e escreve a query automaticamente pelo objeto
    /// OBS usá-lo apenas de forma assincrona.
    /// </summary>
    public interface IDalController
    {
        /// <summary>
        /// Setup para alocar instância de conexão com o banco de dados e as informações de conexão com o banco de dados.
        /// </summary>
        void Setup(PellaRex.Net.Enums.TipoBancoDados tipoBancoDados = Enums.TipoBancoDados.MySQL);



        /// <summary>
        /// Monta de acordo com filtro passado;
        /// OBS esse filtro recupera a partir do segundo where já montado internamente.
        /// QUERY JÁ MONTADA:
        ///  SELECT isnull(num_farmarede, 0) as FARMACIA, '' as STATUS 
        ///                 FROM __Rede_Farmacias
        ///                 WHERE 1=1 -- Filtro rede craida na classe
        ///                    #FILTROS_CRITERIOS_DIGITADO
        ///                 order by count DESC;
        /// </summary>
        IFiltrosController Filtros { get; set; }


        /// <summary>
        /// retorna lista de entidades p/ ListView, Grid, etc...
        /// </summary>
        /// <typeparam name="TEntidade">Objeto a ser retornado</typeparam>
        /// <param name="criterioQuery">Filtro da pesquisa</param>
        Task<List<TEntidade>> RecuperaListaAsync<TEntidade>(string criterioQuery = null, bool distinct = false, string tabela_ = null);

        /// <summary>
        /// Retorna dados no controle FiltrosController criado a partir da Classe.
        /// </summary>
        /// <typeparam name="TEntidade">Objeto de list a ser retornado</typeparam>
        /// <param name="dalFiltros">Se tiver conexão com banco de dados, se vai retornar alguma coluna especifica da tabela ou  todos os dados</param>
        Task<List<TEntidade>> RecuperaListaAsync<TEntidade>(IFiltrosController dalFiltros);

        /// <summary>
        /// Retorna objeto ao processar instrução de envio da query p/ banco de dados
        /// </summary>
        /// <typeparam name="TEntidade">Classe de retorno do objeto específico da entidade</typeparam>
        /// <param name="criterioQuery">Parametro de pesquisa complementar para determinar a query</param>
        TEntidade RecuperaObjeto<TEntidade>(string criterioQuery = null, string tabela_ = null);

        /// <summary>
        /// Retorna dados no controle FiltrosController criado a partir da Classe.
        /// </summary>
        /// <typeparam name="TEntidade">Objeto de list a ser retornado</typeparam>
        /// <param name="dalFiltros">Se tiver conexão com banco de dados, se vai retornar alguma coluna especifica da tabela ou  todos os dados</param>
        TEntidade RecuperaObjeto<TEntidade>(IFiltrosController dalFiltros);
    }
}
