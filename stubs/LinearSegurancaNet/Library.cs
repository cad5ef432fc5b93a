// A small working replacement for the maker's Linear.Seguranca.Net.dll, for this project only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using MySql.Data.MySqlClient;

namespace Linear.Seguranca.Net
{
    /// <summary>
    /// The type PellaRex.Net creates from RepositorioDLL\LinearNet\Linear.Seguranca.Net.dll and
    /// calls through dynamic: StartVelriVelIni right after loading, then Helper.X and Funcoes.X.
    /// </summary>
    public class Library
    {
        public Helper Helper { get; } = new Helper();
        public Funcoes Funcoes { get; } = new Funcoes();

        /// <summary>
        /// Takes Repositorio.AppPath (the folder of VelriVel.ini) and reads from its [Settings]
        /// the server, port, database and ODBC driver version that the members without those
        /// arguments (user management, CriarUsuariosPadrao) work on.
        /// </summary>
        public void StartVelriVelIni(string appPath_) => Ambiente.LerIni(appPath_);
    }

    /// <summary>Settings, the INI values, connections and the error log shared by Helper and Funcoes.</summary>
    internal static class Ambiente
    {
        public static string AppPath, Servidor, Porta, NomeBanco, VersaoDriverOdbc;
        private static string _ultimoServidor, _ultimaPorta;

        /// <summary>Backslash paths from the Windows-minded callers, made usable where '/' is the separator.</summary>
        public static string Local(string path_) =>
            Path.DirectorySeparatorChar == '/' && path_ != null ? path_.Replace('\\', '/') : path_;

        public static void LerIni(string appPath_)
        {
            AppPath = Local(appPath_);
            Servidor = Porta = NomeBanco = VersaoDriverOdbc = null;
            if (string.IsNullOrEmpty(AppPath) || !Directory.Exists(AppPath)) return;
            string arquivo = Directory.GetFiles(AppPath)
                .FirstOrDefault(f => string.Equals(Path.GetFileName(f), "VelriVel.ini", StringComparison.OrdinalIgnoreCase));
            if (arquivo == null) return;

            bool naSecao = false;
            var valores = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var linha in File.ReadAllLines(arquivo, Encoding.Default).Select(l => l.Trim()))
            {
                if (linha.StartsWith("[") && linha.EndsWith("]"))
                    naSecao = linha.Substring(1, linha.Length - 2).Trim().Equals("Settings", StringComparison.OrdinalIgnoreCase);
                else if (naSecao && linha.IndexOf('=') > 0)
                    valores[linha.Substring(0, linha.IndexOf('=')).Trim()] = linha.Substring(linha.IndexOf('=') + 1).Trim();
            }
            valores.TryGetValue("provider", out Servidor);
            valores.TryGetValue("porta", out Porta);
            valores.TryGetValue("nomebanco", out NomeBanco);
            valores.TryGetValue("VersaoDriverOdbc", out VersaoDriverOdbc);
        }

        /// <summary>
        /// A setting: the environment variable first, then appSettings key in
        /// Linear.Seguranca.Net.dll.config beside this dll. Null when neither has it.
        /// </summary>
        public static string Setting(string chave_, string variavel_)
        {
            string valor = Environment.GetEnvironmentVariable(variavel_);
            if (!string.IsNullOrEmpty(valor)) return valor;
            string config = typeof(Ambiente).Assembly.Location + ".config";
            if (!File.Exists(config)) return null;
            return XDocument.Load(config).Descendants("appSettings").Elements("add")
                .Where(e => (string) e.Attribute("key") == chave_)
                .Select(e => (string) e.Attribute("value")).LastOrDefault();
        }

        /// <summary>The administrative login: connections, tests and user management.</summary>
        public static (string Usuario, string Senha) Admin()
        {
            string usuario = Setting("Usuario", "LINEAR_SEGURANCA_USUARIO");
            if (string.IsNullOrEmpty(usuario))
                throw new InvalidOperationException("Linear.Seguranca.Net: credenciais não configuradas (appSettings Usuario/Senha em Linear.Seguranca.Net.dll.config ou LINEAR_SEGURANCA_USUARIO/LINEAR_SEGURANCA_SENHA).");
            return (usuario, Setting("Senha", "LINEAR_SEGURANCA_SENHA") ?? "");
        }

