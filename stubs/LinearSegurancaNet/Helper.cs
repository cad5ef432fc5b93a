// A small working replacement for the maker's Linear.Seguranca.Net.dll, for this project only.
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using System.Text.RegularExpressions;
using MySql.Data.MySqlClient;

namespace Linear.Seguranca.Net
{
    /// <summary>
    /// Library.Helper: connections and MariaDB user management. Members that return bool report
    /// a failure as false and write it to the error log; the void ones throw.
    /// </summary>
    public class Helper
    {
        /// <summary>An open connection with the application's login, or with usuario_/senha_ when given.</summary>
        public MySqlConnection InstanciaConexaoMySqlDataporParametro(string servidor_, string nomeBanco_, string portaBanco_,
            int app_ = -99, string usuario_ = null, string senha_ = null)
        {
            var login = string.IsNullOrEmpty(usuario_) ? Ambiente.Credenciais(app_) : (usuario_, senha_ ?? "");
            return Ambiente.Abrir(servidor_, portaBanco_, nomeBanco_, login);
        }

        /// <summary>Whether the database can be opened with the administrative login.</summary>
        public bool TestarConexaoporParametro(string servidor_, string nomeBanco_, string porta_, bool linearCloud_ = false, bool beltaroOs_ = false)
        {
            try
            {
                using (Ambiente.Abrir(servidor_, porta_, nomeBanco_, Ambiente.Admin())) return true;
            }
            catch (Exception ex) { Ambiente.Log(ex, nameof(TestarConexaoporParametro)); return false; }
        }

        /// <summary>Whether information_schema.schemata holds the database.</summary>
        public bool ExisteBancoDados(string servidor_, string nomeBanco_, string portaBanco_, bool linearCloud_ = false, bool beltaroOS_ = false)
        {
            try
            {
                using (var conexao = Ambiente.Abrir(servidor_, portaBanco_, null, Ambiente.Admin()))
                using (var cmd = new MySqlCommand("SELECT COUNT(*) FROM information_schema.schemata WHERE schema_name = @nome", conexao))
                {
                    cmd.Parameters.AddWithValue("@nome", nomeBanco_ ?? "");
                    return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
                }
            }
            catch (Exception ex) { Ambiente.Log(ex, nameof(ExisteBancoDados)); return false; }
        }

        /// <summary>
        /// Creates (or brings up to date) the applications' default user from the settings
        /// UsuarioPadrao/SenhaPadrao: 'usuario'@'%' with that password and ALL PRIVILEGES ON *.*.
        /// Nothing is done when the setting is absent or names the administrative login. The one
        /// default user serves every application, so app_ does not change what is done.
        /// </summary>
        public void CriarUsuariosPadrao(int app_ = -9999)
        {
            try
            {
                var padrao = Ambiente.Padrao();
                if (string.IsNullOrEmpty(padrao.Usuario) || padrao.Usuario == Ambiente.Admin().Usuario) return;
                using (var sessao = new Sessao())
                {
                    string conta = sessao.Conta(padrao.Usuario, "%");
                    string senha = sessao.Literal(padrao.Senha ?? "");
                    sessao.Executar($"CREATE USER IF NOT EXISTS {conta} IDENTIFIED BY {senha}");
                    sessao.Executar($"ALTER USER {conta} IDENTIFIED BY {senha}");
                    sessao.Executar($"GRANT ALL PRIVILEGES ON *.* TO {conta}");
                }
            }
            catch (Exception ex) { Ambiente.Log(ex, nameof(CriarUsuariosPadrao)); }
        }

