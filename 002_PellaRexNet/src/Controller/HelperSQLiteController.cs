/*
 * Opens, queries and closes SQLite database files, by default the file at
 * Repositorio.PathCaminhoSQLite. InstanciaConexao returns a connection that is already open and
 * that the caller then owns. ExecutaInstrucaoSQL, ExisteTabela and the row counter open their own
 * connection when they need one and close it themselves. RecuperaReader returns a reader bound to
 * the caller's connection, and RecuperaCampoDataReader then reads one column at a time by name,
 * turning DB nulls into a type default. Failures are handled in different ways here: some are
 * rethrown, some are captured in the returned hExecucao, and some are logged while a -1 or default
 * value is returned.
 */
using System;
using System.Data.SQLite;
using System.IO;

namespace PellaRex.Net.Controller
{
    public class HelperSQLiteController : Interface.IHelperSqLiteController
    {

        /// <summary>
        /// A null or blank path falls back to the shared default path. FailIfMissing=false lets
        /// Open create an empty database where no file exists. The connection is returned open, so
        /// the caller must close it, for example with FecharConexao.
        /// </summary>
        public SQLiteConnection InstanciaConexao(string pathCaminhoBanco = null)
        {
            if (string.IsNullOrWhiteSpace(pathCaminhoBanco) )    
                pathCaminhoBanco = Repositorio.PathCaminhoSQLite;
        

            SQLiteConnection conexao = new SQLiteConnection("Data Source=" + pathCaminhoBanco + "; Pooling=true; FailIfMissing=false; Version=3;");
            conexao.Open();
            return conexao;
        }

        /// <summary>
        /// Returns null rather than throwing when the connection is missing or not open. The caller
        /// owns the returned reader, must close it, and must keep the connection open while
        /// reading.
        /// </summary>
        public SQLiteDataReader RecuperaReader(string query, SQLiteConnection conexao, int timeOut = -1)
        {
            SQLiteDataReader reader = null;

            if (conexao == null || conexao.State != System.Data.ConnectionState.Open)
                return null;

            try
            {
                using (SQLiteCommand command = conexao.CreateCommand())
                {
                    command.CommandType = System.Data.CommandType.Text;
                    command.CommandText = query;
                    command.CommandTimeout = 9999;

                    // The default of -1 means 9999 seconds; any other value is used exactly as
                    // given.
                    if (timeOut != -1)
                        command.CommandTimeout = timeOut;
                    else
                        command.CommandTimeout = 9999;

                    command.Connection = conexao;
                    reader = command.ExecuteReader();
                }
            }
            catch
            {
                throw;
            }

            return reader;
        }

