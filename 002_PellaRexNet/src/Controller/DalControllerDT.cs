/*
 * Loads rows of TEntidade from MySQL through a DataTable, and Library.ConverteDatatableparaLista
 * turns the table into objects. The public methods fill _filtros, either from a filter passed in
 * or from a where text and a field list. RecuperaQuerySQL turns that filter into SQL text, and
 * RecuperaInformacaoDatabaseAsync runs it. Every path through RecuperaListaAsyncDT or
 * RecuperaObjetoDT clears the filter and drops it in a finally block, so a filter passed in is
 * emptied even when the query fails.
 */
using static PellaRex.Net.Enums;
using PellaRex.Net.Interface;
using PellaRex.Net.Modelos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.Caching;
using System.Text;
using System.Threading.Tasks;

namespace PellaRex.Net.Controller
{
    /// <summary>
    /// There is no choice of database: the connection always comes from the MySQL helper and is
    /// cast to MySqlConnection.
    /// </summary>
    public class DalControllerDT<TEntidade> : IDalControllerDT<TEntidade>
    {
        #region:: Private Fields ::

        /// <summary>
        /// Filter for the call in progress; the public methods set it, and their finally blocks
        /// clear it and set it to null.
        /// </summary>
        private IFiltrosController _filtros = null;

        #endregion:: Private Fields ::

        #region:: Construtores ::

        public DalControllerDT()
        {
        }

        #endregion:: Construtores ::

        #region:: Private Methods ::

        /// <summary>
        /// Recupera a tabela mapeada da entidade
        /// </summary>
        /// <returns>Tabela</returns>
        private string RecuperaTabela()
        {
            var retorno = PellaRexNet.Me.Library.RecuperaInformacaoProperty<TEntidade>(BaseModel.EnuProperty.NomeEntidade.ToString());
            if (Repositorio.AmbienteDesenvolvimento && string.IsNullOrEmpty(retorno))
                PellaRexNet.Me.Library.Mensagem("Programador!!!" +
                    "\nNão foi mapeado a entidade para a consulta, efetue a herança da classe BaseModel" +
                    " e mapeie a propriedade " + BaseModel.EnuProperty.NomeEntidade.ToString() + " ");

            return retorno;
        }