        /// <summary>CREATE USER IF NOT EXISTS on each host (default '%'), then ConcederPrivilegio on the same hosts.</summary>
        public bool CriarUsuario(string usuario_, string senha_, string privilegios = null, string hosts_ = null,
            string tabelaEspecifica_ = null, string bancoDadosEspecifico = null)
        {
            try
            {
                var hosts = Lista(hosts_).DefaultIfEmpty("%").ToList();
                using (var sessao = new Sessao())
                    foreach (var host in hosts)
                        sessao.Executar($"CREATE USER IF NOT EXISTS {sessao.Conta(usuario_, host)} IDENTIFIED BY {sessao.Literal(senha_ ?? "")}");
                return ConcederPrivilegio(usuario_, string.Join(",", hosts), privilegios, tabelaEspecifica_, bancoDadosEspecifico);
            }
            catch (Exception ex) { Ambiente.Log(ex, nameof(CriarUsuario)); return false; }
        }

        /// <summary>
        /// GRANT tipoPrivilegio_ (default ALL PRIVILEGES) ON banco.tabela (defaults *.*; a table
        /// without a database is taken in the INI's database) to the user on each host (default:
        /// every host it exists on).
        /// </summary>
        public bool ConcederPrivilegio(string usuario_, string hosts_ = null, string tipoPrivilegio_ = null,
            string tabelaEspecifica_ = null, string bancoDadosEspecifico = null)
        {
            try
            {
                string privilegios = string.IsNullOrWhiteSpace(tipoPrivilegio_) ? "ALL PRIVILEGES" : tipoPrivilegio_.Trim();
                // Privileges are keywords and cannot be quoted, so only their plain words pass.
                if (!Regex.IsMatch(privilegios, @"^[A-Za-z_ ]+(,[A-Za-z_ ]+)*$"))
                    throw new ArgumentException("Privilégio inválido: " + privilegios);
                string banco = !string.IsNullOrEmpty(bancoDadosEspecifico) ? bancoDadosEspecifico
                    : !string.IsNullOrEmpty(tabelaEspecifica_) ? Ambiente.NomeBanco : "*";
                if (string.IsNullOrEmpty(banco)) throw new ArgumentException("Banco de dados não informado para a tabela " + tabelaEspecifica_);
                string alvo = Identificador(banco) + "." + Identificador(string.IsNullOrEmpty(tabelaEspecifica_) ? "*" : tabelaEspecifica_);

                using (var sessao = new Sessao())
                {
                    var hosts = Lista(hosts_).ToList();
                    if (hosts.Count == 0) hosts = sessao.Hosts(usuario_);
                    if (hosts.Count == 0) throw new InvalidOperationException("Usuário não existe: " + usuario_);
                    foreach (var host in hosts)
                        sessao.Executar($"GRANT {privilegios} ON {alvo} TO {sessao.Conta(usuario_, host)}");
                }
                return true;
            }
            catch (Exception ex) { Ambiente.Log(ex, nameof(ConcederPrivilegio)); return false; }
        }

        /// <summary>Whether mysql.user has the user (on host_, or on any host).</summary>
        public bool ExisteUsuario(string usuario_, string host_ = null)
        {
            try
            {
                using (var sessao = new Sessao())
                    return string.IsNullOrEmpty(host_) ? sessao.Hosts(usuario_).Count > 0 : sessao.Hosts(usuario_).Contains(host_, StringComparer.OrdinalIgnoreCase);
            }
            catch (Exception ex) { Ambiente.Log(ex, nameof(ExisteUsuario)); return false; }
        }

        /// <summary>DROP USER IF EXISTS on each host given, or on every host the user exists on.</summary>
        public void ExcluirUsuario(string usuario_, string hosts_ = null)
        {
            using (var sessao = new Sessao())
            {
                var hosts = Lista(hosts_).ToList();
                if (hosts.Count == 0) hosts = sessao.Hosts(usuario_);
                foreach (var host in hosts)
                    sessao.Executar($"DROP USER IF EXISTS {sessao.Conta(usuario_, host)}");
            }
        }

        /// <summary>ALTER USER ... IDENTIFIED BY on every host the user exists on; throws when it exists on none.</summary>
        public void AlterarSenhaUsuario(string usuario_, string novaSenha_)
        {
            using (var sessao = new Sessao())
            {
                var hosts = sessao.Hosts(usuario_);
                if (hosts.Count == 0) throw new InvalidOperationException("Usuário não existe: " + usuario_);
                foreach (var host in hosts)
                    sessao.Executar($"ALTER USER {sessao.Conta(usuario_, host)} IDENTIFIED BY {sessao.Literal(novaSenha_ ?? "")}");
            }
        }