        /// <summary>
        /// Does nothing when the file already exists, so an existing database is never replaced.
        /// </summary>
        public void CriarBancoSQLite(string pathCaminhoArquivo)
        {
            try
            {
                if (File.Exists(pathCaminhoArquivo))
                    return;

                SQLiteConnection.CreateFile(pathCaminhoArquivo);
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Runs a non-query statement and puts the outcome in the returned hExecucao instead of
        /// throwing: the query text, the affected row count and any exception. A null or closed
        /// connection is replaced by a new one from the default path. Opening that new connection
        /// happens outside the try, so an error while opening it propagates.
        /// </summary>
        public Modelos.hExecucao ExecutaInstrucaoSQL(string query, SQLiteConnection conexao = null)
        {
            Modelos.hExecucao vExecucao = new Modelos.hExecucao { Query = new System.Text.StringBuilder(query) };
            SQLiteConnection con = conexao;
            if (con == null || con.State != System.Data.ConnectionState.Open)
                con = InstanciaConexao();

            try
            {

                using (SQLiteCommand command = con.CreateCommand())
                {
                    command.CommandType = System.Data.CommandType.Text;
                    command.CommandText = query;
                    command.Connection = con;

                    vExecucao.RegistrosAfetados = command.ExecuteNonQuery();
                }
            }
            catch (Exception error)
            {
                vExecucao.Exception = error;
            }
            finally
            {
                // Success means only that no exception was caught; RegistrosAfetados is not
                // assigned when execution failed.
                vExecucao.ExecutadocomExito = vExecucao.Exception == null;
                // This is a reference comparison, so only a connection this method opened itself
                // gets closed. For example, if the caller passes a closed connection, con becomes
                // a new connection, which is closed here, and the caller's object is left
                // untouched.
                if (con != conexao)
                    FecharConexao(ref con);
            }

            return vExecucao;
        }

        /// <summary>
        /// Returns at once on null, closes only an open connection, and always disposes. The
        /// caller's variable is not set to null, so it still refers to the disposed object.
        /// </summary>
        public void FecharConexao(ref SQLiteConnection conexao)
        {
            if (conexao == null)
                return;

            if (conexao.State.Equals(System.Data.ConnectionState.Open))
                conexao.Close();

            conexao.Dispose();
        }

        /// <summary>
        /// Counts sqlite_master rows for a table with exactly this name, which is sent as a
        /// parameter. A null name is sent as an empty string and so matches nothing. Opens and
        /// disposes its own connection to the given or default path.
        /// </summary>
        public bool ExisteTabela(string tabela, string pathCaminhoBanco = null)
        {
            if (string.IsNullOrWhiteSpace(pathCaminhoBanco))
                pathCaminhoBanco = Repositorio.PathCaminhoSQLite;

            string query = "select coalesce(count(*),0) from sqlite_master where type = 'table' and name = @tabela";

            using (SQLiteConnection conn = InstanciaConexao(pathCaminhoBanco))
            using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
            {
                cmd.Parameters.AddWithValue("@tabela", tabela ?? string.Empty);
                // Any count above zero means the table exists.
                return Convert.ToInt64(cmd.ExecuteScalar(), System.Globalization.CultureInfo.CurrentCulture) > 0;
            }
        }

        public object RecuperaCampoDataReader(System.Data.IDataReader reader, string nomeCampo_)
        {
            object result;
            int ordem = -1;

            // Finds the column's ordinal by a case-insensitive name match; the ordinal picks the
            // type of the default value.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (string.Equals(reader.GetName(i), nomeCampo_, StringComparison.OrdinalIgnoreCase))
                {
                    ordem = i;
                    break;
                }
            }

            // A name not among the columns takes no column's type: its default is untyped, and reading it logs the error.
            result = PellaRexNet.Me.Library.RetornoDefaultVariavel(ordem < 0 ? null : reader.GetFieldType(ordem).Name);

            try
            {
                // A DB null returns the default built above. For example, a null Int32 column
                // yields whatever RetornoDefaultVariavel gives for "Int32".
                if (System.DBNull.Value.Equals(reader[nomeCampo_]))
                    return result;

                // The column's lowercased .NET type name picks the getter. "single" is read
                // through GetDecimal, and any unlisted type, such as "string", through GetString.
                // If a getter throws, result still holds the default, which is returned after the
                // error is logged.
                switch (reader.GetFieldType(ordem).Name.ToLower(System.Globalization.CultureInfo.CurrentCulture))
                {
                    case "int16": result = reader.GetInt16(reader.GetOrdinal(nomeCampo_)); break;
                    case "int32": result = reader.GetInt32(reader.GetOrdinal(nomeCampo_)); break;
                    case "int64": result = reader.GetInt64(reader.GetOrdinal(nomeCampo_)); break;
                    case "byte": result = reader.GetByte(reader.GetOrdinal(nomeCampo_)); break;
                    case "decimal":
                    case "single":
                        result = reader.GetDecimal(reader.GetOrdinal(nomeCampo_));
                        break;
                    case "boolean":
                    case "bool":
                        result = reader.GetBoolean(reader.GetOrdinal(nomeCampo_));
                        break;
                    case "double":
                        result = reader.GetDouble(reader.GetOrdinal(nomeCampo_));
                        break;
                    case "datetime":
                        result = reader.GetDateTime(reader.GetOrdinal(nomeCampo_));
                        break;
                    default:
                        result = reader.GetString(reader.GetOrdinal(nomeCampo_));
                        break;
                }
            }
            catch (Exception error)
            {
                PellaRexNet.Me.Library.TrataErro(error, System.Reflection.MethodBase.GetCurrentMethod(), "Nome Campo: " + nomeCampo_, true, true, null);
            }

            return result;
        }

        /// <summary>
        /// Returns 0 when the table does not exist, -1 when the count query fails, and otherwise
        /// the number of matching rows. The existence check and the count each open their own
        /// connection.
        /// </summary>
        public long RecuperaQuantidadeRegistroTabela(string tabela, string criterio)
        {
            long registros = 0;
            if (!ExisteTabela(tabela))
                return registros;

            // Both tabela and criterio go into the SQL text as given. criterio must be a bare
            // condition: for example, "ativo = 1" builds "select coalesce(count(*), 0) from T
            // where ativo = 1 ".
            System.Text.StringBuilder query = new System.Text.StringBuilder("select coalesce(count(*), 0) from " + tabela + " ");


            if (!string.IsNullOrEmpty(criterio))
                query.Append("where " + criterio + " ");


            try
            {
                using (SQLiteConnection conn = InstanciaConexao())
                using (SQLiteCommand cmd = new SQLiteCommand(query.ToString(), conn))
                    registros = Convert.ToInt64(cmd.ExecuteScalar(), System.Globalization.CultureInfo.CurrentCulture);
            }
            catch (Exception error)
            {
                PellaRexNet.Me.Library.TrataErro(error, System.Reflection.MethodBase.GetCurrentMethod(), "Query: " + query.ToString() + " ", true, true, null);
                registros = -1;
            }

            return registros;
        }

    }
}
