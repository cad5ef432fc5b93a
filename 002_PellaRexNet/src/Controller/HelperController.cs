/*
 * Runs all MySQL access for the application through one class. It opens connections, or reuses the
 * connection of an open transaction, and runs commands, readers, data tables and scalar queries,
 * closing only the connections it opened itself. Before a statement runs, TipoExecucaoQuery
 * normalizes its text and sets its kind on the static _hExecucao record, and
 * ConsisteCamposInstrucaoSQL then refuses unfiltered updates and deletes, drops, truncates and
 * renames of non-temporary tables, and any database drop. On top of this sit read helpers that
 * fall back to typed defaults instead of failing, a per-day schema cache, per-user permission
 * checks, and blob, time zone and engine utilities.
 */
using System;
using System.Reflection;
using System.Data;
using MySql.Data.MySqlClient;
using System.Data.Common;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using PellaRex.Net.Modelos;
using PellaRex.Net.Interface;

namespace PellaRex.Net.Controller
{
    /// <summary>
    /// Esta classe contêm os métodos para tratar o banco de dados do beltaro e o que ele contém
    /// Tem métodos genéricos de buscas, sql diversos, alteração e rotinas privadas para serem 
    /// consumidas pelas classes que a utilizam
    /// </summary> 
    public class HelperController : IHelperController
    {
        #region Variáveis Locais
        /// <summary>
        /// Execution record shared by TipoExecucaoQuery, ConsisteCamposInstrucaoSQL and
        /// ExecutaInstrucaoSQL. It is null until ExecutaInstrucaoSQL or ValidaExecucaoQuery assigns
        /// it, so the two private steps may only run after one of those, and in that order. Being
        /// static, each new call replaces the record the previous call left behind.
        /// </summary>
        private static hExecucao _hExecucao = null;
        /// <summary>
        /// -99 means the server offset has not been read yet. The TimeZone getter replaces it on
        /// first access, and being static the value then holds for the rest of the process.
        /// </summary>
        private static int _timeZone { get; set; } = -99;
        /// <summary>
        /// Time of the last schema load from the server. It starts as default(DateTime), so the
        /// first RecuperaShemaTabela call sees a different date and clears the cache, which is
        /// still empty then. A later day clears it the same way.
        /// </summary>
        private static DateTime _datahoraShema;
        #endregion

        #region Conexão e Query

        /// <summary>
        /// Este método fecha uma conexão caso ela esteja aberta e libera para o garbagge collector
        /// </summary>
        public void FecharConexao(ref IDbConnection conexao)
        {
            // A null reference has nothing to close. The ref parameter lets this method set the
            // caller's variable to null further down.
            if (conexao == null)
                return;

            // While a transaction holds a connection, InstanciaConexao hands that same object to
            // every caller, so closing it here would end the transaction's session under it. In
            // that case the caller's variable is left untouched and the connection stays open.
            if (TransacaoController.ConexaoTransacao != null)
                return;

            if (conexao.State.Equals(ConnectionState.Open))
                conexao.Close();

            // Dispose follows Close, and the ref assignment clears the caller's variable, so the
            // disposed connection cannot be used again through it.
            conexao?.Dispose();
            conexao = null;
        }

        public enum EnuTipoExecucao
        {
            ExecuteScalar,
            ExecuteNonQuery
        }

        /// <summary>
        /// Esse método retorna o nome de tabela temporaria
        /// caso não for informado pelo parametro o prefixo
        /// que bj começo com tabtemp então ele usa o prefixo padrão tabtemp
        /// após defeinido o gera o indice e consulta a existência da mesma 
        /// podendo gerar outro índice caso ela já exista.
        /// </summary>
        public string TabelaTemporaria(string tabela_ = null)
        {
            // rand.Next() returns a non-negative int of at most 10 digits, and "D15" left-pads it
            // to 15. For example 42 becomes "000000000000042" and the name
            // "tabtemp000000000000042". That 15-digit numeric tail is what TabelaLiberada
            // recognizes, so the name passes the guard in ConsisteCamposInstrucaoSQL.
            Random rand = new Random();
            string tabelaRetornar = string.Empty, tabelaPrefixo = "tabtemp";

            // A caller prefix replaces "tabtemp". A prefix without "temp" is still accepted by
            // TabelaLiberada, because the numeric suffix is long enough to pass the length test.
            if (!string.IsNullOrEmpty(tabela_))
                tabelaPrefixo = tabela_;

            // The loop never sets this flag to false. It ends only through the break, once
            // ExisteTabela reports the generated name as absent. ExisteTabela also returns false
            // after an error, which ends the loop as well.
            bool procurarTabela = true;

            while (procurarTabela)
            {
                string num = rand.Next().ToString("D15");
                tabelaRetornar = string.Format("{0}{1}", tabelaPrefixo, num);

                if (!PellaRexNet.Me.Helper.ExisteTabela(tabelaRetornar))
                    break;
            }

            return tabelaRetornar;
        }

        private static bool TabelaLiberada(string tabela_)
        {
            // Decides whether a table may be dropped, truncated, renamed or changed without a
            // where clause. It passes when the shared text test finds "tabtemp" or "temp" in the
            // name, or when the name is longer than 15 characters and its last 15 characters are
            // numeric. For example, "tabtemp000000000000042" passes, while "clientes" has only 8
            // characters and fails.
            if (PellaRexNet.Me.Library.ExisteTextoString(tabela_, "tabtemp"))
                return true;
            else if (PellaRexNet.Me.Library.ExisteTextoString(tabela_, "temp"))
                return true;
            else
            {
                if (tabela_.Length > 15)
                    if (PellaRexNet.Me.Library.IsNumeric(tabela_.Substring(tabela_.Length - 15, 15)))
                        return true;
            }

            return false;
        }

        private static bool ConsisteCamposInstrucaoSQL()
        {
            string tabela = string.Empty, msg = string.Empty;
            // The query was already rebuilt by TipoExecucaoQuery into single-space tokens starting
            // at the verb. After Trim and Split, the table name is therefore picked by token
            // position.
            string[] aSql = _hExecucao.Query.ToString().Trim().Split(' ');
            StringBuilder sb = new StringBuilder();

            switch (_hExecucao.Tipo)
            {
                case Enums.TipoExecucaoQuery.Delete:
                case Enums.TipoExecucaoQuery.Update:
                    // "update clientes set ..." has its table at token 1. "delete from clientes
                    // where ..." has it at token 2, after "from".
                    tabela = _hExecucao.Tipo.Equals(Enums.TipoExecucaoQuery.Update) ? aSql[1].ToLower() : aSql[2].ToLower();

                    // For a table that is not temporary, the lowercased text must contain "where"
                    // somewhere. Otherwise the statement is refused with the message below.
                    if (!TabelaLiberada(tabela))
                        if (!PellaRexNet.Me.Library.ExisteTextoString(_hExecucao.Query.ToString().ToLower(), "where"))
                            msg = "Não é possível executar o comando em dados de uma tabela sem informar o critério 'where'";
                    break;

                case Enums.TipoExecucaoQuery.CreateTable:
                    // When a CREATE TABLE ends with myisam, innodb or memory as its own token,
                    // that last token is dropped and Repositorio.Engine is appended in its place.
                    // For example, "create table t (a int) engine = InnoDB" becomes "create table
                    // t (a int) engine = " followed by the configured engine. A suffix such as
                    // "engine=innodb" is a single different token and is left as written.
                    switch (aSql[aSql.Count() - 1].ToLower())
                    {
                        case "myisam": case "innodb": case "memory":
                            for (int i = 0; i < aSql.Count() - 1; i++)
                                sb.Append(aSql[i] + " ");

                            // This rewritten text matters, because ExecutaInstrucaoSQL sends
                            // _hExecucao.Query instead of the caller's string only for
                            // CreateTable.
                            _hExecucao.Query = new StringBuilder(string.Format("{0} {1}", sb, Repositorio.Engine));
                            break;
                    }
                    break;

                case Enums.TipoExecucaoQuery.DropTable: case Enums.TipoExecucaoQuery.TruncateTable:
                    // In "drop table if exists x" token 2 is "if", so the name is taken from token
                    // 4. "drop table x" and "truncate table x" have the name at token 2.
                    tabela = !aSql[2].ToLower().Equals("if") ? aSql[2].ToLower() : aSql[4].ToLower();

                    if (!TabelaLiberada(tabela))
                        msg = "Não é possível executar o comando em uma tabela sem a mesma ser temporária (tabtemp), utilize a função TabelaTemporaria.";
                    break;

                // Database drops are refused whatever their text, with no exception.
                case Enums.TipoExecucaoQuery.DropDataBase:
                    msg = "Não é possível dropar o banco de dados.";
                    break;
                case Enums.TipoExecucaoQuery.RenameTable:
                    // In "rename table a to b" only the source name a, at token 2, is tested.
                    if (!TabelaLiberada(aSql[2].ToLower()))
                        msg = "Não é possível executar o comando em uma tabela sem a mesma ser temporária (tabtemp), utilize a função TabelaTemporaria.";
                    break;
            }

            if (!string.IsNullOrEmpty(msg))
            {
                // The warning is shown only in the development environment. In production the
                // refusal is silent, and the caller sees false, or a record whose
                // ExecutadocomExito is false.
                if (Repositorio.AmbienteDesenvolvimento)
                    PellaRexNet.Me.Library.Mensagem(string.Format("Programador Atenção!!!\n\n{0}\n\nComando: {1}", msg, _hExecucao.Query));

                return false;
            }
            else
            {
                return true;
            }
        }

