using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using PellaRex.Net.Controller;
using PellaRex.Net.ClassesInternas;
using MySql.Data.MySqlClient;

namespace PellaRex.Net.ClassesInternas
{
    internal class InternalMySQL
    {
        #region Campos

        public static int EmpresaFixaDataHoraGMT = -1;
        public static bool VerificadoDataHoraGMT = false;

        #endregion

        #region Métodos

        /// <summary>
        /// Recuperar a data e hora do servidor de dados.
        /// </summary>
        /// <returns>Retorna a data e hora do servidor de dados.
        /// Em caso de erro, retorna a data e hora da máquina.</returns>
        private static DateTime RecuperaDataHoraServidorDB()
        {
            //Forçar Data da maquina como padrão em caso de erro.
            DateTime dataHoraServidor = DateTime.Now;

            // Any failure, including a failed connection, is only logged, and the local machine
            // time set above is returned instead.
            try
            {
                string strsql = "select now() as datahora";
                using (var connection = InternalLinearSeguranca.InstanciaConexaoMySqlDataIni())
                {
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = strsql;
                        command.CommandTimeout = 99;
                        command.Connection = connection;
                        // now() is evaluated in the server session's time zone, so the result can
                        // differ from the local clock.
                        dataHoraServidor = Convert.ToDateTime(command.ExecuteScalar());
                    }
                }
            }
            catch (Exception ex)
            {
                PellaRexNetExeption.ShowException(ex, MethodInfo.GetCurrentMethod());
            }
            return dataHoraServidor;
        }

        /// <summary>
        /// Subtracts the company's SIS_FUSO_HORARIO_GMT offset: with -3, 10:00 becomes 13:00. A
        /// missing parameter reads as 0 and shows no message, leaving the time unchanged.
        /// </summary>
        private static DateTime RecuperaDataHoraGMT(DateTime dataHora_, int empresa_)
        {
            int ajuste = InternalParametros.RecuperaParametro<int>("SIS_FUSO_HORARIO_GMT", empresa_, false);
            return dataHora_.AddHours(-ajuste);
        }

        /// <summary>
        /// Recupera a data e hora da máquina.
        /// </summary>
        /// <param name="tipoRetornoData_">Tipo de Data que será retornado</param>
        /// <param name="retornoFormatoMySQL_">Se true: Retorna 'yyyy-MM-dd' ou 'yyyy-MM-dd HH:mm:ss'</param>
        /// <returns></returns>
        public static string RecuperaDataHoraMaquina(Enums.TipoData tipoRetornoData_, bool retornoFormatoMySQL_ = false)
        {
            //Forçar Data da maquina como padrão em caso de erro.
            DateTime dataHoraServidor = DateTime.Now;
            // This default is used for any TipoData not handled below. It is culture-dependent and
            // is still quoted in MySQL mode.
            string dataHoraRetorno = dataHoraServidor.ToString();

            // In MySQL mode the formatted text is then wrapped in single quotes so it can go
            // straight into SQL text.
            switch (tipoRetornoData_)
            {
                case Enums.TipoData.SomenteData:
                    if (retornoFormatoMySQL_)
                        dataHoraRetorno = dataHoraServidor.ToString("yyyy-MM-dd");
                    else
                        dataHoraRetorno = dataHoraServidor.ToString("dd/MM/yyyy");
                    break;
                // This format is the same in both modes, but in MySQL mode it is still quoted
                // below.
                case Enums.TipoData.SomenteHora:
                    dataHoraRetorno = dataHoraServidor.ToString("HH:mm:ss");
                    break;
                case Enums.TipoData.DataHora:
                    if (retornoFormatoMySQL_)
                        dataHoraRetorno = dataHoraServidor.ToString("yyyy-MM-dd HH:mm:ss");
                    else
                        dataHoraRetorno = dataHoraServidor.ToString("dd/MM/yyyy HH:mm:ss");
                    break;
            }

            //Formato para MySQL
            if (retornoFormatoMySQL_)
                dataHoraRetorno = string.Format("'{0}'", dataHoraRetorno);

            return dataHoraRetorno;
        }