        /// <summary>
        /// Opens a connection, fills a DataTable and converts it to a list, treating a null table
        /// as a failed query. On error, a false ExibeErro rethrows; otherwise the error is reported
        /// and an empty list is returned. The DataTable and the connection are released in every
        /// case.
        /// </summary>
        private async Task<IList<TEntidade>> RecuperaInformacaoDatabaseAsync(string query)
        {
            IDbConnection conexao = null;
            DataTable dataTable = null;
            IList<TEntidade> listaResponse = new List<TEntidade>();

            try
            {
                //Efetua a abertura da conexao
                conexao = PellaRexNet.Me.Helper.InstanciaConexao(Enums.BancoConexao.velrivel);

                //Consulta a base de dados
                dataTable = PellaRexNet.Me.Helper.RecuperaDataTable(query, (MySql.Data.MySqlClient.MySqlConnection)conexao);
                if (dataTable == null) throw new Exception("Informações inconsistentes na sintaxe da query de recuperação das informações do banco de dados.");

                //Converte a lista
                listaResponse = await PellaRexNet.Me.Library.ConverteDatatableparaLista<TEntidade>(dataTable);
            }
            catch (Exception ex)
            {
                // _filtros is still set here, because the callers clear it only in their own
                // finally blocks, which run later.
                if (!_filtros.ExibeErro) throw;
                PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), $"Query: {query}", true, true);
            }
            finally
            {
                dataTable?.Dispose();
                PellaRexNet.Me.Helper.FecharConexao(ref conexao);
            }
            return await Task.FromResult(listaResponse);
        }

        /// <summary>
        /// A SelectQuery wins outright; otherwise the text joins select, an optional distinct, the
        /// fields or *, the table from the filter or the entity mapping, and the where text as
        /// given.
        /// </summary>
        private string RecuperaQuerySQL()
        {
            StringBuilder querySQL = new StringBuilder();
            if (!string.IsNullOrEmpty(_filtros.SelectQuery()))
            {
                querySQL.Append(_filtros.SelectQuery());
            }
            else
            {
                querySQL.Append("select ");
                if (_filtros.Distinct) querySQL.Append(" distinct ");
                if (string.IsNullOrWhiteSpace(_filtros.SelectCampos()))
                    querySQL.Append("*");
                else
                    querySQL.Append(_filtros.SelectCampos());

                if (string.IsNullOrWhiteSpace(_filtros.Tabela()))
                    _filtros.Tabela(RecuperaTabela());

                querySQL.Append(" from " + _filtros.Tabela() + " ");
                if (!string.IsNullOrWhiteSpace(_filtros.Where())) querySQL.Append("where " + _filtros.Where() + " ");
            }

            return querySQL.ToString();
        }

        #endregion:: Private Methods ::

        #region:: Public Methods ::

        /// <summary>
        /// Recupera lista via DataTable
        /// </summary>
        /// <param name="filtroController">Filtros</param>
        /// <returns>Lista</returns>
        public async Task<IList<TEntidade>> RecuperaListaAsyncDT(IFiltrosController filtroController)
        {
            try
            {
                if (filtroController != null) _filtros = filtroController;
                if (string.IsNullOrWhiteSpace(_filtros.SelectCampos()) && string.IsNullOrWhiteSpace(_filtros.SelectQuery()))
                {
                    if (string.IsNullOrWhiteSpace(_filtros.Tabela()))
                        _filtros.Tabela(RecuperaTabela());
                }
                else
                    _filtros.Tabela();
                _filtros.Where();

                return await RecuperaInformacaoDatabaseAsync(RecuperaQuerySQL());
            }
            catch
            {
                throw;
            }
            finally
            {
                // Runs on success and on failure alike, so the caller's filter loses its settings
                // after every call.
                _filtros.Clear();
                _filtros = null;
            }
        }

        /// <summary>
        /// Recupera lista via DataTable
        /// </summary>
        /// <param name="criterioQuery">Criterio query</param>
        /// <param name="campos">Campos a selecionar</param>
        /// <returns>Lista</returns>
        public async Task<IList<TEntidade>> RecuperaListaAsyncDT(string criterioQuery = null, string campos = null)
        {
            try
            {
                _filtros = new FiltrosController();
                _filtros.SelectCampos(campos);
                _filtros.Where(criterioQuery);
                return await RecuperaListaAsyncDT(_filtros);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Recupera objeto via DataTable
        /// </summary>
        /// <param name="filtroController">Filtros</param>
        /// <returns>Objeto</returns>
        public TEntidade RecuperaObjetoDT(IFiltrosController filtroController)
        {
            try
            {
                if (filtroController != null) _filtros = filtroController;
                if (string.IsNullOrWhiteSpace(_filtros.SelectCampos()) && string.IsNullOrWhiteSpace(_filtros.SelectQuery()))
                {
                    if (string.IsNullOrWhiteSpace(_filtros.Tabela()))
                        _filtros.Tabela(RecuperaTabela());
                }
                else
                    _filtros.Tabela();

                _filtros.Where();

                return RecuperaObjetoInterno();
            }
            catch
            {
                throw;
            }
            finally
            {
                _filtros.Clear();
                _filtros = null;
            }
        }

        /// <summary>
        /// Recuperar Objeto
        /// </summary>
        /// <returns>Objeto</returns>
        private TEntidade RecuperaObjetoInterno()
        {
            try
            {
                IList<TEntidade> retorno = RecuperaInformacaoDatabaseAsync(RecuperaQuerySQL()).Result;


                return retorno == null ? default(TEntidade) : retorno.FirstOrDefault();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Recupera objeto via DataTable
        /// </summary>
        /// <param name="criterioQuery">Criterio Query</param>
        /// <param name="campos">Campos a selecionar</param>
        /// <returns>Objeto</returns>
        public TEntidade RecuperaObjeto(string criterioQuery = null, string campos = null)
        {
            try
            {
                _filtros = new FiltrosController();
                _filtros.SelectCampos(campos);
                _filtros.Where(criterioQuery);
                return RecuperaObjetoDT(_filtros);
            }
            catch
            {
                throw;
            }
        }
        #endregion:: Public Methods ::
    }
}
