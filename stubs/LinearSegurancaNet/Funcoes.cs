// A small working replacement for the maker's Linear.Seguranca.Net.dll, for this project only.
// Its sign-in (LoginSistema, LoginDominioLinearMicrosoft) is not rebuilt: a plain stand-in that answers "not logged in".
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace Linear.Seguranca.Net
{
    /// <summary>What RecuperaKeysAppInt returns; the caller reads Usuario and Senha.</summary>
    public class ChavesApp
    {
        public string Usuario { get; set; }
        public string Senha { get; set; }
    }

    /// <summary>What RecuperaDriverODBC returns; the caller reads Name, Versao, Instalado and Driver.</summary>
    public class DriverOdbc
    {
        public string Name { get; set; } = "";
        public string Driver { get; set; } = "";
        public int Versao { get; set; }
        public bool Instalado { get; set; }
    }

    /// <summary>What LoginSistema returns; the caller reads LoginOk (and the codes only when it is true).</summary>
    public class Login
    {
        public bool LoginOk { get; set; }
    }

    /// <summary>Library.Funcoes: the application's login, ODBC drivers and installed programs, from the registry.</summary>
    public class Funcoes
    {
        private const string OdbcInst = @"SOFTWARE\ODBC\ODBCINST.INI\";

        /// <summary>
        /// The database login the application connects with (see Ambiente.Credenciais). No key
        /// is made up: when no login is set, Usuario and Senha are null.
        /// </summary>
        public ChavesApp RecuperaKeysAppInt(int app_)
        {
            try
            {
                var login = Ambiente.Credenciais(app_);
                return new ChavesApp { Usuario = login.Usuario, Senha = login.Senha };
            }
            catch (InvalidOperationException ex)
            {
                Ambiente.Log(ex, nameof(RecuperaKeysAppInt));
                return new ChavesApp();
            }
        }

        /// <summary>
        /// The MySQL ODBC driver listed in HKLM\SOFTWARE\ODBC\ODBCINST.INI\ODBC Drivers: the one
        /// whose major version is the INI's VersaoDriverOdbc, else the newest; Unicode before
        /// ANSI. Driver is the library path from the driver's own key. Instalado is false (and
        /// the rest empty) when none is listed.
        /// </summary>
        public DriverOdbc RecuperaDriverODBC()
        {
            using (var lista = Registry.LocalMachine.OpenSubKey(OdbcInst + "ODBC Drivers"))
            {
                var nome = (lista?.GetValueNames() ?? new string[0])
                    .Where(n => n.IndexOf("MySQL", StringComparison.OrdinalIgnoreCase) >= 0)
                    .OrderByDescending(n => Versao(n) == Ambiente.VersaoDriverOdbc)
                    .ThenByDescending(n => Version.TryParse(Versao(n, false), out var v) ? v : new Version(0, 0))
                    .ThenByDescending(n => n.IndexOf("Unicode", StringComparison.OrdinalIgnoreCase) >= 0)
                    .FirstOrDefault();
                if (nome == null) return new DriverOdbc();

                using (var chave = Registry.LocalMachine.OpenSubKey(OdbcInst + nome))
                    return new DriverOdbc
                    {
                        Name = nome,
                        Driver = Convert.ToString(chave?.GetValue("Driver")) ?? "",
                        Versao = int.TryParse(Versao(nome), out int maior) ? maior : 0,
                        Instalado = chave != null && string.Equals(Convert.ToString(lista.GetValue(nome)), "Installed", StringComparison.OrdinalIgnoreCase)
                    };
            }
        }

        /// <summary>
        /// Turns ODBC connection pooling on for a driver: CPTimeout = "60" (the ODBC default) in
        /// the key pathRegistro_ (HKLM unless it starts with a hive name), or in the key of the
        /// driver RecuperaDriverODBC finds when pathRegistro_ is empty.
        /// </summary>
        public void AtualizaPoolingOdbc(string pathRegistro_)
        {
            try
            {
                RegistryKey raiz = Registry.LocalMachine;
                string caminho = (pathRegistro_ ?? "").Trim().Trim('\\');
                if (caminho.Length == 0)
                {
                    var driver = RecuperaDriverODBC();
                    if (!driver.Instalado) return;
                    caminho = OdbcInst + driver.Name;
                }
                int barra = caminho.IndexOf('\\');
                switch ((barra < 0 ? caminho : caminho.Substring(0, barra)).ToUpperInvariant())
                {
                    case "HKEY_LOCAL_MACHINE": case "HKLM": caminho = caminho.Substring(barra + 1); break;
                    case "HKEY_CURRENT_USER": case "HKCU": raiz = Registry.CurrentUser; caminho = caminho.Substring(barra + 1); break;
                }
                using (var chave = raiz.CreateSubKey(caminho))
                    chave.SetValue("CPTimeout", "60");
            }
            catch (Exception ex) { Ambiente.Log(ex, nameof(AtualizaPoolingOdbc)); }
        }

        /// <summary>
        /// Whether "Programs and Features" lists the program: a DisplayName under the Uninstall
        /// keys (HKLM, its WOW6432Node and HKCU) containing the name, ignoring case.
        /// </summary>
        public bool VerificaAppInstalado(string nomeAppProgramasRecursos_)
        {
            if (string.IsNullOrWhiteSpace(nomeAppProgramasRecursos_)) return false;
            const string uninstall = @"Microsoft\Windows\CurrentVersion\Uninstall";
            var locais = new[]
            {
                (Registry.LocalMachine, @"SOFTWARE\" + uninstall),
                (Registry.LocalMachine, @"SOFTWARE\WOW6432Node\" + uninstall),
                (Registry.CurrentUser, @"SOFTWARE\" + uninstall)
            };
            foreach (var (raiz, caminho) in locais)
                using (var chave = raiz.OpenSubKey(caminho))
                    foreach (var sub in chave?.GetSubKeyNames() ?? new string[0])
                        using (var programa = chave.OpenSubKey(sub))
                            if (Convert.ToString(programa?.GetValue("DisplayName"))?.IndexOf(nomeAppProgramasRecursos_.Trim(), StringComparison.OrdinalIgnoreCase) >= 0)
                                return true;
            return false;
        }

        /// <summary>Sign-in stand-in: no user is signed in, so the caller's own not-logged-in branch runs.</summary>
        public Login LoginSistema(string nomeApp_, string pathExe_) => new Login { LoginOk = false };

        /// <summary>Sign-in stand-in: the machine is not signed in to the domain.</summary>
        public bool LoginDominioLinearMicrosoft() => false;

        /// <summary>"MySQL ODBC 8.0 Unicode Driver" gives "8" (or "8.0" with soMaior_ false).</summary>
        private static string Versao(string nome_, bool soMaior_ = true)
        {
            var m = Regex.Match(nome_, @"(\d+)\.(\d+)");
            return !m.Success ? "" : soMaior_ ? m.Groups[1].Value : m.Value;
        }
    }
}
