/*
 * A static facade that forwards user and privilege management, database existence and connection
 * checks, connection creation, ODBC settings and error logging to the Helper and Funcoes members
 * of Repositorio.LinearSegurancaNet. Most methods are plain pass-throughs. A few fill in defaults
 * from Repositorio (current application, server, port) or copy a returned object into an mGlobal
 * before handing it back. The class keeps no state of its own, so calls can be made in any order.
 * The MySQL connection methods return null rather than a closed connection, so callers must check
 * for null.
 */
using System;
using System.Data;
using System.Windows.Forms;
using PellaRex.Net.Modelos;

namespace PellaRex.Net.ClassesInternas
{
    internal class InternalLinearSeguranca
    {
        public static bool VerificaAppInstalado(string nomeAppProgramasRecursos_)
        {
            return Repositorio.LinearSegurancaNet.Funcoes.VerificaAppInstalado(nomeAppProgramasRecursos_);
        }

        public static void AtualizarSenha(string usuario_, string novaSenha_)
        {
            Repositorio.LinearSegurancaNet.Helper.AlterarSenhaUsuario(usuario_, novaSenha_);
        }

        /// <summary>
        /// When hosts_ is omitted, null is forwarded unchanged, so the Helper decides what an
        /// absent host list means.
        /// </summary>
        public static void ExcluirUsuario(string usuario_, string hosts_ = null)
        {
            Repositorio.LinearSegurancaNet.Helper.ExcluirUsuario(usuario_, hosts_);
        }

        /// <summary>
        /// All optional arguments default to null and reach the Helper as null; the bool result is
        /// whatever the Helper reports.
        /// </summary>
        public static bool CriarUsuario(string usuario_, string senha_, string privilegios = null,
            string hosts_ = null, string tabelaEspecifica_ = null, string bancoDadosEspecifico = null)
        {
            return Repositorio.LinearSegurancaNet.Helper.CriarUsuario(usuario_, senha_, privilegios, hosts_, tabelaEspecifica_, bancoDadosEspecifico);
        }

        public static bool ConcederPrivilegio(string usuario_, string hosts_ = null,
            string tipoPrivilegio_ = null, string tabelaEspecifica_ = null, string bancoDadosEspecifico = null)
        {
            return Repositorio.LinearSegurancaNet.Helper.ConcederPrivilegio(usuario_, hosts_, tipoPrivilegio_,
                tabelaEspecifica_, bancoDadosEspecifico);
        }

        public static bool ExisteUsuario(string usuario_, string host_ = null)
        {
            return Repositorio.LinearSegurancaNet.Helper.ExisteUsuario(usuario_, host_);
        }

        public static bool ExisteBancoDados(string servidor_, string nomeBanco_, string portaBanco_, bool linearCloud_,
            bool beltaroOS_)
        {
            return Repositorio.LinearSegurancaNet.Helper.ExisteBancoDados(servidor_, nomeBanco_, portaBanco_,
                linearCloud_, beltaroOS_);
        }

        public static bool TestarConexaoPorParametro(string provider_, string nomeBanco_, string porta_,
            bool linearCloud_, bool beltaroOs_ = false)
        {
            return Repositorio.LinearSegurancaNet.Helper.TestarConexaoporParametro(provider_, nomeBanco_, porta_,
                linearCloud_, beltaroOs_);
        }

        /// <summary>
        ///     Consome a instância de adodb.connection da linear security a partir de parâmetros específicos
        /// </summary>
        public static ADODB.Connection InstanciaConexaoVB6(string servidor_, string nomeBanco_, string portaBanco_,
            Enums.Aplicacao app_ = Enums.Aplicacao.VelriVel)
        {
            // The Aplicacao enum is passed to the Helper as its underlying int value.
            return Repositorio.LinearSegurancaNet.Helper.InstanciaConexaoVB6(servidor_, nomeBanco_, portaBanco_, (int) app_);
        }

        /// <summary>
        ///     Oferece a chave e IV do serviço que armazena as configurações/conexões das aplicações linear
        /// </summary>
        public static mGlobal RecuperaKeysApp(Enums.Aplicacao app_ = Enums.Aplicacao.Null)
        {
            // A Null application means the caller did not choose one, so the current application
            // held in Repositorio.AppCorrente is used instead.
            if (app_.Equals(Enums.Aplicacao.Null))
                app_ = Repositorio.AppCorrente;

            mGlobal mgKeys = new mGlobal();

            // The result is dynamic, so Usuario and Senha are looked up at run time; if the
            // returned object lacks either member, a RuntimeBinderException is thrown here.
            dynamic keys =
                Repositorio.LinearSegurancaNet.Funcoes.RecuperaKeysAppInt((int) app_);

            // The two returned values travel to the caller in mGlobal's Usuario and Senha
            // properties.
            mgKeys.Usuario = keys.Usuario;
            mgKeys.Senha = keys.Senha;

            return mgKeys;
        }

