/*
 * Keeps a per-application table of SQL scripts in the database and runs the pending ones. Setup
 * must come first: it stores the application, opens the shared connection, creates the control
 * table when it is missing and loads the scripts already stored for that application. Add compares
 * a script against that loaded list and inserts it, updates it, or skips it when unchanged.
 * Atualiza selects scripts not yet executed with fewer than five attempts, runs each one and
 * writes its attempt count, status and executed flag, then passes the connection to FecharConexao.
 * Every statement goes through ExecutaCommand on the connection Setup opened.
 */
using PellaRex.Net.Interface;
using PellaRex.Net.Modelos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace PellaRex.Net.Controller
{
    public class MigrationController : ServiceController<MigrationModel>, IMigrationController
    {
        #region "Propriedades"
        private EnuAplicacao _aplicacao;
        /// <summary>
        /// Scripts stored for this application as Setup read them; Add only reads this list and
        /// never refreshes it, so it reflects the table as it was at Setup.
        /// </summary>
        private IList<MigrationModel> _listaMigrationPersistido;
        /// <summary>
        /// Opened by Setup and used by every ExecutaCommand call; Atualiza and a failed Setup pass
        /// it to FecharConexao.
        /// </summary>
        private IDbConnection _conexao;
        #endregion "Propriedades"


        #region "Methods"
        /// <summary>
        /// Must run before Add or Atualiza, because both use the connection and the list it fills.
        /// </summary>
        public void Setup(EnuAplicacao app)
        {
            _aplicacao = app;
            _conexao = PellaRexNet.Me.Helper.InstanciaConexao(Enums.BancoConexao.velrivel);
            try
            {
                TabelaControle();
                using (FiltrosController criterios = new FiltrosController())
                {
                    criterios.SelectCampos("id,aplicacao,id_script,script");
                    // The order by is written inside the where text, and the application goes in
                    // as its integer enum value.
                    criterios.Where(string.Format("aplicacao = {0} order by aplicacao,id_script", (int)_aplicacao));

                    // Result blocks until the list is loaded. A null result is replaced by an
                    // empty list so that Add can always query it.
                    _listaMigrationPersistido = RecuperaListaAsyncDT(criterios).Result;
                    if (_listaMigrationPersistido == null)
                        _listaMigrationPersistido = new List<MigrationModel>();
                }
            }
            catch
            {
                // A failed Setup closes the connection it opened, as Atualiza would.
                PellaRexNet.Me.Helper.FecharConexao(ref _conexao);
                throw;
            }
        }

        /// <summary>
        /// Checks whether the table exists before creating it; the CREATE also says IF NOT EXISTS.
        /// The unique index on (id_script, aplicacao) allows one row per script code per
        /// application, and the 250-character status column matches the truncation in Atualiza.
        /// </summary>
        private void TabelaControle()
        {
            if (PellaRexNet.Me.Helper.ExisteTabela("estrutura_newscripts", Enums.BancoConexao.velrivel))
                return;

            try
            {
                string query = "CREATE TABLE IF NOT EXISTS estrutura_newscripts "
                               + "( id INT(11) NOT NULL AUTO_INCREMENT,"
                               + "aplicacao INT(5) NOT NULL DEFAULT '0',"
                               + "id_script INT(11) NOT NULL DEFAULT '0', "
                               + "script LONGTEXT NOT NULL COLLATE 'latin1_swedish_ci',"
                               + "data DATETIME NOT NULL,"
                               + "executado TINYINT(1) NULL DEFAULT '0', "
                               + "tentativas_execucao INT(11) NOT NULL DEFAULT '0',"
                               + "status VARCHAR(250) NOT NULL DEFAULT '' COLLATE 'latin1_swedish_ci', "
                               + "PRIMARY KEY(id) USING BTREE,"
                               + "UNIQUE INDEX id_script (id_script, aplicacao) USING BTREE,"
                               + "INDEX aplicacao (aplicacao) USING BTREE) "
                               + "COLLATE = 'latin1_swedish_ci' ENGINE = InnoDB";

                ExecutaCommand(query);
            }
            catch { throw; }
        }

        /// <summary>
        /// Stores a script with its line breaks, so words on adjacent lines stay apart and a line
        /// comment ends at its line. Single quotes become Ø so the text fits inside the quoted SQL
        /// literal, and Atualiza turns them back before running it. Backticks and carriage returns
        /// are dropped, tabs become spaces, and backslashes become slashes.
        /// </summary>
        public void Add(long codigoScript, string script)
        {
            try
            {
                script = script.Replace("'", "Ø");
                script = script.Replace("`", "");
                script = script.Replace("\\", "/");
                script = script.Replace("\r", "");
                script = script.Replace("\t", " ");

                // Looks up a stored row with the same application and script code; the
                // non-short-circuit & evaluates both comparisons.
                var migrationFind = _listaMigrationPersistido
                                 .Where(p => p.Aplicacao == _aplicacao
                                          & p.Id_Script == codigoScript).FirstOrDefault();

                long idScript = 0;

                if (migrationFind != null)
                {
                    // Compares the cleaned text, because stored scripts hold the same
                    // replacements. Matching text, ignoring case, writes nothing, so a change only
                    // in letter case is never saved.
                    if (string.Equals(migrationFind.Script, script, StringComparison.OrdinalIgnoreCase))
                        return;

                    // A changed script reuses the existing row id. The update rewrites only script
                    // and data, so executado and tentativas_execucao keep their values and a
                    // script already executed is not run again.
                    idScript = migrationFind.Id;
                }

                var queryScript = new StringBuilder();

                if (idScript == 0)
                {
                    queryScript.Append("insert into estrutura_newscripts (aplicacao,id_script,script,data,executado,tentativas_execucao,status) ");
                    queryScript.Append(" values ");
                    // Example: application value 3, code 12 and script "select 1" give "values
                    // (3,12,'select 1',now(),0,0,'')".
                    queryScript.Append(string.Format("({0},{1},'{2}',now(),0,0,'')", (int)_aplicacao, codigoScript, script));
                }
                else
                    queryScript.Append(string.Format("update estrutura_newscripts set script = '{0}',data = now() where id = {1}", script, idScript));

                ExecutaCommand(queryScript.ToString());
            }
            catch (Exception ex)
            {
                // Errors are reported and swallowed, so the caller gets no sign that the script
                // was not stored.
                PellaRexNetExeption.ShowException(ex, System.Reflection.MethodBase.GetCurrentMethod(), null, true, false);
                return;
            }
        }

        public async Task<bool> Atualiza()
        {
            bool retorno = true;

            try
            {
                using (FiltrosController filtro = new FiltrosController())
                {
                    filtro.SelectCampos("id,script");

                    StringBuilder query = new StringBuilder("executado = 0 and tentativas_execucao < 5 ");

                    if (_aplicacao != EnuAplicacao.Todos)
                        query.Append(string.Format("and aplicacao = {0} ", (int)_aplicacao));
                    query.Append("order by aplicacao,id_script");

                    filtro.Where(query.ToString());

                    // Only id and script are read, and these are all the loop needs.
                    IList<MigrationModel> listaScripts = await RecuperaListaAsyncDT(filtro);

                    if (listaScripts != null && listaScripts.Count > 0)
                    {
                        bool scriptJaExecutado = false;

                        foreach (var item in listaScripts)
                        {
                            string erro = string.Empty;

                            try
                            {
                                // Turns the Ø that Add stored back into single quotes before the
                                // script runs.
                                var script = item.Script.Replace("Ø", "'");

                                ExecutaCommand(script);
                            }
                            catch (Exception ex)
                            {
                                // The message is lowercased and stripped of quotes and backslashes
                                // so it can sit inside the quoted status literal.
                                erro = ex.Message.Replace("'", "").Replace("\\", "").ToLower();

                                // Errors saying that an object is already missing or already
                                // present count as done. For example, "Duplicate column name 'x'"
                                // becomes "duplicate column name x", which matches and marks the
                                // script executed.
                                scriptJaExecutado = erro.IndexOf("unknown table", StringComparison.OrdinalIgnoreCase) >= 0;
                                if (!scriptJaExecutado)
                                {
                                    scriptJaExecutado = erro.IndexOf("unknown column", StringComparison.OrdinalIgnoreCase) >= 0;
                                    if (!scriptJaExecutado)
                                    {
                                        scriptJaExecutado = erro.IndexOf("already exists", StringComparison.OrdinalIgnoreCase) >= 0;
                                        if (!scriptJaExecutado)
                                        {
                                            scriptJaExecutado = erro.IndexOf("duplicate column name", StringComparison.OrdinalIgnoreCase) >= 0;
                                            if (!scriptJaExecutado)
                                            {
                                                scriptJaExecutado = erro.IndexOf("can't drop", StringComparison.OrdinalIgnoreCase) >= 0;
                                                if (!scriptJaExecutado)
                                                {
                                                    scriptJaExecutado = erro.IndexOf("duplicate key name", StringComparison.OrdinalIgnoreCase) >= 0;
                                                }
                                            }
                                        }
                                    }
                                }

                                if (scriptJaExecutado)
                                    erro = "script ja executado";

                                // Cuts the message to 249 characters so it fits the 250-character
                                // status column.
                                if (erro.Length > 250)
                                    erro = erro.Substring(0, 249);
                            }
                            finally
                            {
                                // Runs after success or failure. It adds one attempt, stamps the
                                // time and writes the status. An empty status (success) or "script
                                // ja executado" also sets executado = 1. Any other error leaves
                                // the script pending for the next call until it reaches five
                                // attempts.
                                StringBuilder queryUpdate = new StringBuilder(string.Format("update estrutura_newscripts set tentativas_execucao = tentativas_execucao + 1,data = '{0:yyyy-MM-dd HH:mm:ss}',status = '{1}' ", DateTime.Now, erro));
                                if (string.IsNullOrWhiteSpace(erro) | string.Equals(erro, "script ja executado", StringComparison.OrdinalIgnoreCase))
                                    queryUpdate.Append(",executado = 1 ");

                                queryUpdate.Append(string.Format("where id = {0} ", item.Id));

                                // If this update throws, the exception leaves the loop: the
                                // remaining scripts are skipped and Atualiza returns false.
                                ExecutaCommand(queryUpdate.ToString());
                            }
                        }
                    }
                }
            }
            catch
            {
                retorno = false;
            }
            finally
            {
                // Runs whether the run succeeded or not, so Setup is needed again before another
                // Add or Atualiza.
                PellaRexNet.Me.Helper.FecharConexao(ref _conexao);
            }

            // True when every pending script was tried and its status written, even when a script
            // failed (its status tells why); false when the list or a status update failed.
            return await Task.FromResult(retorno);

        }

        /// <summary>
        /// Runs one statement on the shared connection with a 5-second timeout. A script that runs
        /// longer fails, and Atualiza records it as an error. Exceptions go to the caller: Add
        /// reports them and Atualiza records them as the status.
        /// </summary>
        private void ExecutaCommand(string query)
        {
            try
            {
                using (var c = _conexao.CreateCommand())
                {
                    c.CommandType = CommandType.Text;
                    c.CommandText = query;
                    c.CommandTimeout = 5;
                    c.Connection = _conexao;
                    c.ExecuteNonQuery();
                }
            }
            catch { throw; }
        }
        #endregion "Methods"
    }
}