        private static void TipoExecucaoQuery()
        {
            // The kind starts at Null, so statements not matched below, such as select or alter,
            // pass through ConsisteCamposInstrucaoSQL with no check.
            _hExecucao.Tipo = Enums.TipoExecucaoQuery.Null;

            string queryOrigem = _hExecucao.Query.ToString();

            // Only runs of two or more whitespace characters become one space. A lone tab or
            // newline stays inside its token, because the split that follows is on spaces only.
            _hExecucao.Query = new StringBuilder(new Regex("\\s{2,}").Replace(queryOrigem, " "));

            string[] aSql = _hExecucao.Query.ToString().Split(' ');
            string comandoSql = string.Empty, tipoComandoSql = string.Empty;

            // The query is rebuilt from the tokens, starting at the first non-empty one, each
            // followed by a space. For example, "  DROP   TABLE x" becomes " DROP TABLE x" after
            // the regex, then the tokens "", DROP, TABLE, x, and finally "DROP TABLE x " with verb
            // "drop" and second word "table".
            _hExecucao.Query = new StringBuilder();

            for (int i = 0; i < aSql.Count(); i++)
            {
                if (aSql[i] != string.Empty && string.IsNullOrEmpty(comandoSql))
                    comandoSql = aSql[i].ToLower();

                // On the iteration that sets the verb, the token equals it and is skipped. The
                // next token that differs from the verb becomes the second word.
                if (!string.IsNullOrEmpty(comandoSql) && string.IsNullOrEmpty(tipoComandoSql))
                    if (aSql[i].ToLower() != comandoSql)
                        tipoComandoSql = aSql[i].ToLower();

                if (!string.IsNullOrEmpty(comandoSql))
                    _hExecucao.Query.Append(string.Format("{0} ", aSql[i]));
            }

            // An empty or blank query leaves the kind Null and the rebuilt query empty.
            if (string.IsNullOrEmpty(comandoSql) && string.IsNullOrEmpty(tipoComandoSql))
                return;

            // The verb is matched in lowercase. "drop" and "create" are classified only by their
            // second word, so "create temporary table" has the second word "temporary" and stays
            // Null.
            switch (comandoSql)
            {
                case "update":
                    _hExecucao.Tipo = Enums.TipoExecucaoQuery.Update;
                    break;
                case "delete":
                    _hExecucao.Tipo = Enums.TipoExecucaoQuery.Delete;
                    break;
                case "insert":
                    _hExecucao.Tipo = Enums.TipoExecucaoQuery.Insert;
                    break;
                case "replace":
                    _hExecucao.Tipo = Enums.TipoExecucaoQuery.Replace;
                    break;

                case "drop":
                    switch (tipoComandoSql)
                    {
                        case "table":
                            _hExecucao.Tipo = Enums.TipoExecucaoQuery.DropTable;
                            break;
                        case "database":
                            _hExecucao.Tipo = Enums.TipoExecucaoQuery.DropDataBase;
                            break;
                    }
                    break;
                case "truncate":
                    _hExecucao.Tipo = Enums.TipoExecucaoQuery.TruncateTable;
                    break;
                case "create":
                    switch (tipoComandoSql)
                    {
                        case "table":
                            _hExecucao.Tipo = Enums.TipoExecucaoQuery.CreateTable;
                            break;
                    }
                    break;
                case "rename":
                    _hExecucao.Tipo = Enums.TipoExecucaoQuery.RenameTable;
                    break;
            }

            return;
        }

        /// <summary>
        /// Runs the same classification and guard as ExecutaInstrucaoSQL without executing
        /// anything. It uses a fresh record rather than Repositorio.HExecucaoMap, and that record
        /// replaces the shared one.
        /// </summary>
        public bool ValidaExecucaoQuery(string query_)
        {
            if (string.IsNullOrEmpty(query_))
            {
                if (Repositorio.AmbienteDesenvolvimento)
                    PellaRexNet.Me.Library.Mensagem("Programador Atenção!!!\n\nNão foi informado o procedimento a ser executado, verifique.");

                return false;
            }

            _hExecucao = new hExecucao { Query = new StringBuilder(query_) };

            TipoExecucaoQuery();

            return ConsisteCamposInstrucaoSQL();
        }

        /// <summary>
        /// Esta função executa um comando em MySql usando o Command
        /// </summary>
        /// <param name="cmd">
        /// comando sql que será executado
        /// </param>
        /// <param name="conexao">
        /// Conexão com o banco de dados MySql
        /// </param>
        public void ExecutaCommand(MySqlCommand cmd, IDbConnection conexao = null)
        {
            // Uses the caller's connection when one is given. Otherwise it takes one from
            // InstanciaConexao, which may be the transaction's. The statement runs as given: no
            // classification or guard is applied here.
            IDbConnection conn = conexao;

            if (conn == null)
                conn = InstanciaConexao();

            try
            {
                cmd.Connection = (MySqlConnection)conn;
                cmd.Transaction = (MySqlTransaction)TransacaoController.Transacao;

                cmd.ExecuteNonQuery();
            }
            catch
            {
                // Errors reach the caller unchanged. The finally still closes a connection opened
                // here, and FecharConexao leaves the transaction's connection open.
                throw;
            }
            finally
            {
                if (conexao == null)
                    FecharConexao(ref conn);
            }
        }

        /// <summary>
        /// Este método verifica se a conexão informada é nula ou fechada, caso esteja ele já instancia uma nova conexão
        /// para o banco informado
        /// </summary>
        public PellaRex.Net.Modelos.MapConnection RecuperaConexaoLocal(IDbConnection conexao, Enums.BancoConexao bancoConexao = Enums.BancoConexao.velrivel)
        {
            // Tells the caller whether it owns the returned connection. PodeFecharConexao stays
            // true only when a new connection was requested here.
            MapConnection con = new MapConnection { PodeFecharConexao = true };

            // A supplied connection that is not Open is treated as missing and replaced. It is
            // neither closed nor disposed here.
            if (conexao != null)
                if (conexao.State != ConnectionState.Open)
                    conexao = null;

            if (conexao == null)
            {
                // Inside a transaction this returns the transaction's connection, while
                // PodeFecharConexao stays true. FecharConexao still refuses to close that
                // connection.
                con.Conexao = InstanciaConexao(bancoConexao);
            }
            else
            {
                con.Conexao = conexao;
                con.PodeFecharConexao = false;
            }

            return con;
        }