        /// <summary>
        /// Recupera a data e hora do servidor.
        /// </summary>
        /// <param name="tipoRetornoData_">Tipo de Data que será retornado</param>
        /// <param name="retornoFormatoMySQL_">Se true: Retorna 'yyyy-MM-dd' ou 'yyyy-MM-dd HH:mm:ss'</param>
        /// <returns></returns>
        public static string RecuperaDataHoraServidor(Enums.TipoData tipoRetornoData_, bool retornoFormatoMySQL_, int empresa_)
        {
            //Forçar Data da maquina como padrão em caso de erro.
            DateTime dataHoraServidor = DateTime.Now;
            // Unlike the machine variant, an unhandled TipoData falls back to a fixed dd/MM/yyyy
            // HH:mm:ss here.
            string dataHoraRetorno = dataHoraServidor.ToString("dd/MM/yyyy HH:mm:ss");

            // The server is queried only when the connection test passes. Otherwise, and when the
            // query fails, the machine time is used.
            if (PellaRexNet.Me.Helper.TestarConexaoBanco())
                dataHoraServidor = RecuperaDataHoraServidorDB();

            switch (tipoRetornoData_)
            {
                case Enums.TipoData.SomenteData:
                    if (retornoFormatoMySQL_)
                        dataHoraRetorno = dataHoraServidor.ToString("yyyy-MM-dd");
                    else
                        dataHoraRetorno = dataHoraServidor.ToString("dd/MM/yyyy");
                    break;
                case Enums.TipoData.SomenteHora:
                    dataHoraRetorno = dataHoraServidor.ToString("HH:mm:ss");
                    break;
                case Enums.TipoData.DataHora:
                    if (retornoFormatoMySQL_)
                        dataHoraRetorno = dataHoraServidor.ToString("yyyy-MM-dd HH:mm:ss");
                    else
                        dataHoraRetorno = dataHoraServidor.ToString("dd/MM/yyyy HH:mm:ss");
                    break;
            }

            //Formato para MySQL
            if (retornoFormatoMySQL_)
                dataHoraRetorno = string.Format("'{0}'", dataHoraRetorno);

            return dataHoraRetorno;
        }

        /// <summary>
        /// Recuperar o valor de uma Variável MySQL
        /// </summary>
        /// <param name="nomeVariavel_">Nome da variável</param>
        public static string RecuperaVariaveisMySQL(string nomeVariavel_)
        {
            //Recuperar Variáveis
            if (!mMySQL.ListaVariaveisMySQL.Any())
            {
                //Fazer uma busca no banco.
                string strSql = string.Empty;
                // The whole SHOW VARIABLES result is cached in the static list and refetched only
                // while that list is empty. Lookup is case-insensitive. An unknown name returns
                // the string "null", not a null reference.
                IDbConnection conn = null;

                // If the configured database does not exist, the connection goes through the mysql
                // database instead; SHOW VARIABLES does not depend on the selected schema.
                if (InternalLinearSeguranca.ExisteBancoDados(Repositorio.Servidor, Repositorio.NomeBanco, Repositorio.PortaBanco, Repositorio.LinearCloud, Repositorio.AmbienteLinearOS))
                    conn = InternalLinearSeguranca.InstanciaConexaoMySqlDataIni();
                else
                    conn = InternalLinearSeguranca.InstanciaConexaoMySqlDataIni(Enums.BancoConexao.mysql);

                strSql = "show variables ";
                try
                {
                    using (MySqlDataReader dr = PellaRexNet.Me.Helper.RecuperaReader(strSql, conn))
                    {
                        while (dr.Read())
                        {
                            mMySQL novaVariavel = new mMySQL()
                            {
                                NomeVariavel = dr.GetString(dr.GetOrdinal("variable_name")),
                                ValorVariavel = dr.GetString(dr.GetOrdinal("value"))
                            };
                            mMySQL.ListaVariaveisMySQL.Add(novaVariavel);
                        }
                    }
                }
                catch
                {
                    // A partly read list is not kept, so the next lookup reads them all again.
                    mMySQL.ListaVariaveisMySQL.Clear();
                    throw;
                }
                finally
                {
                    PellaRexNet.Me.Helper.FecharConexao(ref conn);
                }
            }

            //Recuperar Valor
            return mMySQL.ListaVariaveisMySQL.Where(p => p.NomeVariavel.ToLower() == nomeVariavel_.ToLower()).FirstOrDefault()?.ValorVariavel ?? "null";
        }

        #endregion
    }
}
