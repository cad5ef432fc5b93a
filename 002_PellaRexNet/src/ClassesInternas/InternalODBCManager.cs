/*
 * Writes, checks and removes ODBC data source entries for the current user in the Windows registry
 * under SOFTWARE\ODBC\ODBC.INI. Creating a DSN takes two writes: the DSN name goes as a value
 * under the ODBC Data Sources key, holding the driver name, and a subkey named after the DSN holds
 * the connection settings. Removal clears both places and then re-checks that neither remains. The
 * private existence check decides both the result of creation and the before and after tests of
 * removal.
 */
using System;
using PellaRex.Net.Controller;
using PellaRex.Net.ClassesInternas;
using Microsoft.Win32;

namespace PellaRex.Net.ClassesInternas
{
    internal class InternalODBCManager
    {
        /// <summary>
        /// Relative to HKEY_CURRENT_USER; the trailing backslash lets a DSN name or ODBC Data
        /// Sources be appended directly.
        /// </summary>
        public const string ODBC_INI_REG_PATH = @"SOFTWARE\ODBC\ODBC.INI\";
        #region "Métodos"

        #region "Genéricos"

        /// <summary>
        /// Creates a DSN with the server, database and port held in Repositorio and an empty user
        /// and password. Returns the DSN name on success, or the text "null" when creation reports
        /// false or throws.
        /// </summary>
        public static String CriarDSNPadrao(String chaveDSN_)
        {
            string dsn = "null";
            try
            {
                if (CriarDSN(chaveDSN_, Repositorio.Servidor, Repositorio.NomeBanco, Repositorio.PortaBanco, "", ""))
                    dsn = chaveDSN_;
            }
            catch (Exception ex)
            {
                PellaRexNet.Me.Library.TrataErro(ex, System.Reflection.MethodBase.GetCurrentMethod());
            }

            return dsn;
        }

        /// <summary>
        /// Criar um DSN na Source Data do Windows de forma Genérica.
        /// Este método não soma com nenhum banco de dados,
        /// sabe apenas fazer a criação no caminho certo.
        /// </summary>
        public static bool CriarDSN(string nomeDSN_, string server_, string dataBase_, string porta_, string usuario_, string senha_)
        {
            try
            {
                var driver = InternalLinearSeguranca.RecuperaDriverOdbc();

                /* Máquina que utiliza Windows 7 ou superior, temos usar o Registro para HKCU */
                RegistryKey regKeyODBCSource = Registry.CurrentUser.CreateSubKey($@"{ODBC_INI_REG_PATH}ODBC Data Sources");
                // A null result stops creation with an exception, which the catch below turns into
                // false.
                if (regKeyODBCSource == null)
                    throw new Exception($@"Driver ODBC não existente.");
                regKeyODBCSource.Close();
                regKeyODBCSource = Registry.CurrentUser.CreateSubKey($@"{ODBC_INI_REG_PATH}ODBC Data Sources");
                // Registers the DSN name with the driver's display name under ODBC Data Sources.
                regKeyODBCSource.SetValue(nomeDSN_, driver.Name);
                regKeyODBCSource.Close();
                // CreateSubKey also opens an existing DSN key and SetValue overwrites its values,
                // so calling again with new settings updates the DSN in place.
                RegistryKey regKeyODBC = Registry.CurrentUser.CreateSubKey(ODBC_INI_REG_PATH + nomeDSN_);
                regKeyODBC.SetValue("Database", dataBase_);
                regKeyODBC.SetValue("Description", "Dsn SGExemplo");
                regKeyODBC.SetValue("Driver", driver.Driver);
                regKeyODBC.SetValue("Server", server_);
                regKeyODBC.SetValue("Port", porta_);
                regKeyODBC.SetValue("Uid", usuario_);
                regKeyODBC.SetValue("Pwd", senha_);
                regKeyODBC.Close();
            }
            catch (Exception ex)
            {
                PellaRexNetExeption.ShowException(ex, System.Reflection.MethodBase.GetCurrentMethod());
                return false; // a partly written DSN is not usable
            }

            // The result comes from checking the DSN key afterwards.
            return ExisteDSN(ODBC_INI_REG_PATH + nomeDSN_);
        }
        /// <summary>
        /// Creates the DSN named by Library.DSNUsuario with the default connection settings,
        /// returning the same way as CriarDSNPadrao.
        /// </summary>
        public static String CriarDSNporCNPJ()
        {
            return CriarDSNPadrao(PellaRexNet.Me.Library.DSNUsuario);
        }
        #endregion

        #region "ObterDSN"

        /// <summary>
        /// Remover um Dsn da Data Source.
        /// </summary>
        public static Boolean RemoverDSN(string nomeDSN_)
        {
            try
            {
                /* Máquina que utiliza Windows 7 ou superior, temos usar o Registro para HKCU */
                if (ExisteDSN(ODBC_INI_REG_PATH + nomeDSN_))
                    Registry.CurrentUser.DeleteSubKeyTree(ODBC_INI_REG_PATH + nomeDSN_);
                // The name value under ODBC Data Sources is removed separately; passing false to
                // DeleteValue means a value that is already gone raises no error.
                if (ExisteDSN($@"{ODBC_INI_REG_PATH}ODBC Data Sources", nomeDSN_))
                {
                    RegistryKey regKeyODBCSource = Registry.CurrentUser.CreateSubKey($@"{ODBC_INI_REG_PATH}ODBC Data Sources");
                    regKeyODBCSource.DeleteValue(nomeDSN_, false);
                }

                // Success is judged by re-reading both places, so true means neither the subkey
                // nor the name value remains, even if they never existed.
                if (!ExisteDSN(ODBC_INI_REG_PATH + nomeDSN_) && !ExisteDSN($@"{ODBC_INI_REG_PATH}ODBC Data Sources", nomeDSN_))
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Verificar DSN na máquina do cliente.
        /// </summary>
        public static Boolean ExisteDSNPadrao(String nomeDSN_)
        {
            // Only checks for the settings subkey, not for the entry under ODBC Data Sources.
            try
            {
                using RegistryKey chaveRegistro = Registry.CurrentUser.OpenSubKey(ODBC_INI_REG_PATH + nomeDSN_);
                if (chaveRegistro == null)
                    return false;
                else
                    return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Verificar se Dsn existe na máquina do cliente.
        /// </summary>
        /// <returns></returns>
        private static Boolean ExisteDSN(String chave_, string chavefinal_ = "")
        {
            try
            {
                using RegistryKey chaveRegistro = Registry.CurrentUser.OpenSubKey(chave_);
                // With a value name, the result says whether that value exists under the key; if
                // the key itself is missing, GetValue on the null reference throws and the catch
                // returns false.
                if (chavefinal_ != "")
                {
                    if (chaveRegistro.GetValue(chavefinal_) == null)
                        return false;
                    else
                        return true;
                }
                if (chaveRegistro == null)
                    return false;
                else
                    return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #endregion
    }
}
