/*
 * Loads database rows into objects of a requested type, from MySQL or SQLite. A public query
 * method fills the shared _filtros. RecuperaQuerySQL then turns that filter into SQL text, and
 * RecuperaInformacaoDatabaseAsync opens a connection and a reader. For each row, AjustaLista picks
 * the properties to fill and SetarObjeto copies column values into them by case-insensitive name
 * match; nested class properties are filled from the same row. Setup chooses SQLite and must be
 * called before any query, otherwise MySQL is used. Each public method clears and drops the filter
 * after its query, so the next call starts from an empty filter.
 */
using PellaRex.Net.Modelos;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace PellaRex.Net.Controller
{
    /// <summary>
    /// Reads rows for any entity type through generic methods; one instance carries the database
    /// kind and the filter of the call in progress, so calls on the same instance share that state.
    /// </summary>
    public class DalController : Interface.IDalController
    {

        #region:: Private Fields ::

        /// <summary>
        /// Filter for the query being built; the public methods set it, RecuperaQuerySQL reads it,
        /// and the Filtros property creates one on first read when none is held.
        /// </summary>
        private Interface.IFiltrosController _filtros = null;
        /// <summary>
        /// Chooses which helper opens the connection and reads fields; MySQL unless Setup says
        /// otherwise.
        /// </summary>
        private Enums.TipoBancoDados _tipoBancoDados { get; set; } = Enums.TipoBancoDados.MySQL;

        #endregion:: Private Fields ::

        #region:: Construtores ::

        public DalController() { }

        #endregion:: Construtores ::

        #region:: Public Methods ::

        /// <summary>
        /// Sets the database kind used by every later query on this instance, so it must come
        /// before the first query when SQLite is wanted.
        /// </summary>
        public void Setup(Enums.TipoBancoDados tipoBancoDados = Enums.TipoBancoDados.MySQL)
        {
            _tipoBancoDados = tipoBancoDados;
        }

        /// <summary>
        /// Builds SQL text from _filtros. A SelectQuery is used as given and skips the rest;
        /// otherwise the text joins select, an optional distinct, the fields or *, the table and an
        /// optional where. For example, Distinct set, no fields, table cliente and where id = 1
        /// give "select  distinct * from cliente where id = 1 ".
        /// </summary>
        private string RecuperaQuerySQL<TEntidade>()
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

                // When no table was set, the mapped table of TEntidade is stored into the filter,
                // so later reads of Tabela return it too.
                if (string.IsNullOrWhiteSpace(_filtros.Tabela()))
                    _filtros.Tabela(RecuperaTabela<TEntidade>());

                querySQL.Append(" from " + _filtros.Tabela() + " ");
                if (!string.IsNullOrWhiteSpace(_filtros.Where())) querySQL.Append("where " + _filtros.Where() + " ");
            }

            return querySQL.ToString();
        }

        /// <summary>
        /// Appends to the given list the lowercase names of the object's properties, leaving out
        /// generic collection properties; exceptions go back to the caller.
        /// </summary>
        private void RecuperaCamposEntidade(List<string> listaResponse, object objetoAtual)
        {
            try
            {
                var listaProperties = objetoAtual.GetType().GetProperties().Where(p => p.PropertyType.Namespace != "System.Collections.Generic").ToList();
                foreach (var item in listaProperties)
                {
                    if (!listaResponse.Where(p => p.Equals(item)).Any())
                        listaResponse.Add(item.Name.ToLower());
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs the query and maps each row to a new TEntidade, which needs a parameterless
        /// constructor. The body runs synchronously, so the returned task is already complete. On
        /// error, a false ExibeErro rethrows; otherwise the error is reported through TrataErro and
        /// the rows read before the failure are returned.
        /// </summary>
        private async Task<List<TEntidade>> RecuperaInformacaoDatabaseAsync<TEntidade>(string query)
        {
            IDbConnection conexao = null;
            IDataReader reader = null;
            var listaRetorno = new List<TEntidade>();
            try
            {
                // Running row number for the IndexIncrement property: the first row gets 1, the
                // third gets 3.
                var idIncrement = 1L;

                if (_tipoBancoDados == Enums.TipoBancoDados.MySQL)
                    conexao = PellaRexNet.Me.Helper.InstanciaConexao(Enums.BancoConexao.velrivel);
                else
                    conexao = PellaRexNet.Me.HelperSQLite.InstanciaConexao();

                if (_tipoBancoDados == Enums.TipoBancoDados.MySQL)
                    reader = PellaRexNet.Me.Helper.RecuperaReader(query, (MySqlConnection)conexao, -1);
                else
                    reader = PellaRexNet.Me.HelperSQLite.RecuperaReader(query, (SQLiteConnection)conexao, -1);

                // A null reader from the helper means the query could not be run.
                if (reader == null) throw new Exception("Informações inconsistentes na sintaxe da query de recuperação das informações do banco de dados.");
                while (reader.Read())
                {
                    var entidade = Activator.CreateInstance(typeof(TEntidade));
                    var list = AjustaLista(entidade, reader);
                    foreach (var item in list)
                    {
                        if (string.Equals(item.Name, BaseModel.EnuProperty.IndexIncrement.ToString(), StringComparison.CurrentCultureIgnoreCase))
                        {
                            item.SetValue(entidade, Convert.ChangeType(idIncrement, item.PropertyType, CultureInfo.CurrentCulture));
                            idIncrement++;
                        }
                        else if (Type.GetTypeCode(item.PropertyType) == TypeCode.Object && item.PropertyType.IsClass && item.PropertyType != typeof(byte[]))
                        {
                            // The nested type is looked up by its full name in the assembly that
                            // declares the property; when Type.GetType cannot find it, the
                            // property is left unset.
                            var assembly = item.DeclaringType.Assembly.FullName.Split(',')[0];
                            var nomeTipo = item.PropertyType.FullName + ", " + assembly;
                            var tipo = Type.GetType(nomeTipo);
                            if (tipo == null) continue;

                            var entidadeObj = Activator.CreateInstance(tipo);
                            if (entidadeObj == null) continue;

                            // Nested fields are matched against the same column names as the outer
                            // entity, so a column whose name fits both is written to both.
                            var listObj = AjustaLista(entidadeObj, reader);
                            foreach (var itemObj in listObj)
                                SetarObjeto(itemObj, entidadeObj, reader);

                            SetarObjetoAninhado(ref entidade, item, ref entidadeObj);
                            entidadeObj = null;
                        }
                        else
                            SetarObjeto(item, entidade, reader);
                    }
                    listaRetorno.Add((TEntidade)entidade);
                }
            }
            catch (Exception ex)
            {
                // Filtros creates a filter when none is held, and a new filter has ExibeErro true,
                // so the error is then reported instead of rethrown.
                if (!Filtros.ExibeErro) throw;
                PellaRexNet.Me.Library.TrataErro(ex, System.Reflection.MethodBase.GetCurrentMethod(), "Query: " + query, true, true);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
                PellaRexNet.Me.Helper.FecharConexao(ref conexao);
            }
            return await Task.FromResult(listaRetorno);
        }

        /// <summary>
        /// Assigns the nested object by first looking for a property named after the nested type,
        /// then for one named like the original property; when neither exists or the assignment
        /// throws, the entity stays as it was.
        /// </summary>
        private void SetarObjetoAninhado(ref object entidade, PropertyInfo item, ref object entidadeObj)
        {
            try
            {
                var propertyInfo = entidade.GetType().GetProperty(item.PropertyType.Name);
                if (propertyInfo == null)
                {
                    propertyInfo = entidade.GetType().GetProperty(item.Name);
                }

                if (propertyInfo == null)
                {
                    return;
                }

                propertyInfo.SetValue(entidade, entidadeObj, null);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Chooses which properties to fill for the current row, skipping the metadata properties
        /// named here, generic collections and names already taken ignoring case. A property is
        /// kept when its type code is Object, when a column has its name ignoring case, or when it
        /// is IndexIncrement; a reader with no columns keeps nothing.
        /// </summary>
        private List<PropertyInfo> AjustaLista(object entidade, IDataReader reader)
        {
            List<PropertyInfo> listaRetorno = new List<PropertyInfo>();
            var listaPropriedades = entidade.GetType().GetProperties()
                .Where(p => p.Name != BaseModel.EnuProperty.NomeEntidade.ToString()
                && p.Name != BaseModel.EnuProperty.DescricaoEntidade.ToString()
                && p.Name != BaseModel.EnuProperty.BancoConexao.ToString()
                && p.Name != BaseModel.EnuProperty.xModuloAuditoria.ToString()
                && p.Name != BaseModel.EnuProperty.xHistoricoAuditoria.ToString());

            foreach (var item in listaPropriedades)
            {
                bool assumir = false;
                if (string.Equals(item.PropertyType.Namespace, "System.Collections.Generic", StringComparison.CurrentCultureIgnoreCase))
                    continue;

                if (listaRetorno.Where(p => string.Equals(p.Name, item.Name, StringComparison.CurrentCultureIgnoreCase)).Any())
                    continue;

                for (var idx = 0; idx < reader.FieldCount; idx++)
                {
                    // Object-typed properties such as nested classes, nullables or Guid are kept
                    // whatever the columns are called; SetarObjeto then writes nothing to those
                    // without a matching column.
                    if (Type.GetTypeCode(item.PropertyType) == TypeCode.Object)
                    {
                        assumir = true;
                    }
                    else if (string.Equals(item.Name, reader.GetName(idx), StringComparison.CurrentCultureIgnoreCase))
                    {
                        assumir = true;
                    }
                    else if (string.Equals(item.Name, BaseModel.EnuProperty.IndexIncrement.ToString(), StringComparison.CurrentCultureIgnoreCase))
                        assumir = true;

                    if (assumir)
                    {
                        listaRetorno.Add(item);
                        break;
                    }
                }
            }
            return listaRetorno;
        }

        /// <summary>
        /// Copies the column whose name matches the property, ignoring case, into the entity; when
        /// no column matches, nothing is written. Conversion errors go to TrataErro with the
        /// property name and are not rethrown here.
        /// </summary>
        private void SetarObjeto(PropertyInfo p, object entidade, IDataReader reader)
        {
            string campo = string.Empty;
            try
            {
                for (var idx = 0; idx < reader.FieldCount; idx++)
                {
                    campo = p.Name;
                    if (string.Equals(p.Name, reader.GetName(idx), StringComparison.CurrentCultureIgnoreCase))
                    {
                        object valor = null;
                        if (_tipoBancoDados == Enums.TipoBancoDados.MySQL)
                            valor = PellaRexNet.Me.Helper.RecuperaCampoDataReader((MySqlDataReader)reader, reader.GetName(idx));
                        else
                            valor = PellaRexNet.Me.HelperSQLite.RecuperaCampoDataReader(reader, reader.GetName(idx));
                        // Enum properties take the value as an integer when it reads as numeric
                        // and 0 otherwise, so a text such as "Ativo" becomes 0.
                        if (p.PropertyType.IsEnum)
                        {
                            if (PellaRexNet.Me.Library.IsNumeric(Convert.ToString(valor)))
                                valor = Convert.ToInt32(valor);
                            else
                                valor = 0;

                            p.SetValue(entidade, valor, null);
                        }
                        else if (Type.GetTypeCode(p.PropertyType) == TypeCode.Object && !string.Equals(p.PropertyType.Name, "TimeSpan"))
                            p.SetValue(entidade, reader.IsDBNull(idx) ? null : Convert.ChangeType(reader.GetValue(idx), Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType, CultureInfo.CurrentCulture));
                        else
                            p.SetValue(entidade, Convert.ChangeType(valor, p.PropertyType, CultureInfo.CurrentCulture));

                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                PellaRexNet.Me.Library.TrataErro(ex, System.Reflection.MethodBase.GetCurrentMethod(), "Campo/Objeto: " + campo, true, true);
            }
        }

        private async Task<List<TEntidade>> RecuperaListaInternaAsync<TEntidade>()
        {
            return await RecuperaInformacaoDatabaseAsync<TEntidade>(RecuperaQuerySQL<TEntidade>());
        }

        /// <summary>
        /// Returns the first mapped row, or the default of TEntidade when there is none; the inner
        /// task is already complete, so Result returns at once.
        /// </summary>
        private TEntidade RecuperaObjetoInterno<TEntidade>()
        {
            try
            {
                List<TEntidade> retorno = RecuperaListaInternaAsync<TEntidade>().Result;
                return retorno == null ? default(TEntidade) : retorno.FirstOrDefault();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Reads the NomeEntidade mapping of TEntidade; in the development environment an empty
        /// result also shows a message to the programmer, and the empty result is still returned.
        /// </summary>
        private string RecuperaTabela<TEntidade>()
        {
            var retorno = PellaRexNet.Me.Library.RecuperaInformacaoProperty<TEntidade>(BaseModel.EnuProperty.NomeEntidade.ToString());
            if (Repositorio.AmbienteDesenvolvimento && string.IsNullOrEmpty(retorno))
                PellaRexNet.Me.Library.Mensagem("Programador!!!" +
                    "\nNão foi mapeado a entidade para a consulta, efetue a herança da classe BaseModel" +
                    " e mapeie a propriedade " + BaseModel.EnuProperty.NomeEntidade.ToString() + " ");

            return retorno;
        }

        /// <summary>
        /// Lists rows for an optional where text, distinct flag and table. When neither tabela_ nor
        /// the mapping yields a table, no query runs and null is returned. A new filter replaces
        /// any set beforehand through Filtros.
        /// </summary>
        public async Task<List<TEntidade>> RecuperaListaAsync<TEntidade>(string criterioQuery = null, bool distinct = false, string tabela_ = null)
        {
            List<TEntidade> listaResponse = null;
            var tabela = tabela_;
            if (string.IsNullOrEmpty(tabela))
                tabela = RecuperaTabela<TEntidade>();

            if (!string.IsNullOrEmpty(tabela))
            {
                _filtros = new FiltrosController();
                _filtros.Tabela(tabela);
                _filtros.Where(criterioQuery);
                _filtros.Distinct = distinct;

                listaResponse = await RecuperaListaInternaAsync<TEntidade>();
            }
            _filtros?.Clear();
            Filtros = null;
            return listaResponse;
        }

        /// <summary>
        /// Lists rows using the given filter, or the one already held when the argument is null,
        /// such as one built through Filtros. Without a SelectQuery or fields, a missing table
        /// comes from the mapping. The filter passed in is cleared after a successful query, so its
        /// settings cannot be reused.
        /// </summary>
        public async Task<List<TEntidade>> RecuperaListaAsync<TEntidade>(Interface.IFiltrosController filtroController)
        {
            try
            {
                if (filtroController != null) _filtros = filtroController;
                if (string.IsNullOrWhiteSpace(_filtros.SelectCampos()) && string.IsNullOrWhiteSpace(_filtros.SelectQuery()))
                {
                    if (string.IsNullOrWhiteSpace(_filtros.Tabela()))
                        _filtros.Tabela(RecuperaTabela<TEntidade>());
                }
                else
                    _filtros.Tabela();

                _filtros.Where();

                List<TEntidade> listaResponse = await RecuperaListaInternaAsync<TEntidade>();
                _filtros?.Clear();
                Filtros = null;
                return listaResponse;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the first row for an optional where text and table; when no table can be
        /// resolved, no query runs.
        /// </summary>
        public TEntidade RecuperaObjeto<TEntidade>(string criterioQuery = null, string tabela_ = null)
        {
            object retorno = null;

            string tabela = tabela_;
            if (string.IsNullOrEmpty(tabela))
                tabela = RecuperaTabela<TEntidade>();

            if (!string.IsNullOrEmpty(tabela))
            {
                _filtros = new FiltrosController();
                _filtros.Tabela(tabela);
                _filtros.Where(criterioQuery);

                retorno = RecuperaObjetoInterno<TEntidade>();
            }
            _filtros?.Clear();
            Filtros = null;
            return (TEntidade)retorno;
        }

        /// <summary>
        /// Handles the filter like the list overload that takes a filter, but returns only the
        /// first row or the default of TEntidade.
        /// </summary>
        public TEntidade RecuperaObjeto<TEntidade>(Interface.IFiltrosController filtroController)
        {
            try
            {
                if (filtroController != null) _filtros = filtroController;
                if (string.IsNullOrWhiteSpace(_filtros.SelectCampos()) && string.IsNullOrWhiteSpace(_filtros.SelectQuery()))
                {
                    if (string.IsNullOrWhiteSpace(_filtros.Tabela()))
                        _filtros.Tabela(RecuperaTabela<TEntidade>());
                }
                else
                    _filtros.Tabela();

                _filtros.Where();

                TEntidade retorno = RecuperaObjetoInterno<TEntidade>();
                _filtros?.Clear();
                Filtros = null;
                return retorno;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Lets callers fill a filter before a query; reading creates one when none is held, and
        /// setting null makes the next read create a new one.
        /// </summary>
        public Interface.IFiltrosController Filtros
        {
            get
            {
                if (_filtros == null)
                    _filtros = new FiltrosController();
                return _filtros;
            }
            set => _filtros = value;
        }



        #endregion:: Public Methods ::
    }
    /// <summary>
    /// Typed view of DalController: each call hands on to its generic methods for TEntidade.
    /// </summary>
    public class DalController<TEntidade> : Interface.IDalController<TEntidade>
    {
        /// <summary>
        /// Each typed controller owns its own untyped one, so filter state is not shared between
        /// instances; Setup is never called here, so queries use MySQL.
        /// </summary>
        private readonly DalController _dalController = new DalController();

        public Task<List<TEntidade>> RecuperaListaAsync(Interface.IFiltrosController filtros) => _dalController.RecuperaListaAsync<TEntidade>(filtros);

        public TEntidade RecuperaObjeto(Interface.IFiltrosController filtros) => _dalController.RecuperaObjeto<TEntidade>(filtros);
    }
}