        /// <summary>The applications' default database user (UsuarioPadrao/SenhaPadrao), or nulls when not set.</summary>
        public static (string Usuario, string Senha) Padrao() =>
            (Setting("UsuarioPadrao", "LINEAR_SEGURANCA_USUARIO_PADRAO"), Setting("SenhaPadrao", "LINEAR_SEGURANCA_SENHA_PADRAO"));

        /// <summary>
        /// The login an application connects with: the internal ones (InternoAdminLinear -99,
        /// InternoRoot -1, Null -9999) use the administrative login; the others the default user
        /// when it is set, else the administrative login.
        /// </summary>
        public static (string Usuario, string Senha) Credenciais(int app_)
        {
            var padrao = Padrao();
            bool interno = app_ == -99 || app_ == -1 || app_ == -9999;
            return !interno && !string.IsNullOrEmpty(padrao.Usuario) ? (padrao.Usuario, padrao.Senha ?? "") : Admin();
        }

        /// <summary>
        /// An open MySql.Data connection (SslMode=None). Without a server (the account members)
        /// it goes to the INI's server and port, else to the last ones that opened, else
        /// 127.0.0.1:3306.
        /// </summary>
        public static MySqlConnection Abrir(string servidor_, string porta_, string banco_, (string Usuario, string Senha) login_)
        {
            if (string.IsNullOrEmpty(servidor_))
            {
                bool ini = !string.IsNullOrEmpty(Servidor);
                servidor_ = ini ? Servidor : _ultimoServidor ?? "127.0.0.1";
                porta_ = ini ? Porta : _ultimaPorta;
            }
            var builder = new MySqlConnectionStringBuilder
            {
                Server = servidor_,
                UserID = login_.Usuario,
                Password = login_.Senha,
                SslMode = MySqlSslMode.Disabled
            };
            if (uint.TryParse(porta_, out uint porta) && porta > 0) builder.Port = porta;
            if (!string.IsNullOrEmpty(banco_)) builder.Database = banco_;
            var conexao = new MySqlConnection(builder.ConnectionString);
            try { conexao.Open(); }
            catch { conexao.Dispose(); throw; }
            (_ultimoServidor, _ultimaPorta) = (servidor_, porta_);
            return conexao;
        }

        /// <summary>The error log: LogErro.txt in AppPath, or beside this dll before StartVelriVelIni.</summary>
        public static string ArquivoLog =>
            Path.Combine(!string.IsNullOrEmpty(AppPath) && Directory.Exists(AppPath) ? AppPath
                : Path.GetDirectoryName(typeof(Ambiente).Assembly.Location), "LogErro.txt");

        public static void Log(string numeroErro_, string descricao_, string modulo_, string rotina_, int linha_,
            string versao_ = null, string observacao_ = null, string stackTrace_ = null)
        {
            var sb = new StringBuilder();
            sb.AppendLine($"[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] Erro: {numeroErro_} | Módulo: {modulo_} | Rotina: {rotina_} | Linha: {linha_} | Versão: {versao_}");
            sb.AppendLine("Descrição: " + descricao_);
            if (!string.IsNullOrEmpty(observacao_)) sb.AppendLine("Observação: " + observacao_);
            if (!string.IsNullOrEmpty(stackTrace_)) sb.AppendLine("StackTrace: " + stackTrace_);
            sb.AppendLine(new string('-', 60));
            try { File.AppendAllText(ArquivoLog, sb.ToString(), new UTF8Encoding(false)); }
            catch (Exception) { /* a log that cannot be written must not break the caller */ }
        }

        public static void Log(Exception ex_, string rotina_) =>
            Log(ex_.HResult.ToString(), ex_.Message, "Linear.Seguranca.Net", rotina_, 0, null, null, ex_.StackTrace);
    }
}