        /// <summary>
        /// Este método recebe uma query e faz a chamada para execução da mesma
        /// </summary>
        public hExecucao ExecutaInstrucaoSQL(string query_, IDbConnection conexao = null, bool retornaErroExecucao_ = true, bool forcarExecucao_ = false, bool recuperaLastId_ = false, int timeout_ = -1)
        {
            // When Repositorio.HExecucaoMap is set, the same object is reused on every call.
            // Fields that are not written again, such as LastId after a non-insert, keep the
            // values of the previous run.
            _hExecucao = Repositorio.HExecucaoMap ?? new hExecucao();
            _hExecucao.ExecutadocomExito = false;

            if (string.IsNullOrEmpty(query_))
            {
                if (Repositorio.AmbienteDesenvolvimento)
                    PellaRexNet.Me.Library.Mensagem("Programador Atenção!!!\n\nNão foi informado o procedimento a ser executado, verifique.");

                // An empty query returns at once with ExecutadocomExito false, without touching
                // the database.
                return _hExecucao;
            }
            else
            {
                _hExecucao.Query = new StringBuilder(query_);
            }

            TipoExecucaoQuery();

            // With forcarExecucao_ the guard is skipped, but the classification still ran. For
            // CreateTable, the normalized text without the engine rewrite is then what gets sent.
            if (!forcarExecucao_)
            {
                if (!ConsisteCamposInstrucaoSQL())
                    return _hExecucao;
            }

            // Clears any exception left on a reused record, so a stale error cannot mark this run
            // as failed.
            _hExecucao.Exception = null;

            // -1 means the default, which becomes 9999 seconds, the unit of CommandTimeout.
            timeout_ = timeout_.Equals(-1) ? 9999 : timeout_;

            IDbConnection conn = conexao;

            if (conn == null)
                conn = InstanciaConexao();

            try
            {
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.Text;
                    // Only CreateTable sends the rewritten text. Every other kind runs query_
                    // exactly as passed, so normalization affects only classification and checks.
                    cmd.CommandText = _hExecucao.Tipo.Equals(Enums.TipoExecucaoQuery.CreateTable) ? _hExecucao.Query.ToString() : query_;
                    cmd.CommandTimeout = timeout_;
                    cmd.Connection = conn;
                    // Enlists the command in the current transaction, so statements run on the
                    // transaction's connection stay inside it.
                    cmd.Transaction = TransacaoController.Transacao;

                    _hExecucao.RegistrosAfetados = cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                _hExecucao.Exception = ex;

                // With retornaErroExecucao_ false the exception is rethrown, after being recorded
                // and after the finally has run. With true it goes to TrataErro, and the record
                // returns with ExecutadocomExito false.
                if (!retornaErroExecucao_)
                    throw;

                PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "Query: " + _hExecucao.Query.ToString());
            }
            finally
            {
                // last_insert_id() is kept per session, so it is read here on the same connection
                // before that connection is closed. It is read only for Insert kinds that raised
                // no exception; Replace does not qualify.
                if (recuperaLastId_ && _hExecucao.Exception == null)
                    if (_hExecucao.Tipo.Equals(Enums.TipoExecucaoQuery.Insert))
                        _hExecucao.LastId = RecuperaLastId(conn);

                _hExecucao.ExecutadocomExito = _hExecucao.Exception == null;

                // Closes only a connection this method opened. A connection the caller passed in
                // stays open.
                if (conexao == null)
                    FecharConexao(ref conn);
            }

            return _hExecucao;
        }

        /// <summary>
        /// Executa uma instrução SQL montando a conexão pelos parâmetros beltaro
        /// </summary>
        /// <param name="query_">
        /// Query a ser executada pelo mysql
        /// </param>
        /// <param name="conexao_">
        /// É a conexão com o banco mysql
        /// </param>
        /// <param name="exibeErroExecucao_">
        /// Testa a execução e retorna mensagem de erro caso a flag seja acionada
        /// </param>
        /// <param name="forcarExecucao_">
        /// Força a execução sem realizar a validação padrao do beltaro
        /// </param>
        public hExecucao ExecutaInstrucaoSQLParametro(string query_, Enums.BancoConexao conexao_ = Enums.BancoConexao.velrivel, bool exibeErroExecucao_ = true, bool forcarExecucao_ = false)
        {
            // Opens a connection for the chosen database and application, and passes it on so that
            // ExecutaInstrucaoSQL does not close it. This method closes it after the call returns.
            IDbConnection cn = InstanciaConexao(conexao_, Repositorio.AppCorrente);
            hExecucao hExecucao = ExecutaInstrucaoSQL(query_, cn, exibeErroExecucao_, forcarExecucao_);

            FecharConexao(ref cn);

            return hExecucao;
        }

        /// <summary>
        /// Este método testa a conexão do banco configurado no repositório
        /// </summary>
        public bool TestarConexaoBanco()
        {
            // Any empty server, database name or port returns false without contacting a server.
            if (string.IsNullOrEmpty(Repositorio.Servidor))
                return false;

            if (string.IsNullOrEmpty(Repositorio.NomeBanco))
                return false;

            if (string.IsNullOrEmpty(Repositorio.PortaBanco))
                return false;

            return PellaRex.Net.ClassesInternas.InternalLinearSeguranca.TestarConexaoPorParametro(Repositorio.Servidor, Repositorio.NomeBanco, Repositorio.PortaBanco, Repositorio.LinearCloud, Repositorio.AmbienteLinearOS);
        }

        /// <summary>
        /// Este método recupera um reader (MYSQL) de acordo com a query e conexão informadas como parâmetro
        /// </summary>
        public MySqlDataReader RecuperaReader(string query_, IDbConnection conexao, int timeOut_ = -1)
        {
            // The caller owns the returned reader and must dispose it. When the connection was
            // opened here, disposing the reader closes it. A connection the caller supplied stays
            // open after the reader is closed.
            MySqlDataReader drRetornoResult = null;
            // A connection opened here is closed with the reader (not the transaction's).
            bool fechaConexao = conexao == null && TransacaoController.ConexaoTransacao == null;

            try
            {
                // With no connection given inside a transaction, this takes the transaction's
                // connection. fechaConexao is then false, so that connection is not tied to the
                // reader.
                if (conexao == null)
                    conexao = InstanciaConexao();

                using (IDbCommand cmd = conexao.CreateCommand())
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = query_;
                    cmd.Connection = conexao;
                    cmd.CommandTimeout = timeOut_.Equals(-1) ? 9999 : timeOut_;
                    cmd.Transaction = TransacaoController.Transacao;
                    drRetornoResult = (MySqlDataReader)cmd.ExecuteReader(fechaConexao ? CommandBehavior.CloseConnection : CommandBehavior.Default);
                }
            }