        public static void AtualizarUsuariosPadrao()
        {
            Repositorio.LinearSegurancaNet.Helper.CriarUsuariosPadrao();
        }

        public static void AtualizaPoolingOdbc(string pathRegistro_)
        {
            Repositorio.LinearSegurancaNet.Funcoes.AtualizaPoolingOdbc(pathRegistro_);
        }

        public static mGlobal RecuperaDriverOdbc()
        {
            var driverOdbc = Repositorio.LinearSegurancaNet.Funcoes.RecuperaDriverODBC();

            // Only these four properties are copied from the returned driver object into the
            // mGlobal.
            mGlobal mgDriverOdbc = new mGlobal
            {
                Name = driverOdbc.Name,
                Versao = driverOdbc.Versao,
                Instalado = driverOdbc.Instalado,
                Driver = driverOdbc.Driver
            };

            return mgDriverOdbc;
        }

        /// <summary>
        /// Unlike AtualizarUsuariosPadrao, this form takes the application as a raw int and passes
        /// it straight to the Helper.
        /// </summary>
        public static void CriarUsuariosPadrao(int app_)
        {
            Repositorio.LinearSegurancaNet.Helper.CriarUsuariosPadrao(app_);
        }

        public static IDbConnection InstanciaConexaoMySqlDataIni(
            Enums.BancoConexao bancoConexao_ = Enums.BancoConexao.velrivel, Enums.Aplicacao app_ = Enums.Aplicacao.Null)
        {
            // A Null application falls back to InternoAdminLinear here, not to
            // Repositorio.AppCorrente as RecuperaKeysApp does.
            if (app_.Equals(Enums.Aplicacao.Null))
                app_ = Enums.Aplicacao.InternoAdminLinear;

            // Server and port always come from Repositorio; only the database name depends on
            // bancoConexao_, which is resolved by RecuperaNomeBancoCorrente.
            return InstanciaConexaoMySqlDataporParametro(Repositorio.Servidor, PellaRexNet.Me.Library.RecuperaNomeBancoCorrente(bancoConexao_),
                Repositorio.PortaBanco, app_);
        }

        /// <summary>
        /// This is the only instance method in the class, so an object must be created to call it;
        /// otherwise it matches the static TestarConexaoPorParametro.
        /// </summary>
        public bool TestarConexaoporParametro(string servidor_, string nomeBanco_, string porta_, bool linearCloud_,
            bool bBeltaroOs_ = false)
        {
            return Repositorio.LinearSegurancaNet.Helper.TestarConexaoporParametro(servidor_, nomeBanco_, porta_,
                linearCloud_, bBeltaroOs_);
        }

        public static IDbConnection InstanciaConexaoMySqlDataporParametro(string servidor_, string nomeBanco_,
            string portaBanco_, Enums.Aplicacao app_ = Enums.Aplicacao.InternoAdminLinear, string usuario_ = null,
            string senha_ = null)
        {
            IDbConnection dbConnection = null;

            try
            {
                dbConnection =
                    Repositorio.LinearSegurancaNet.Helper.InstanciaConexaoMySqlDataporParametro(servidor_, nomeBanco_,
                        portaBanco_, (int) app_, usuario_, senha_);

                // A connection that comes back but is not Open is dropped, so callers see null
                // rather than a closed connection.
                if (dbConnection != null && dbConnection.State != ConnectionState.Open)
                    dbConnection = null;
            }
            catch (Exception ex)
            {
                // The message records server, database, port and application, but not the user or
                // password arguments.
                string mensagem =
                    string.Format(
                        "Servidor: {0}|Banco: {1}|Porta: {2}|App: {3}\nVerifique o arquivo de configurações da conexão/permissões de usuário do banco de dados.",
                        servidor_, nomeBanco_, portaBanco_, app_);

                // The exception goes to TrataErro together with the current method and the
                // message; if the Helper call threw, dbConnection is still null when it is
                // returned.
                PellaRexNet.Me.Library.TrataErro(ex, System.Reflection.MethodBase.GetCurrentMethod(), mensagem);
            }

            return dbConnection;
        }

        public static void SalvarLogErro(string numeroErro_, string descricao_, string modulo_, string rotina_,
            int linha_, string versao_ = null, string observacao_ = null, string starckTrace_ = null)
        {
            // Every argument, including the optional ones left null, is passed to the Helper
            // unchanged.
            Repositorio.LinearSegurancaNet.Helper.SalvarLogErro(numeroErro_, descricao_, modulo_, rotina_, linha_,
                versao_, observacao_, starckTrace_);
        }
    }
}
