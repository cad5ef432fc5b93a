/*
 * Generic base class that gives entity controllers field mapping, delete, save and read operations
 * over a MySQL data layer. The constructor creates private map, data-access, helper and function
 * controllers for the instance, and almost every public method forwards to one of them. Field
 * values added through Add and AutoMap go to the same map controller that Salvar later calls, so
 * they must be used on one instance. When a filter names no table, the table name comes from the
 * entity type's NomeEntidade property information. ExisteRegistro and Excluir report errors
 * through ShowException and return false, while the save and read methods let exceptions reach the
 * caller.
 */
using PellaRex.Net.Interface;
using PellaRex.Net.Modelos;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace PellaRex.Net.Controller
{
    public abstract class ServiceController<TEntidade>
    {
        #region Properties

        private readonly IDalController<TEntidade> _dalController;
        /// <summary>
        /// Collects the mapped fields for this instance; Add, AutoMap, AutoMapRemove, AutoMapEdit
        /// and the parameterless Salvar all work on it.
        /// </summary>
        private readonly IMapController<TEntidade> _mapController;
        private readonly IHelperController _helperController;
        private readonly IFuncoesController _funcoesController;
        /// <summary>
        /// Used only by the DT read methods, RecuperaListaAsyncDT and RecuperaObjetoDT.
        /// </summary>
        private readonly IDalControllerDT<TEntidade> _dalControllerDT;

        #endregion Properties

        public ServiceController()
        {
            _dalController = new DalController<TEntidade>();
            _mapController = new MapController<TEntidade>();
            _helperController = new HelperController();
            _funcoesController = new FuncoesController();
            _dalControllerDT = new DalControllerDT<TEntidade>();
        }

        #region "AutoMap"

        /// <summary>
        /// Passes one field to the map controller. By default it is a normal key with an
        /// automatically chosen data type, and special characters are kept.
        /// </summary>
        public void Add(string nomeCampo_,
                              object valor_,
                              Enums.TipoKey tipoKey_ = Enums.TipoKey.isNormal,
                              Enums.TipoDado tipodado_ = Enums.TipoDado.auto_,
                              bool RemoveCaracteresEspeciais = false)
        {
            try
            {
                _mapController.Add(nomeCampo_, valor_, tipoKey_, tipodado_, RemoveCaracteresEspeciais);
            }
            catch { throw; }

        }

        /// <summary>
        /// Maps the model with a caller-built key list, which InstanciaKeys can create.
        /// </summary>
        public void AutoMap(TEntidade objetoModelo,
                            List<CamposAutoMapKey> listaKeys)
        {
            try
            {
                _mapController.AutoMapAdd(objetoModelo, listaKeys);
            }
            catch { throw; }
        }
        public List<CamposAutoMapKey> InstanciaKeys()
        {
            return new List<CamposAutoMapKey>();
        }
        /// <summary>
        /// Single-key form: by default the key is an auto-increment integer column named "id".
        /// </summary>
        public void AutoMap(TEntidade objetoModelo,
                            string nomeCampoId = "id",
                            Enums.TipoKey tipoChave = Enums.TipoKey.isAutoIncrement,
                            Enums.TipoDado tipoDado = Enums.TipoDado.int_)
        {
            try
            {
                _mapController.AutoMapAdd(objetoModelo, nomeCampoId, tipoChave, tipoDado);
            }
            catch { throw; }
        }

        public void AutoMapRemove(string nomeCampo)
        {
            try
            {
                _mapController.AutoMapRemove(nomeCampo);
            }
            catch { throw; }
        }

        /// <summary>
        /// Changes a mapped field. The character-removal flag is always passed as false.
        /// </summary>
        public void AutoMapEdit(string nomeCampo,
                                object valor,
                                Enums.TipoDado tipodado = Enums.TipoDado.auto_,
                                Enums.TipoKey tipoKey = Enums.TipoKey.isNormal)
        {
            try
            {
                _mapController.AutoMapEdit(nomeCampo, valor, tipodado, tipoKey, false);
            }
            catch { throw; }
        }
        #endregion "AutoMap"

        #region "Ação Crud"

        /// <summary>
        /// The filter's own table takes precedence over the entity name. With no table name the
        /// method returns false without any query, and an empty where counts the whole table.
        /// Example: table "cliente" and where "id = 5" give true when the count is 1. A null filter
        /// throws inside the try, so it is reported and the method returns false.
        /// </summary>
        public virtual bool ExisteRegistro(IFiltrosController filtros)
        {
            bool response = false;

            string nomeTabela = null;
            string queryWhere = string.Empty;

            try
            {
                if (!String.IsNullOrWhiteSpace(filtros.Tabela()))
                    nomeTabela = filtros.Tabela();
                else
                    nomeTabela = _funcoesController.RecuperaInformacaoProperty<TEntidade>(BaseModel.EnuProperty.NomeEntidade.ToString());

                if (!String.IsNullOrWhiteSpace(filtros.Where()))
                    queryWhere = filtros.Where();

                if (String.IsNullOrWhiteSpace(nomeTabela))
                    return response;

                response = _helperController.RecuperaQuantidadeRegistroTabela(nomeTabela, queryWhere) > 0;
            }
            catch (Exception ex)
            {
                PellaRexNetExeption.ShowException(ex,
                                                   MethodInfo.GetCurrentMethod(),
                                                   "Tabela: " + nomeTabela + " - Query: " + queryWhere,
                                                   true,
                                                   false);
            }

            return response;
        }

        /// <summary>
        /// A filter with SelectQuery runs that text unchanged in place of the generated delete.
        /// Otherwise it deletes from the entity table; with no filter or an empty where the guard refuses
        /// it (unless the table is temporary). Returns false when execution is refused, fails or throws.
        /// </summary>
        public virtual bool Excluir(IFiltrosController filtros = null, IDbConnection conexao = null)
        {
            // Stays null if the query cannot be built or sent, and then the method returns false.
            hExecucao hExecucao = null;

            try
            {
                StringBuilder query = null;

                if (filtros != null
                  && !String.IsNullOrWhiteSpace(filtros.SelectQuery())
                   )
                    query = new StringBuilder(filtros.SelectQuery());
                else
                {
                    // Example: entity table "pedido" with where "id = 7" gives "delete from pedido
                    // where id = 7 ".
                    var nomeTabela = _funcoesController.RecuperaInformacaoProperty<TEntidade>(BaseModel.EnuProperty.NomeEntidade.ToString());

                    query = new StringBuilder(("delete from " + nomeTabela + " "));

                    if (filtros != null)
                    {
                        if (!String.IsNullOrEmpty(filtros.Where()))
                            query.Append(("where " + filtros.Where() + " "));
                    }
                }

                // The connection is cast to MySqlConnection; a null argument is passed on as null.
                hExecucao = _helperController.ExecutaInstrucaoSQL(query.ToString(), (MySqlConnection)conexao);

                string moduloAuditoria = _funcoesController.RecuperaInformacaoProperty<TEntidade>(BaseModel.EnuProperty.xModuloAuditoria.ToString());

                // An audit record is written only when the delete succeeded, a filter was given,
                // the entity has an audit module and the filter carries history text. The record
                // holds the executed query and the current user's code.
                if (hExecucao.ExecutadocomExito
                    && filtros != null
                    && !string.IsNullOrWhiteSpace(moduloAuditoria)
                    && !String.IsNullOrWhiteSpace(filtros.HistoricoAuditoria()))
                {
                    PellaRexNet.Me.Library.GeraAuditoria(moduloAuditoria,
                                                      "Exclusão",
                                                      filtros.HistoricoAuditoria(),
                                                      query.ToString(),
                                                      -1,
                                                      PellaRexNet.Me.VelriVelIni.CodigoUsuario
                                                      );
                }

            }
            catch (Exception ex)
            {
                // The message shows the query only when the helper returned a result.
                PellaRexNetExeption.ShowException(ex,
                                                    MethodInfo.GetCurrentMethod(),
                                                    string.Format("Query: {0}", hExecucao?.Query),
                                                    true,
                                                    false);
            }
            return hExecucao != null && hExecucao.ExecutadocomExito;
        }

        /// <summary>
        /// Returns null unless a derived controller overrides it.
        /// </summary>
        public virtual hExecucao Salvar(TEntidade objetoModelo)
        {
            return null;
        }

        /// <summary>
        /// Saves the fields gathered by the map controller, with optional audit module and history
        /// text.
        /// </summary>
        public hExecucao Salvar(string moduloAuditoria_ = null, string historicoAuditoria_ = null, bool recuperaObjetoSalvo = false)
        {
            try
            {
                return _mapController.Salvar(moduloAuditoria_, historicoAuditoria_, recuperaObjetoSalvo);
            }
            catch { throw; }
        }

        #endregion "Ação Crud"

        #region "Controle Recuperação"

        public virtual TEntidade RecuperaObjeto(IFiltrosController filtros)
        {
            try
            {
                return _dalController.RecuperaObjeto(filtros);
            }
            catch { throw; }
        }

        /// <summary>
        /// Builds a throwaway filter from the where text and the optional column list; when no
        /// columns are given, the filter's default selection is used.
        /// </summary>
        public virtual TEntidade RecuperaObjeto(string criterioQuery, string campos = null)
        {
            try
            {
                using (FiltrosController criterios = new FiltrosController())
                {

                    if (!string.IsNullOrWhiteSpace(campos))
                        criterios.SelectCampos(campos);

                    criterios.Where(criterioQuery);

                    return RecuperaObjeto(criterios);
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Example: ("id_cliente", 42) gives the where "id_cliente = 42".
        /// </summary>
        public virtual TEntidade RecuperaObjetoPorId(long id, string nomeCampoId)
        {
            try
            {
                using (FiltrosController criterios = new FiltrosController())
                {
                    criterios.Where(string.Format("{0} = {1}", nomeCampoId, id));

                    return RecuperaObjeto(criterios);
                }
            }
            catch { throw; }
        }

        public virtual async Task<IList<TEntidade>> RecuperaListaAsync(IFiltrosController filtros = null)
        {
            // When no filter is passed, an empty one is created so the data layer always receives
            // a filter; the finally only clears the local reference.
            bool filtroLocal = filtros == null;
            IList<TEntidade> listaResponse;

            try
            {

                if (filtroLocal && filtros == null)
                    filtros = new FiltrosController();

                listaResponse = await _dalController.RecuperaListaAsync(filtros);
            }
            catch { throw; }
            finally
            {
                if (filtroLocal)
                    filtros = null;
            }

            return listaResponse;
        }

        public virtual async Task<IList<TEntidade>> RecuperaListaAsync(string criterioQuery = null, string campos = null)
        {

            try
            {
                using (FiltrosController filtro = new FiltrosController())
                {

                    if (!string.IsNullOrWhiteSpace(campos))
                        filtro.SelectCampos(campos);

                    filtro.Where(criterioQuery);

                    // Awaited inside the using block, so the filter is disposed only after the
                    // list comes back.
                    return await RecuperaListaAsync(filtro);
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Same pattern as RecuperaListaAsync, but through the DT data layer; MigrationController
        /// reads through this method.
        /// </summary>
        public virtual async Task<IList<TEntidade>> RecuperaListaAsyncDT(IFiltrosController filtros = null)
        {
            bool filtroLocal = filtros == null;
            IList<TEntidade> listaResponse;

            try
            {
                if (filtroLocal && filtros == null)
                    filtros = new FiltrosController();

                listaResponse = await _dalControllerDT.RecuperaListaAsyncDT(filtros);
            }
            catch { throw; }
            finally
            {
                if (filtroLocal)
                    filtros = null;
            }

            return listaResponse;
        }

        /// <summary>
        /// Reads a single entity through the DT data layer, using a filter built like the one in
        /// RecuperaObjeto.
        /// </summary>
        public virtual TEntidade RecuperaObjetoDT(string criterioQuery, string campos = null)
        {
            try
            {
                using (FiltrosController criterios = new FiltrosController())
                {
                    if (!string.IsNullOrWhiteSpace(campos))
                        criterios.SelectCampos(campos);

                    criterios.Where(criterioQuery);

                    return _dalControllerDT.RecuperaObjetoDT(criterios);
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Sums the version column over the matching rows. COALESCE turns an empty sum into 0, and
        /// the alias keeps the column name so the row can be read by it. Example: rows with 3 and 4
        /// give 7, and no rows give 0. Convert.ToInt32 throws OverflowException when the sum
        /// exceeds the Int32 range.
        /// </summary>
        public virtual int RecuperaVersao(string criterioQuery = null, string nomeCampoVersao = "rowversion")
        {
            int response = 0;
            IDbConnection conexao = null;

            try
            {

                string tabela = PellaRexNet.Me.Library.RecuperaInformacaoProperty<TEntidade>(BaseModel.EnuProperty.NomeEntidade.ToString());

                StringBuilder query =
                    new StringBuilder("select coalesce(sum(" + nomeCampoVersao + "),0) " + nomeCampoVersao + " " +
                                      "from " + tabela + " ");

                if (!string.IsNullOrWhiteSpace(criterioQuery))
                    query.Append("where " + criterioQuery + " ");

                // Opens its own connection, which the finally closes even when the query throws.
                conexao = PellaRexNet.Me.Helper.InstanciaConexao(Enums.BancoConexao.velrivel);

                using (var dt = PellaRexNet.Me.Helper.RecuperaDataTable(query.ToString(), (MySqlConnection)conexao))
                {
                    if (dt != null
                        && dt.Rows.Count > 0)
                        response = Convert.ToInt32(dt.Rows[0][nomeCampoVersao]);
                }
            }
            catch { throw; }
            finally
            {
                PellaRexNet.Me.Helper.FecharConexao(ref conexao);
            }

            return response;
        }

        #endregion "Controle Recuperação"
    }
}