            catch (Exception ex)
            {
                // On failure only a connection opened here is closed. The error is then passed to
                // TrataErro and rethrown to the caller.
                if (fechaConexao)
                    FecharConexao(ref conexao);
                PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "Query: " + query_, false);
                throw;
            }

            return drRetornoResult;
        }

        /// <summary>
        /// Este método recupera um datatable de acordo com a query e a conexão informada como parâmetro
        /// </summary>
        public DataTable RecuperaDataTable(string query_, IDbConnection conexao, int timeOut_ = -1, string nomeDataTable = null)
        {
            // Fills the table through a data adapter on the current transaction. The name is
            // applied only when not blank. Errors are logged and rethrown, and the finally closes
            // only a connection opened here.
            DataTable retorno = new DataTable();

            IDbConnection conn = conexao;

            if (conn == null)
                conn = InstanciaConexao();

            if (!string.IsNullOrWhiteSpace(nomeDataTable))
                retorno.TableName = nomeDataTable;

            try
            {
                using (MySqlCommand cmd = (MySqlCommand)conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = query_;
                    cmd.Connection = (MySqlConnection)conn;
                    cmd.CommandTimeout = timeOut_.Equals(-1) ? 9999 : timeOut_;
                    cmd.Transaction = (MySqlTransaction)TransacaoController.Transacao;

                    using (MySqlDataAdapter adapter = new MySqlDataAdapter(cmd))
                    {
                        adapter.Fill(retorno);
                    }
                }
            }
            catch (Exception ex)
            {
                PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "Query: " + query_, false);
                throw;
            }
            finally
            {
                if (conexao == null)
                    FecharConexao(ref conn);
            }

            return retorno;
        }

        /// <summary>
        /// Este método recupera o campo contido em um datareader, caso ele não exista
        /// retorna o primeiro
        /// </summary>
        public dynamic RecuperaCampoDataReader(MySqlDataReader dr_, string nomeCampo_)
        {
            // Finds the column index by name, ignoring case. When no name matches, index 0 drives
            // both the default and the type, and the typed read by nomeCampo_ below then fails
            // into the catch. The result is therefore the default for the first column's type.
            int indice = 0;
            object retorno = "*???*";

            for (int i = 0; i < dr_.FieldCount; i++)
            {
                if (dr_.GetName(i).ToLower(CultureInfo.CurrentCulture) == nomeCampo_.ToLower(CultureInfo.CurrentCulture))
                {
                    indice = i;
                    break;
                }
            }

            // The default for the column's .NET type name is computed first. It is the value
            // returned when there are no rows, when the field is NULL, or when reading fails.
            retorno = PellaRexNet.Me.Library.RetornoDefaultVariavel(dr_.GetFieldType(indice).Name);

            try
            {
                // The reader must already be positioned on a row by Read. HasRows only reports
                // whether the result set has any row at all.
                if (!dr_.HasRows)
                    return retorno;

                if (DBNull.Value.Equals(dr_[dr_.GetName(indice)]))
                    return retorno;

                // Dispatches on the .NET type name of the column. "single" is read through
                // GetDecimal. Any type not listed falls to GetString.
                switch (dr_.GetFieldType(indice).Name.ToLower(CultureInfo.CurrentCulture))
                {
                    case "int16":
                        retorno = dr_.GetInt16(dr_.GetOrdinal(nomeCampo_));
                        break;
                    case "int32":
                        retorno = dr_.GetInt32(dr_.GetOrdinal(nomeCampo_));
                        break;
                    case "int64":
                        retorno = dr_.GetInt64(dr_.GetOrdinal(nomeCampo_));
                        break;
                    case "sbyte":
                        retorno = dr_.GetSByte(dr_.GetOrdinal(nomeCampo_));
                        break;
                    case "byte":
                        retorno = dr_.GetByte(dr_.GetOrdinal(nomeCampo_));
                        break;
                    case "decimal":
                    case "single":
                        retorno = dr_.GetDecimal(dr_.GetOrdinal(nomeCampo_));
                        break;
                    case "boolean":
                    case "bool":
                        retorno = dr_.GetBoolean(dr_.GetOrdinal(nomeCampo_));
                        break;
                    case "double":
                        retorno = dr_.GetDouble(dr_.GetOrdinal(nomeCampo_));
                        break;
                    case "uint16":
                        retorno = dr_.GetUInt16(dr_.GetOrdinal(nomeCampo_));
                        break;
                    case "uint32":
                        retorno = dr_.GetUInt32(dr_.GetOrdinal(nomeCampo_));
                        break;
                    case "uint64":
                        retorno = dr_.GetUInt64(dr_.GetOrdinal(nomeCampo_));
                        break;
                    case "timespan":
                        retorno = dr_.GetTimeSpan(dr_.GetOrdinal(nomeCampo_));
                        break;
                    case "datetime":
                        retorno = dr_.GetDateTime(dr_.GetOrdinal(nomeCampo_));
                        break;
                    default:
                        retorno = dr_.GetString(dr_.GetOrdinal(nomeCampo_));
                        break;
                }
            }
            catch (Exception ex)
            {
                PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "Nome Campo: " + nomeCampo_);
            }

            return retorno;
        }

        /// <summary>
        /// Este método recupera a quantidade de registros em uma determinada tabela
        /// </summary>
        public long RecuperaQuantidadeRegistroTabela(string tabela, string criterio, IDbConnection conexao)
        {
            // Returns 0 when the table does not exist, -1 when the count query fails, and the row
            // count otherwise.
            long retorno = 0;

            if (!PellaRexNet.Me.Helper.ExisteTabela(tabela))
                return retorno;

            IDbConnection conn = conexao;

            if (conn == null)
                conn = InstanciaConexao();

            // criterio is inserted verbatim after "where". For example, tabela "pedidos" with
            // criterio "status = 1" gives "select coalesce(count(*), 0) from pedidos where status
            // = 1 ".
            StringBuilder sb = new StringBuilder("select coalesce(count(*), 0) from " + tabela + " ");

            if (!string.IsNullOrEmpty(criterio))
                sb.Append("where " + criterio + " ");

            try
            {
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sb.ToString();
                    cmd.CommandTimeout = 99;
                    cmd.Connection = conn;
                    cmd.Transaction = TransacaoController.Transacao;

                    retorno = Convert.ToInt64(cmd.ExecuteScalar(), CultureInfo.CurrentCulture);
                }
            }
            catch (Exception ex)
            {
                PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "Query: " + sb.ToString() + " ");

                retorno = -1;
            }
            finally
            {
                if (conexao == null)
                    FecharConexao(ref conn);
            }

            return retorno;
        }

        /// <summary>
        /// Este método recupera o último identificador inserido para uma tabela com Autoincrementos
        /// </summary>
        public long RecuperaLastId(IDbConnection conexao)
        {
            // last_insert_id() is per session, so conexao must be the connection that ran the
            // insert, and it cannot be null. Returns 0 after a logged failure.
            long lastId = 0;

            try
            {
                using (IDbCommand cmd = conexao.CreateCommand())
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = "select last_insert_id() as last_id";
                    cmd.CommandTimeout = 99;
                    cmd.Connection = conexao;
                    cmd.Transaction = TransacaoController.Transacao;
                    lastId = Convert.ToInt64(cmd.ExecuteScalar(), CultureInfo.CurrentCulture);
                }
            }
            catch (Exception ex)
            {
                PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "");
            }

            return lastId;
        }
        #endregion

        #region Controles de Acesso

        /// <summary>
        /// Este método é um checkpoint para testar se o usuário logado em tela tem acesso a determinada tela
        /// ele verifica de acordo as configurações (permissao) contidas na tabela usuarioespecial.
        /// </summary>
        public bool ChecarAcessoEspecial(int codigoTransacao, bool exibeMensagem = true)
        {
            bool permitido = false;

            // The development environment and user code 9999 are let through before any query.
            if (Repositorio.AmbienteDesenvolvimento)
                return true;

            if (Repositorio.CodigoUsuario == 9999)
                return true;

            // Reads permissao from the first usuarioespecial row of the logged user and company.
            // With type "N", a missing table or row gives 0 and denies access. codigoTransacao
            // only appears in the message.
            mLerNome retLerNome = LerNome("usuarioespecial", "permissao", "N", string.Format("us_cod = {0} and us_empresa = {1}", Repositorio.CodigoUsuario, Repositorio.CodigoEmpresaLogin)).FirstOrDefault();

            // The value is compared as a dynamic, so any non-zero number grants access.
            if (retLerNome != null)
                permitido = retLerNome.Value == 0 ? false : true;

            if (exibeMensagem && !permitido)
                PellaRexNet.Me.Library.MsgBox(string.Format("Atenção!!!\nUsuário sem acesso a transação especial.\nCódigo Transação: {0}", codigoTransacao), Enums.TipoMensagem.Informacao);

            return permitido;
        }

        /// <summary>
        /// Este método é um checkpoint para testar se o usuário logado em tela tem acesso a determinada tela
        /// ele verifica de acordo as configurações (us_tipoacesso) contidas na tabela usuarioacesso
        /// </summary>
        public bool ChecarAcesso(int codigoTransacao, Enums.EnuTipoPermissoes tipoPermissao, bool exibeMensagem = true)
        {
            if (Repositorio.AmbienteDesenvolvimento)
                return true;

            if (Repositorio.CodigoUsuario == 9999)
                return true;

            bool retorno = false;
            mLerNome retLerNome = null;

            // The OS environment reads its access string from usuarioacesso_os. Otherwise it reads
            // from usuarioacesso.
            if (Repositorio.AmbienteLinearOS)
                retLerNome = LerNome("usuarioacesso_os", "us_tipoacesso", "C", string.Format("us_cod = {0} and us_empresa = {1}", Repositorio.CodigoUsuario, Repositorio.CodigoEmpresaLogin)).FirstOrDefault();
            else
                retLerNome = LerNome("usuarioacesso", "us_tipoacesso", "C", string.Format("us_cod = {0} and us_empresa = {1}", Repositorio.CodigoUsuario, Repositorio.CodigoEmpresaLogin)).FirstOrDefault();

            if (retLerNome != null)
            {
                // us_tipoacesso holds one character per transaction, and position codigoTransacao
                // - 1 is the one read. For example, with "0258" and code 3 the character is "5".
                string tpPermissao = retLerNome.Value, codigoPermissao = null;

                if (!string.IsNullOrEmpty(tpPermissao))
                {
                    try
                    {
                        // A code of 0 or less, or one past the string's end, makes Substring
                        // throw. The catch turns that into null, so the check denies.
                        codigoPermissao = tpPermissao.Substring(codigoTransacao - 1, 1);
                    }
                    catch
                    {
                        codigoPermissao = null;
                    }

                    if (!string.IsNullOrEmpty(codigoPermissao))
                    {
                        switch (tipoPermissao)
                        {
                            // Plain access is granted by any digit from 1 to 9. "0" or a non-digit
                            // denies.
                            case Enums.EnuTipoPermissoes.Acesso:
                                if (PellaRexNet.Me.Library.IsNumeric(codigoPermissao))
                                    if (Convert.ToInt32(codigoPermissao) > 0)
                                        retorno = true;
                                break;
                            // Digit table, as the switches below encode it: 1 allows access only;
                            // 2 adds inclusion; 3 adds editing; 4 adds deletion; 5 allows
                            // inclusion and editing; 6 allows inclusion and deletion; 7 allows
                            // editing and deletion; 8 allows all three. With "5", inclusion and
                            // editing pass and deletion is denied.
                            case Enums.EnuTipoPermissoes.Inclusao:
                                switch (codigoPermissao)
                                {
                                    case "2":
                                        retorno = true;
                                        break;
                                    case "5":
                                        retorno = true;
                                        break;
                                    case "6":
                                        retorno = true;
                                        break;
                                    case "8":
                                        retorno = true;
                                        break;
                                }
                                break;
                            case Enums.EnuTipoPermissoes.Edicao:
                                switch (codigoPermissao)
                                {
                                    case "3":
                                        retorno = true;
                                        break;
                                    case "5":
                                        retorno = true;
                                        break;
                                    case "7":
                                        retorno = true;
                                        break;
                                    case "8":
                                        retorno = true;
                                        break;
                                }
                                break;
                            case Enums.EnuTipoPermissoes.Exclusao:
                                switch (codigoPermissao)
                                {
                                    case "4":
                                        retorno = true;
                                        break;
                                    case "6":
                                        retorno = true;
                                        break;
                                    case "7":
                                        retorno = true;
                                        break;
                                    case "8":
                                        retorno = true;
                                        break;
                                }
                                break;
                        }
                    }
                }
            }

            // The message shows only when exibeMensagem is set and access was denied.
            if (exibeMensagem && !retorno)
                PellaRexNet.Me.Library.MsgBox(string.Format("Atenção!!!\nUsuário sem acesso a esta transação.\nCódigo Transação: {0}", codigoTransacao), Enums.TipoMensagem.Informacao);

            return retorno;
        }
        #endregion

        #region Leitura de Campo

        /// <summary>
        /// Builds one entry per comma-separated field. Each name is trimmed and lowercased, and
        /// IndexCampo -1 marks that the value did not come from the database. Type letters pair up
        /// by position: N gives 0, C gives "", B gives false, and any other or missing letter gives
        /// "*null*". For example, "nome, idade" with "C,N" yields nome = "" and idade = 0.
        /// </summary>
        private static List<PellaRex.Net.Modelos.mLerNome> LerNomeRetornaDadosDefault(string campos, string tipagemRetorno)
        {
            List<PellaRex.Net.Modelos.mLerNome> retorno = new List<PellaRex.Net.Modelos.mLerNome>();

            string[] aCampoArray = campos.Split(',');
            string[] aCampoTipagemArray = tipagemRetorno.Split(',');

            for (int i = 0; i < aCampoArray.Count(); i++)
            {
                object obj = "*null*";

                // An empty type list skips the pairing, so every field gets "*null*".
                if (!string.IsNullOrEmpty(tipagemRetorno))
                {
                    if (aCampoTipagemArray.Count() - 1 >= i)
                    {
                        switch (aCampoTipagemArray[i].ToUpper())
                        {
                            case "N":
                                obj = 0;
                                break;
                            case "C":
                                obj = string.Empty;
                                break;
                            case "B":
                                obj = false;
                                break;
                        }
                    }
                }

                PellaRex.Net.Modelos.mLerNome mln = new PellaRex.Net.Modelos.mLerNome()
                {
                    NomeCampo = aCampoArray[i].Trim().ToLower(),
                    IndexCampo = -1,
                    Value = obj
                };

                retorno.Add(mln);
            }

            return retorno;
        }

        /// <summary>
        /// Reads the first matching row into a list of name and value pairs. It falls back to typed
        /// defaults when the table is missing, a requested field is not in the schema, no row
        /// matches, or anything fails.
        /// </summary>
        public List<PellaRex.Net.Modelos.mLerNome> LerNome(string tabela_, string campos_, string tipagemRetorno, string criterio_ = null, Enums.BancoConexao bancoConexao_ = Enums.BancoConexao.velrivel)
        {
            List<PellaRex.Net.Modelos.mLerNome> retorno = new List<PellaRex.Net.Modelos.mLerNome>();

            IDbConnection conexao = null;

            try
            {
                if (!PellaRexNet.Me.Helper.ExisteTabela(tabela_, bancoConexao_))
                    return LerNomeRetornaDadosDefault(campos_, tipagemRetorno);

                List<PellaRex.Net.Modelos.mShema> shema = RecuperaShemaTabela(tabela_, bancoConexao_);
                bool camposExistem = true;

                // Fields containing sum(, count(, coalesce( or ")" skip the schema check. Every
                // other field must equal a column name once trimmed and lowercased, so "nome as n"
                // fails the check and the defaults are returned.
                foreach (string campo in campos_.Split(','))
                {
                    if (PellaRexNet.Me.Library.ExisteTextoString(campo.ToLower(), "sum("))
                        continue;

                    if (PellaRexNet.Me.Library.ExisteTextoString(campo.ToLower(), "count("))
                        continue;

                    if (PellaRexNet.Me.Library.ExisteTextoString(campo.ToLower(), "coalesce("))
                        continue;

                    if (PellaRexNet.Me.Library.ExisteTextoString(campo.ToLower(), ")"))
                        continue;

                    if (!shema.Where(p => p.Table_Name.ToLower() == tabela_.ToLower() && p.Column_Name.ToLower() == campo.Trim().ToLower()).Any())
                    {
                        camposExistem = false;
                        break;
                    }
                }

                if (!camposExistem)
                    return LerNomeRetornaDadosDefault(campos_, tipagemRetorno);

                StringBuilder sb = new StringBuilder("select " + campos_ + " from " + tabela_ + " ");

                if (!string.IsNullOrEmpty(criterio_))
                    sb.Append("where " + criterio_ + " ");

                // "limit 1" is appended unless the text already contains it anywhere, including
                // inside criterio_.
                if (!PellaRexNet.Me.Library.ExisteTextoString(sb.ToString(), "limit 1"))
                    sb.Append("limit 1");

                // Inside a transaction InstanciaConexao returns the transaction's connection,
                // whatever bancoConexao_ asks for. RecuperaReader does not take ownership of a
                // supplied connection, so the finally closes it here.
                conexao = InstanciaConexao(bancoConexao_);

                using (MySqlDataReader dr = RecuperaReader(sb.ToString(), conexao))
                {
                    if (dr.HasRows)
                    {
                        if (dr.Read())
                        {
                            // Entries built from a row take their names and positions from the
                            // reader, not from the lowercased request. Types come from the reader
                            // too.
                            for (int i = 0; i < dr.FieldCount; i++)
                            {
                                PellaRex.Net.Modelos.mLerNome mln = new PellaRex.Net.Modelos.mLerNome()
                                {
                                    NomeCampo = dr.GetName(i),
                                    IndexCampo = i,
                                    Value = RecuperaCampoDataReader(dr, dr.GetName(i)),
                                    TipoCampo = dr.GetFieldType(i).Name.ToLower(CultureInfo.CurrentCulture)
                                };

                                retorno.Add(mln);
                            }
                        }
                    }
                    else
                    {
                        retorno = LerNomeRetornaDadosDefault(campos_, tipagemRetorno);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged without being rethrown, and the caller still receives a
                // default list.
                PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "Tabela: " + tabela_ + "|Critério: " + criterio_, false);
                retorno = LerNomeRetornaDadosDefault(campos_, tipagemRetorno);
            }
            finally
            {
                FecharConexao(ref conexao);
            }

            return retorno;
        }

        /// <summary>
        /// Este método recupera o próximo código de uma tabla utilizando o campo e o critério informado como parâmetro
        /// </summary>
        public long ProximoCodigo(string tabela_, string nomeCampo_, string criterio_ = null, Enums.BancoConexao conexao_ = Enums.BancoConexao.velrivel)
        {
            // Computes max + 1 over the field, or 1 when nothing matches, because coalesce turns
            // the null max into 0. For example, a max of 41 gives 42. After a logged failure the
            // result is 1.
            IDbConnection conn = InstanciaConexao(conexao_);
            long lastId = 1;

            // nomeCampo_, tabela_ and criterio_ go into the SQL verbatim, so they must be valid
            // SQL fragments.
            StringBuilder sb = new StringBuilder("select coalesce(max(" + nomeCampo_ + "),0) + 1 as last_id from " + tabela_ + " ");

            if (!string.IsNullOrEmpty(criterio_))
                sb.Append("where " + criterio_);

            try
            {
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sb.ToString();
                    cmd.CommandTimeout = 99;
                    cmd.Connection = conn;
                    cmd.Transaction = TransacaoController.Transacao;

                    lastId = Convert.ToInt64(cmd.ExecuteScalar(), CultureInfo.CurrentCulture);
                }
            }
            catch (Exception ex)
            {
                PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "");
            }
            finally
            {
                FecharConexao(ref conn);
            }

            return lastId;
        }
        #endregion

        #region Visual Basic

        /// <summary>
        /// Este método recupera um Recorset,
        /// é preciso instanciar uma conexão para ser passada como parâmetro
        /// </summary>
        public static ADODB.Recordset RecuperaRecordSet(string query_, ADODB.Connection conexao_)
        {
            // Creates a client-side, static, read-only recordset on an already open ADO
            // connection. Open passes the unspecified cursor and lock types, so the values set on
            // the recordset just above apply.
            ADODB.Recordset rs_ = new ADODB.Recordset
            {
                CursorType = ADODB.CursorTypeEnum.adOpenStatic,
                CursorLocation = ADODB.CursorLocationEnum.adUseClient,
                LockType = ADODB.LockTypeEnum.adLockReadOnly,
                ActiveConnection = conexao_
            };

            rs_.Open(query_, Type.Missing, ADODB.CursorTypeEnum.adOpenUnspecified, ADODB.LockTypeEnum.adLockUnspecified, (int)ADODB.CommandTypeEnum.adCmdText);

            return rs_;
        }

        /// <summary>
        /// Este método instancia uma conexão ADODB usando o JetProvider no banco MySql
        /// </summary>
        public ADODB.Connection InstanciaConexaoJetProvider()
        {
            ADODB.Connection conexao_ = null;

            try
            {
                // The DSN and credentials come from the shared library and the current
                // application's keys.
                string dsn = PellaRexNet.Me.Library.CriarDSNporCNPJ();
                mGlobal gbKeys = PellaRex.Net.ClassesInternas.InternalLinearSeguranca.RecuperaKeysApp(Repositorio.AppCorrente);

                conexao_ = new ADODB.Connection
                {
                    Provider = "MSDATASHAPE"
                };

                conexao_.Open(dsn, gbKeys.Usuario, gbKeys.Senha, (int)ADODB.ConnectOptionEnum.adConnectUnspecified);
            }
            catch (Exception)
            {
                // Any failure yields null instead of an exception, so callers must test the result
                // before using it.
                conexao_ = null;
            }

            return conexao_;
        }

        /// <summary>
        /// Este método recupera uma instância de conexão ADODB usando o MySql.Data.dll
        /// </summary>
        public ADODB.Connection InstanciaConexaoVB6App(string servidor_, string nomeBanco_, string portaBanco_, Enums.Aplicacao aplicacao_ = Enums.Aplicacao.VelriVel) => PellaRex.Net.ClassesInternas.InternalLinearSeguranca.InstanciaConexaoVB6(servidor_, nomeBanco_, portaBanco_, aplicacao_);
        #endregion

        /// <summary>
        /// Este método recupera uma conexão utilizando os exatos parametros contidos no MySql.dll
        /// </summary>
        public IDbConnection InstanciaConexao(Enums.BancoConexao bancoConexao_ = Enums.BancoConexao.velrivel, Enums.Aplicacao app_ = Enums.Aplicacao.Null)
        {
            // During a transaction both parameters are ignored and the transaction's connection is
            // returned. This is why FecharConexao refuses to close while a transaction is active.
            if (TransacaoController.ConexaoTransacao != null)
                return TransacaoController.ConexaoTransacao;

            return PellaRex.Net.ClassesInternas.InternalLinearSeguranca.InstanciaConexaoMySqlDataIni(bancoConexao_, app_);
        }

        /// <summary>
        /// Este método recupera uma instância de conexão utilizando os parametros informados como parâmetro usando o MySql.Data
        /// </summary>
        public IDbConnection InstanciaConexaoPorParametro(string provider_, string nomeBanco_, string portaBanco_, Enums.Aplicacao app_ = Enums.Aplicacao.InternoAdminLinear, string usuario_ = null, string senha_ = null)
        {
            return PellaRex.Net.ClassesInternas.InternalLinearSeguranca.InstanciaConexaoMySqlDataporParametro(provider_, nomeBanco_, portaBanco_, app_, usuario_, senha_);
        }

        /// <summary>
        /// Este método testa uma conexão utilizando os parametros especificos como parâmetro
        /// </summary>
        public bool TestarConexaoPorParametro(string provider_, string nomeBanco_, string porta_, bool linearCloud_ = false, bool beltaroOs_ = false) => PellaRex.Net.ClassesInternas.InternalLinearSeguranca.TestarConexaoPorParametro(provider_, nomeBanco_, porta_, linearCloud_, beltaroOs_);

        /// <summary>
        /// Este método permite inserir automaticamente todos os usuários padrões da criptografia
        /// </summary>
        public void AtualizarUsuariosPadrao() => PellaRex.Net.ClassesInternas.InternalLinearSeguranca.AtualizarUsuariosPadrao();

        /// <summary>
        /// Este método limpa os valores do parâmetro em cache, cada novo form aberto o sistema recupera o parâmetro da 
        /// base de dados, esse método ignora a atribuição e permite force-lo
        /// </summary>
        public void LimparParametro(string nomeParametro = null) => PellaRex.Net.ClassesInternas.InternalParametros.LimparParametro(nomeParametro);

        /// <summary>
        /// Este método recupera o conteúdo de um default no modulo adm
        /// </summary>
        public T RecuperaParametro<T>(string parametro_, int empresa_ = -1, bool exibeMensagemNaoExiste_ = true, bool forcarRecuperacao = false) => PellaRex.Net.ClassesInternas.InternalParametros.RecuperaParametro<T>(parametro_, empresa_, exibeMensagemNaoExiste_, forcarRecuperacao);

        /// <summary>
        /// Este método recupera o conteúdo de um default no modulo adm
        /// </summary>
        public string RecuperaParametroVB6(string parametro_, int empresa_, bool exibeMensagemNaoExiste_ = true, bool retornaZero_ = false)
        {
            string retorno = string.Empty;

            // With retornaZero_ the parameter is read as an int and turned into text. Otherwise it
            // is read as a string.
            if (retornaZero_)
                retorno = RecuperaParametro<int>(parametro_, empresa_, exibeMensagemNaoExiste_).ToString();
            else
                retorno = RecuperaParametro<string>(parametro_, empresa_, exibeMensagemNaoExiste_);

            return retorno;
        }

        /// <summary>
        /// Este método verifica se uma tabela existe no banco de dados informado como parâmetro
        /// </summary>
        public bool ExisteTabela(string tabela_, Enums.BancoConexao bancoConexao_ = Enums.BancoConexao.velrivel)
        {
            bool retorno = false;

            try
            {
                // A failed lookup is logged and reported as false, so callers such as
                // TabelaTemporaria and LerNome treat it as a missing table.
                retorno = PesquisaTabelaOuCampoTabela(tabela_, null, bancoConexao_);
            }
            catch (Exception ex)
            {
                PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "");
            }

            return retorno;
        }

        /// <summary>
        /// Este método verifica se uma determinado campo existe dentro de uma tabela no banco de dados informado como parâmetro
        /// </summary>
        public bool ExisteCampoTabela(string tabela_, string campoTabela_, Enums.BancoConexao bancoConexao_ = Enums.BancoConexao.velrivel)
        {
            bool retorno = false;

            try
            {
                // Same handling as ExisteTabela: a failure is logged and the field is reported as
                // missing.
                retorno = PesquisaTabelaOuCampoTabela(tabela_, campoTabela_, bancoConexao_);
            }
            catch (Exception ex)
            {
                PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "");
            }

            return retorno;
        }

        private static void AdicionaParametro(IDbCommand cmd, string nome, object valor)
        {
            IDbDataParameter parametro = cmd.CreateParameter();
            parametro.ParameterName = nome;
            // A null value is bound as DBNull, because the command cannot take a CLR null as a
            // value.
            parametro.Value = valor ?? DBNull.Value;
            cmd.Parameters.Add(parametro);
        }

        private bool PesquisaTabelaOuCampoTabela(string tabela, string nomeCampoTabela = null, Enums.BancoConexao bancoConexao = Enums.BancoConexao.velrivel)
        {
            // Counts rows in information_schema.columns for the schema, the table and, when given,
            // the column. A table counts as existing when it has at least one column row. The
            // connection is always released, and the release does nothing inside a transaction.
            IDbConnection conn = InstanciaConexao(bancoConexao);

            try
            {
                // The schema name depends on bancoConexao, so the same table name can exist in one
                // database and not in another.
                string nomeBanco = PellaRexNet.Me.Library.RecuperaNomeBancoCorrente(bancoConexao);

                StringBuilder sb = new StringBuilder("select coalesce(count(*), 0) from information_schema.columns");

                sb.Append(" where table_schema = @nomeBanco");
                sb.Append(" and table_name = @tabela");

                if (!string.IsNullOrEmpty(nomeCampoTabela))
                    sb.Append(" and column_name = @nomeCampoTabela");

                using (IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sb.ToString();
                    cmd.CommandTimeout = 99;
                    cmd.Connection = conn;
                    cmd.Transaction = TransacaoController.Transacao;

                    // Values are bound as parameters rather than joined into the text. A null name
                    // is bound as an empty string, which matches no row.
                    AdicionaParametro(cmd, "@nomeBanco", nomeBanco ?? string.Empty);
                    AdicionaParametro(cmd, "@tabela", tabela ?? string.Empty);

                    if (!string.IsNullOrEmpty(nomeCampoTabela))
                        AdicionaParametro(cmd, "@nomeCampoTabela", nomeCampoTabela);

                    return Convert.ToInt64(cmd.ExecuteScalar(), CultureInfo.CurrentCulture) > 0;
                }
            }
            catch
            {
                // Errors pass up to ExisteTabela or ExisteCampoTabela, which log them and return
                // false.
                throw;
            }
            finally
            {
                FecharConexao(ref conn);
            }
        }

        /// <summary>
        /// Esta método testar a existência do banco de dados informado por parâmetro
        /// </summary>
        public bool ExisteBancoDados(string provider_, string nomeBanco_, string portaBanco_, bool linearCloud_, bool linearOs_) => PellaRex.Net.ClassesInternas.InternalLinearSeguranca.ExisteBancoDados(provider_, nomeBanco_, portaBanco_, linearCloud_, linearOs_);

        /// <summary>
        /// Este método valida o ambiente mysql, onde ele testa engine e versão do mysql
        /// </summary>
        public bool ValidaVariaveisMySQL() => PellaRex.Net.ClassesInternas.InternalStartSistema.ValidaVariaveisMySQL();

        /// <summary>
        /// Esta método cria os usuários padrões da criptografia
        /// </summary>
        public void CriarUsuariosPadrao(int app_ = (int)Enums.Aplicacao.Null) => PellaRex.Net.ClassesInternas.InternalLinearSeguranca.CriarUsuariosPadrao(app_);

        /// <summary>
        /// Este método testar o parametro das modificações beltaro
        /// </summary>
        public bool XCustomizar(int codigo_, int empresa_) => PellaRex.Net.ClassesInternas.InternalParametros.XCustomizar(codigo_, empresa_);
        public void SalvarLogErro(string numeroErro_, string descricao_, string modulo_, string rotina_, int linha_, string versao_ = null, string observacao_ = null, string starckTrace_ = null) => PellaRex.Net.ClassesInternas.InternalLinearSeguranca.SalvarLogErro(numeroErro_, descricao_, modulo_, rotina_, linha_, versao_, observacao_, starckTrace_);

        /// <summary>
        /// Este método recupera o shema de uma determinada tabela
        /// </summary>
        public List<mShema> RecuperaShemaTabela(string tabela_, Enums.BancoConexao bancoConexao_ = Enums.BancoConexao.velrivel)
        {
            // Column metadata is cached in the static mShema.ListaShema list, matched by table and
            // schema with case ignored.
            if (mShema.ListaShema == null)
                mShema.ListaShema = new List<mShema>();

            // The whole cache is cleared when the date of the last load is not today. For example,
            // a load at 23:50 is dropped by the first call after midnight.
            if (_datahoraShema.Date != DateTime.Now.Date)
                mShema.ListaShema.Clear();

            string banco = PellaRexNet.Me.Library.RecuperaNomeBancoCorrente(bancoConexao_);

            List<mShema> retorno = mShema.ListaShema.Where(p => string.Equals(p.Table_Name, tabela_, StringComparison.InvariantCultureIgnoreCase) && string.Equals(p.Table_Schema, banco, StringComparison.InvariantCultureIgnoreCase)).ToList();

            // Only a table with at least one cached column is served from memory. A missing table
            // yields no rows and is queried again on every call.
            if (retorno.Count() != 0)
                return retorno;

            try
            {
                // The table and schema names are escaped with MySqlHelper.EscapeString and placed
                // inside quotes.
                string query = @"select character_maximum_length,column_name,data_type,extra
                        ,ordinal_position,table_name,is_nullable,column_default,column_key
                        from information_schema.columns 
                        where table_name = '" + MySqlHelper.EscapeString(tabela_ ?? string.Empty) + @"' 
                        and table_schema = '" + MySqlHelper.EscapeString(banco ?? string.Empty) + "'";

                // Opens its own connection of kind mysql directly, bypassing InstanciaConexao, so
                // this read never uses the transaction's connection. The using block disposes it,
                // since RecuperaReader does not take ownership of a supplied connection.
                using (IDbConnection conexao = PellaRex.Net.ClassesInternas.InternalLinearSeguranca.InstanciaConexaoMySqlDataIni(Enums.BancoConexao.mysql))
                {
                    using (MySqlDataReader dr = PellaRexNet.Me.Helper.RecuperaReader(query, conexao))
                    {
                        while (dr.Read())
                        {
                            // NULL values come back from RecuperaCampoDataReader as type defaults.
                            // For example, a NULL character_maximum_length becomes 0 after
                            // Convert.ToDecimal.
                            mShema coluna = new mShema
                            {
                                Character_Maximum_Length = Convert.ToDecimal(PellaRexNet.Me.Helper.RecuperaCampoDataReader(dr, "character_maximum_length")),
                                Column_Name = Convert.ToString(PellaRexNet.Me.Helper.RecuperaCampoDataReader(dr, "column_name")),
                                Data_Type = Convert.ToString(PellaRexNet.Me.Helper.RecuperaCampoDataReader(dr, "data_type")),
                                Table_Name = Convert.ToString(PellaRexNet.Me.Helper.RecuperaCampoDataReader(dr, "table_name")),
                                Is_Nullable = Convert.ToString(PellaRexNet.Me.Helper.RecuperaCampoDataReader(dr, "is_nullable")) == "YES",
                                Column_Default = Convert.ToString(PellaRexNet.Me.Helper.RecuperaCampoDataReader(dr, "column_default")),
                                Column_Key = Convert.ToString(PellaRexNet.Me.Helper.RecuperaCampoDataReader(dr, "column_key")),
                                Extra = Convert.ToString(PellaRexNet.Me.Helper.RecuperaCampoDataReader(dr, "extra")),
                                Ordinal_Position = Convert.ToDecimal(PellaRexNet.Me.Helper.RecuperaCampoDataReader(dr, "ordinal_position")),
                                Table_Schema = banco
                            };

                            // Names, key and extra are lowercased so that LerNome's lowercase
                            // comparison matches them.
                            coluna.Table_Name = coluna.Table_Name.ToLower();
                            coluna.Column_Name = coluna.Column_Name.ToLower();
                            coluna.Column_Key = coluna.Column_Key.ToLower();
                            coluna.Extra = coluna.Extra.ToLower();

                            retorno.Add(coluna);
                        }

                        // The list is added to the cache only after every row has been read. A
                        // failure partway through returns the partial list without caching it and
                        // without updating _datahoraShema.
                        if (retorno != null)
                            mShema.ListaShema.AddRange(retorno);

                        _datahoraShema = DateTime.Now;
                    }
                }
            }
            catch (Exception ex)
            {
                PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "");
            }

            return retorno;
        }

        #region Outros Recursos

        /// <summary>
        /// Salvando um arquivo em formato Blob para MySQL
        /// </summary>
        /// <param name="tabela">
        /// Tabela onde o arquivo será armazenado
        /// </param>
        /// <param name="nomeCampo">
        /// Campo onde o arquivo será armazenado
        /// </param>
        /// <param name="criterio">
        /// Criterio para a tabela
        /// </param>
        /// <param name="caminhoArquivo">
        /// Caminho do arquivo que será armazenado
        /// </param>        
        /// <param name="salvarCompactado">
        /// Se true irá salvar uma versão compactada do arquivo
        /// </param>
        public void SalvarArquivoBlobMySQL(string tabela, string nomeCampo, string criterio, string caminhoArquivo, bool salvarCompactado)
        {
            IDbConnection conn = InstanciaConexao();

            try
            {
                // A missing file returns silently. The finally still releases the connection.
                if (!File.Exists(caminhoArquivo))
                    return;

                // The compressed copy uses the same name with a .zip extension, in the same folder
                // as the source file.
                string novoNomeArquivoCompactado = Path.ChangeExtension(caminhoArquivo, ".zip");

                if (!Repositorio.LinearCloud)
                {
                    // Outside the cloud environment this runs through ExecutaInstrucaoSQL. A "set"
                    // statement is not classified, so no guard applies to it.
                    ExecutaInstrucaoSQL("set global max_allowed_packet = 1073748124", conn);
                    // The new limit reaches only sessions opened after it: the pooled ones are let go
                    // and the file goes over a new connection.
                    MySqlConnection.ClearPool((MySqlConnection)conn);
                    // Inside a transaction FecharConexao leaves conn open, and InstanciaConexao
                    // returns that same connection again.
                    FecharConexao(ref conn);
                    conn = InstanciaConexao();
                }

                // criterio is inserted verbatim, and every row it matches receives the same
                // content. A null criterio leaves "where " with nothing after it, so the update
                // fails into the catch.
                StringBuilder sb = new StringBuilder("update " + tabela + " set " + nomeCampo + " = ? ");

                sb.Append("where " + criterio);

                // When compressing, the zip's bytes are stored instead of the original file, and
                // the zip is deleted after the update. The source file is never changed.
                if (salvarCompactado)
                {
                    PellaRexNet.Me.Library.CompactaArquivo(caminhoArquivo, novoNomeArquivoCompactado);
                    caminhoArquivo = novoNomeArquivoCompactado;
                }

                // The whole file is read into memory and bound as a single LongBlob parameter.
                byte[] arrByte = File.ReadAllBytes(caminhoArquivo);
                MySqlParameter param = new MySqlParameter("@" + nomeCampo, MySqlDbType.LongBlob) { Value = arrByte };

                using (MySqlCommand cmd = new MySqlCommand("", (MySqlConnection)conn))
                {
                    cmd.CommandText = sb.ToString();
                    cmd.Parameters.Add(param);
                    cmd.Connection = (MySqlConnection)conn;
                    cmd.Transaction = (MySqlTransaction)TransacaoController.Transacao;
                    cmd.ExecuteNonQuery();

                    if (salvarCompactado)
                    {
                        try
                        {
                            if (File.Exists(novoNomeArquivoCompactado))
                                File.Delete(novoNomeArquivoCompactado);
                        }
                        catch
                        {
                            // apenas tenta excluir o tempo.
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged without being rethrown, so the caller cannot tell whether the
                // update ran.
                PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "");
            }
            finally
            {
                FecharConexao(ref conn);
            }
        }

        /// <summary>
        /// Recuperando um arquivo Blob para MySQL
        /// </summary>
        /// <param name="tabela">
        /// Tabela onde o arquivo será armazenado
        /// </param>
        /// <param name="nomeCampo">
        /// Campo onde o arquivo será armazenado
        /// </param>
        /// <param name="criterio">
        /// Criterio para a tabela
        /// </param>
        /// <param name="caminhoArquivo">
        /// Caminho do arquivo para salvar o conteúdo
        /// </param>
        public string RecuperaBlobMySQL(string tabela, string nomeCampo, string criterio = null, string caminhoArquivo = null)
        {
            // Always returns the path. After a failure, or when no row matched, the file may
            // simply not exist.
            string retorno = caminhoArquivo;

            if (string.IsNullOrEmpty(caminhoArquivo))
                retorno = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName().Replace(".", ""));

            try
            {
                // An old file at the path is removed first, so a query that finds nothing cannot
                // leave stale content behind.
                if (File.Exists(retorno))
                    File.Delete(retorno);
            }
            catch
            {
                // tenta apenas excluir.
            }

            IDbConnection conn = InstanciaConexao();

            // The column is aliased "arquivo", so the code below reads it without knowing
            // nomeCampo. Only the first row is used.
            StringBuilder sb = new StringBuilder("select " + nomeCampo + " arquivo from " + tabela + " ");

            if (!string.IsNullOrEmpty(criterio))
                sb.Append(" where " + criterio + " ");

            try
            {
                using (MySqlDataReader dr = RecuperaReader(sb.ToString(), conn))
                {
                    if (dr.Read())
                    {
                        if (dr.IsDBNull(dr.GetOrdinal("arquivo")))
                        {
                            // A NULL blob writes the NaoEncontrado resource to the path instead of
                            // the stored content.
                            Properties.Resources.NaoEncontrado.Save(retorno);
                        }
                        else
                        {
                            byte[] midia = (byte[])dr["arquivo"];

                            using (FileStream fs = new FileStream(retorno, FileMode.Create, FileAccess.ReadWrite))
                            {
                                using (BinaryWriter bw = new BinaryWriter(fs))
                                {
                                    bw.Write(midia);
                                    bw.Close();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "");
            }
            finally
            {
                FecharConexao(ref conn);
            }

            return retorno;
        }

        /// <summary>
        /// Retorna o tiemzone do servidor MySQL
        /// </summary>
        public int TimeZone
        {
            get
            {
                try
                {
                    // The first read is cached. When it fails, -3 is stored and cached too, so the
                    // server is not asked again.
                    if (_timeZone == -99)
                        _timeZone = RecuperaTimeZone();
                }
                catch
                {
                    _timeZone = -3;
                }

                return _timeZone;
            }
        }

        public int RecuperaTimeZone()
        {
            // -3 is returned when the query yields no row or no value. Exceptions are rethrown for
            // the TimeZone getter to handle.
            int retorno = -3;
            IDbConnection conn = InstanciaConexao();

            try
            {
                string query = "select timediff(now(),utc_timestamp) rtimezone ";

                using (MySqlDataReader dr = PellaRexNet.Me.Helper.RecuperaReader(query, (MySqlConnection)conn))
                {
                    if (dr.HasRows)
                    {
                        if (dr.Read())
                        {
                            if (!DBNull.Value.Equals(dr["rtimezone"]))
                            {
                                string txt = dr.GetString(dr.GetOrdinal("rtimezone"));

                                if (!string.IsNullOrEmpty(txt))
                                    retorno = Convert.ToInt32(txt.Split(':')[0]);
                            }
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                FecharConexao(ref conn);
            }

            return retorno;
        }

        public List<EngineMySQL> InfoEngine(Enums.EnuMySQL engine = Enums.EnuMySQL.Todas)
        {
            List<EngineMySQL> retorno = new List<EngineMySQL>();
            IDbConnection conn = InstanciaConexao();

            try
            {
                string query = "show engines";

                using (MySqlDataReader dr = PellaRexNet.Me.Helper.RecuperaReader(query, (MySqlConnection)conn))
                {
                    List<EngineMySQL> lista = new List<EngineMySQL>();

                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            EngineMySQL em = new EngineMySQL
                            {
                                Engine = dr.GetString(dr.GetOrdinal("engine")),
                                Support = dr.GetString(dr.GetOrdinal("support"))
                            };

                            // A NULL transactions column counts as no support. Otherwise only
                            // "YES" in any letter case counts as support.
                            em.Transactions = false;

                            if (!DBNull.Value.Equals(dr["transactions"]))
                                em.Transactions = string.Equals(dr.GetString(dr.GetOrdinal("transactions")), "YES", StringComparison.OrdinalIgnoreCase);

                            lista.Add(em);
                        }
                    }

                    // Todas returns the whole list from inside the using block, and the finally
                    // still releases the connection.
                    if (engine == Enums.EnuMySQL.Todas)
                        return lista;
                    else
                    {
                        string descricaoEngine = PellaRexNet.Me.Library.GetDescricaoEnum(engine);
                        // Other choices keep only engines whose name equals the enum's
                        // description, ignoring case. An error is logged and yields an empty list.
                        retorno = lista.Where(p => string.Equals(p.Engine, descricaoEngine, StringComparison.OrdinalIgnoreCase)).ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "");
            }
            finally
            {
                FecharConexao(ref conn);
            }

            return retorno;
        }
        #endregion
    }
}
