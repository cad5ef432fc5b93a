/*
 * Writes one row to the auditoria table for an operation done in the application. GeraAuditoria
 * packs its arguments into an MAuditoria and passes it to Salvar. Salvar opens a connection and
 * creates the table if it does not exist. It then fills in the default user, company and machine,
 * fits the short text fields to the column widths read from the table schema, and runs a
 * parameterised insert. The server clock stamps the row, and FecharConexao runs on every exit
 * path.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using PellaRex.Net.Modelos;
using MySql.Data.MySqlClient;
using PellaRex.Net.Extensions;

namespace PellaRex.Net.Modelos
{
    /// <summary>
    /// Outer class that only groups the row model and the code that writes it.
    /// </summary>
    public class Auditoria
    {
        #region Model

        /// <summary>
        /// One audit row, with property names matching the columns. Salvar never sends Codigo, Data
        /// or Hora: it inserts 0 for the key and uses curdate() and curtime() from the server.
        /// </summary>
        public class MAuditoria
        {
            public Int64 Codigo { get; set; }
            public DateTime Data { get; set; }
            public TimeSpan Hora { get; set; }
            public int Usuario { get; set; }
            public string Modulo { get; set; }
            public string Operacao { get; set; }
            public string Historico { get; set; }
            public string Csql { get; set; }
            public int Restaurado { get; set; }
            public int Empresa { get; set; }
            public string Nome_Computador { get; set; }
        }

        #endregion

        public class AuditoriaMap
        {

            /// <summary>
            /// empresa_ and usuario_ default to -1, which Salvar replaces with the login company
            /// and user. A null csql_ is stored as an empty string.
            /// </summary>
            public static void GeraAuditoria(string modulo_, string operacao_, string historico_, string csql_ = null, int empresa_ = -1, int usuario_ = -1)
            {
                var mdl = new MAuditoria()
                {
                    Codigo = 0,
                    Modulo = modulo_,
                    Operacao = operacao_,
                    Historico = historico_,
                    Csql = csql_,
                    Usuario = usuario_,
                    Empresa = empresa_,
                };
                Salvar(mdl);
            }

            #region Metodos Publicos

            /// <summary>
            /// Changes mdl_ in place (Restaurado, Usuario, Empresa, Nome_Computador, the escaped
            /// text fields and the fitted varchar fields), so the caller sees the stored values
            /// afterwards.
            /// </summary>
            public static void Salvar(Auditoria.MAuditoria mdl_)
            {
                IDbConnection conn = null;
                try
                {
                    conn = PellaRexNet.Me.Helper.InstanciaConexao(Enums.BancoConexao.velrivel, Enums.Aplicacao.Null);
                    // With no connection, or one that is not open, the record is dropped without
                    // any error; the finally block still runs.
                    if (conn == null)
                        return;

                    if (!conn.State.Equals(ConnectionState.Open))
                        return;

                    // The first write on a database creates the table. codigo is AUTO_INCREMENT,
                    // so the 0 sent by the insert lets MySQL assign the next key under its default
                    // SQL mode. The engine comes from Repositorio.Engine.
                    if (!PellaRexNet.Me.Helper.ExisteTabela("auditoria", Enums.BancoConexao.velrivel))
                    {
                        string value = $@"CREATE TABLE `auditoria` (
	                    `codigo` INT(20) NOT NULL AUTO_INCREMENT,
	                    `data` DATE NULL DEFAULT NULL,
	                    `hora` TIME NULL DEFAULT NULL,
	                    `usuario` VARCHAR(50) NULL DEFAULT NULL COLLATE 'latin1_swedish_ci',
	                    `modulo` VARCHAR(70) NULL DEFAULT NULL COLLATE 'latin1_swedish_ci',
	                    `operacao` VARCHAR(50) NULL DEFAULT NULL COLLATE 'latin1_swedish_ci',
	                    `historico` LONGTEXT NULL DEFAULT NULL COLLATE 'latin1_swedish_ci',
	                    `csql` LONGTEXT NULL DEFAULT NULL COLLATE 'latin1_swedish_ci',
	                    `restaurado` INT(1) NULL DEFAULT NULL,
	                    `empresa` SMALLINT(3) NOT NULL DEFAULT '0',
	                    `nome_computador` VARCHAR(50) NULL DEFAULT '' COLLATE 'latin1_swedish_ci', PRIMARY KEY(`codigo`) USING BTREE, INDEX `index_apagar_auditoria_antiga` (`data`) USING BTREE
                        ) COMMENT = 'auditoria do sistema' COLLATE = 'latin1_swedish_ci' 
                        ENGINE = " + Repositorio.Engine;

                        PellaRexNet.Me.Helper.ExecutaInstrucaoSQL(value, null, true);
                    }

                    // Reads column metadata for this table only; the loop below uses it to find
                    // the declared VARCHAR lengths.
                    var schemaAuditoria = PellaRexNet.Me.Helper.RecuperaShemaTabela("auditoria", Enums.BancoConexao.velrivel).Where(p => p.Table_Name.ToLower().Equals("auditoria")).ToList();

                    mdl_.Restaurado = 0;

                    if (mdl_.Usuario.Equals(-1))
                        mdl_.Usuario = Repositorio.CodigoUsuario;

                    if (mdl_.Empresa.Equals(-1))
                        mdl_.Empresa = Repositorio.CodigoEmpresaLogin;

                    mdl_.Nome_Computador = Environment.MachineName;

                    // In both Csql and Historico, single quotes become '|' and backslashes become
                    // '/'. For example, it's C:\x is stored as it|s C:/x. A null or empty value is
                    // stored as an empty string.
                    if (string.IsNullOrEmpty(mdl_.Csql))
                        mdl_.Csql = string.Empty;
                    else
                    {
                        mdl_.Csql = mdl_.Csql.Replace("'", "|");
                        mdl_.Csql = mdl_.Csql.Replace(@"\", "/");
                    }

                    if (string.IsNullOrEmpty(mdl_.Historico))
                        mdl_.Historico = string.Empty;
                    else
                    {
                        mdl_.Historico = mdl_.Historico.Replace("'", "|");
                        mdl_.Historico = mdl_.Historico.Replace(@"\", "/");
                    }

                    // Only VARCHAR columns named modulo, operacao and nome_computador are
                    // adjusted; historico and csql are LONGTEXT and pass through unchanged. The
                    // decimal length is cast to int, so modulo VARCHAR(70) gives AjustaCampo 70.
                    foreach (var s in schemaAuditoria)
                    {
                        if (s.Data_Type.ToLower().Equals("varchar"))
                        {
                            switch (s.Column_Name.ToLower())
                            {
                                case "modulo":
                                    mdl_.Modulo = mdl_.Modulo.AjustaCampo((int)s.Character_Maximum_Length);
                                    break;

                                case "operacao":
                                    mdl_.Operacao = mdl_.Operacao.AjustaCampo((int)s.Character_Maximum_Length);
                                    break;

                                case "nome_computador":
                                    mdl_.Nome_Computador = mdl_.Nome_Computador.AjustaCampo((int)s.Character_Maximum_Length);
                                    break;
                            }
                        }
                    }

                    // The other values go in as parameters and are never spliced into the SQL
                    // text.
                    var query = new System.Text.StringBuilder("insert into auditoria ");
                    query.Append(@"(codigo,data,hora,usuario,modulo,operacao,historico,csql,restaurado,empresa,nome_computador)");
                    query.Append(" values (0,curdate(),curtime()");
                    query.Append(",@usuario,@modulo,@operacao,@historico,@csql");
                    query.Append(",@restaurado,@empresa,@nome_computador)");

                    using (MySqlCommand cmd = new MySqlCommand(query.ToString(), (MySql.Data.MySqlClient.MySqlConnection)conn))
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = query.ToString();
                        cmd.Connection = (MySql.Data.MySqlClient.MySqlConnection)conn;
                        cmd.Parameters.AddWithValue("@usuario", mdl_.Usuario);
                        cmd.Parameters.AddWithValue("@modulo", mdl_.Modulo ?? string.Empty);
                        cmd.Parameters.AddWithValue("@operacao", mdl_.Operacao ?? string.Empty);
                        cmd.Parameters.AddWithValue("@historico", mdl_.Historico ?? string.Empty);
                        cmd.Parameters.AddWithValue("@csql", mdl_.Csql ?? string.Empty);
                        cmd.Parameters.AddWithValue("@restaurado", mdl_.Restaurado);
                        cmd.Parameters.AddWithValue("@empresa", mdl_.Empresa);
                        cmd.Parameters.AddWithValue("@nome_computador", mdl_.Nome_Computador ?? string.Empty);
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {

                    // If the message mentions "repaired", the code runs CHECK TABLE and REPAIR
                    // TABLE on the same connection. It then throws a new exception saying the
                    // table is corrupted, and that exception reaches the caller after finally has
                    // run. Every other error goes to TrataErro and is not rethrown here.
                    if (ex.Message.Contains("repaired"))
                    {
                        PellaRexNet.Me.Helper.ExecutaInstrucaoSQL("check table auditoria", conn, true);
                        PellaRexNet.Me.Helper.ExecutaInstrucaoSQL("repair table auditoria", conn, true);
                        throw new Exception("Tabela Auditoria Corrompida. Se o problema persistir entre em contato com o Suporte Técnico.");
                    }
                    PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod());
                }
                finally
                {
                    // Also runs after the early returns; conn is passed by ref.
                    PellaRexNet.Me.Helper.FecharConexao(ref conn);
                }
            }


            #endregion
        }
    }
}