        /// <summary>
        /// An open ADODB.Connection through the MySQL ODBC driver that Funcoes.RecuperaDriverODBC
        /// finds, with the application's login; null (and a log entry) when no driver is
        /// installed or it does not open.
        /// </summary>
        public ADODB.Connection InstanciaConexaoVB6(string servidor_, string nomeBanco_, string portaBanco_, int app_ = 0)
        {
            try
            {
                var driver = new Funcoes().RecuperaDriverODBC();
                if (!driver.Instalado) throw new InvalidOperationException("Driver ODBC do MySQL não instalado.");
                var builder = new OdbcConnectionStringBuilder { Driver = driver.Name };
                builder["Server"] = servidor_;
                builder["Port"] = portaBanco_;
                builder["Database"] = nomeBanco_;
                var login = Ambiente.Credenciais(app_);
                var conexao = new ADODB.Connection();
                conexao.Open(builder.ConnectionString, login.Usuario, login.Senha);
                return conexao;
            }
            catch (Exception ex) { Ambiente.Log(ex, nameof(InstanciaConexaoVB6)); return null; }
        }

        /// <summary>Appends the error to LogErro.txt (in AppPath, else beside this dll).</summary>
        public void SalvarLogErro(string numeroErro_, string descricao_, string modulo_, string rotina_, int linha_,
            string versao_ = null, string observacao_ = null, string starckTrace_ = null) =>
            Ambiente.Log(numeroErro_, descricao_, modulo_, rotina_, linha_, versao_, observacao_, starckTrace_);

        private static IEnumerable<string> Lista(string valores_) =>
            (valores_ ?? "").Split(',', ';').Select(h => h.Trim()).Where(h => h.Length > 0).Distinct(StringComparer.OrdinalIgnoreCase);

        private static string Identificador(string nome_) => nome_ == "*" ? "*" : "`" + nome_.Replace("`", "``") + "`";

        /// <summary>
        /// An administrative connection for account statements. MariaDB takes no parameters for
        /// account names and passwords, so those are written as string literals, escaped for the
        /// session's sql_mode.
        /// </summary>
        private sealed class Sessao : IDisposable
        {
            private readonly MySqlConnection _conexao = Ambiente.Abrir(null, null, null, Ambiente.Admin());
            private readonly bool _semBarraInvertida;

            public Sessao()
            {
                using (var cmd = new MySqlCommand("SELECT @@SESSION.sql_mode", _conexao))
                    _semBarraInvertida = Convert.ToString(cmd.ExecuteScalar()).Contains("NO_BACKSLASH_ESCAPES");
            }

            public string Literal(string valor_)
            {
                string texto = _semBarraInvertida ? valor_ : valor_.Replace("\\", "\\\\");
                return "'" + texto.Replace("'", "''") + "'";
            }

            public string Conta(string usuario_, string host_)
            {
                if (string.IsNullOrEmpty(usuario_)) throw new ArgumentException("Usuário não informado.");
                return Literal(usuario_) + "@" + Literal(host_);
            }

            public List<string> Hosts(string usuario_)
            {
                var hosts = new List<string>();
                using (var cmd = new MySqlCommand("SELECT Host FROM mysql.user WHERE User = @usuario", _conexao))
                {
                    cmd.Parameters.AddWithValue("@usuario", usuario_ ?? "");
                    using (var reader = cmd.ExecuteReader())
                        while (reader.Read()) hosts.Add(reader.GetString(0));
                }
                return hosts;
            }

            public void Executar(string sql_)
            {
                using (var cmd = new MySqlCommand(sql_, _conexao)) cmd.ExecuteNonQuery();
            }

            public void Dispose() => _conexao.Dispose();
        }
    }
}
