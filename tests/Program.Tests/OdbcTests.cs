/*
 * Checks the library's ODBC handling against the registry: creating, finding and removing DSNs,
 * finding the installed driver, and writing pooling timeouts. It also opens connections through
 * the VB6 bridge and runs a VB6 DLL method. The constructor only takes the fixture, so xUnit
 * starts the shared library and empties dados_teste_produto before any test runs. The two flags
 * record, when each test instance is built, whether the user ODBC key and the Wow6432Node key
 * already existed. Dispose then deletes only the trees the test's own writes created. It also
 * clears Repositorio.JetProvider and the cached driver list, so neither carries over into the next
 * test.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using PellaRex.Net;
using PellaRex.Net.Controller;
using PellaRex.Net.Modelos;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// ODBC DSNs in Mono's registry and the VB6/ADO bridge (through the ADODB stand-in), from
    /// PellaRex.Net started on MariaDB (PellaRexDadosFixture), with the ODBC driver that preparar.sh
    /// installs and records. What a test writes in the registry is removed.
    /// </summary>
    public class OdbcTests : IClassFixture<PellaRexDadosFixture>, IDisposable
    {
        private const string Odbc = @"SOFTWARE\ODBC";
        private const string OdbcInst = @"SOFTWARE\ODBC\ODBCINST.INI\";
        /// <summary>
        /// xUnit builds a new instance for every test, so this records the key's state before that
        /// test writes anything.
        /// </summary>
        private readonly bool _odbcUsuario = Registry.CurrentUser.OpenSubKey(Odbc) != null;
        private readonly bool _wow = Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node") != null;

        public OdbcTests(PellaRexDadosFixture fx) { }

        public void Dispose()
        {
            // Tests set JetProvider to choose the DSN name that CriarDSNporCNPJ and
            // InstanciaConexaoJetProvider use, so it is cleared before the next test.
            Repositorio.JetProvider = "";
            ZeraListaDrivers();
            if (!_odbcUsuario) Registry.CurrentUser.DeleteSubKeyTree(Odbc, false);
            if (!_wow) Registry.LocalMachine.DeleteSubKeyTree(@"Software\Wow6432Node", false);
        }

        /// <summary>
        /// The private static list is set to null through reflection, so the next driver lookup
        /// builds it again from the registry. If the field is renamed, GetField returns null and
        /// this line throws a NullReferenceException.
        /// </summary>
        private static void ZeraListaDrivers() =>
            typeof(mDriverOdbc).GetField("_listaDriver", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);

        [Fact]
        public void DsnCriadoEncontradoERemovido()
        {
            var lib = PellaRexNet.Me.Library;
            // Writes the DSN under the current user's ODBC.INI key. The assertions below read that
            // key back, but not the password.
            Assert.True(lib.CriarDSNParametros("OdbcTests_Dsn", "127.0.0.1", "velrivel_teste", "3306", "u", "p"));
            Assert.True(lib.ExisteDSN("OdbcTests_Dsn"));
            using (var chave = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ODBC\ODBC.INI\OdbcTests_Dsn"))
                Assert.Equal(new object[] { "127.0.0.1", "velrivel_teste", "3306", "u" },
                    new[] { chave.GetValue("Server"), chave.GetValue("Database"), chave.GetValue("Port"), chave.GetValue("Uid") });
            Assert.True(lib.RemoverDSN("OdbcTests_Dsn"));
            Assert.False(lib.ExisteDSN("OdbcTests_Dsn"));

            // CriarDSN returns the name it registered.
            Assert.Equal("OdbcTests_Padrao", lib.CriarDSN("OdbcTests_Padrao"));
            Repositorio.JetProvider = "OdbcTests_Cnpj"; // the INI's dsn key names DSNUsuario
            Assert.Equal("OdbcTests_Cnpj", lib.CriarDSNporCNPJ());
            Assert.True(lib.ExisteDSN("OdbcTests_Padrao") && lib.ExisteDSN("OdbcTests_Cnpj"));
            Assert.True(lib.RemoverDSN("OdbcTests_Padrao") && lib.RemoverDSN("OdbcTests_Cnpj"));
            // Removing a DSN also drops its entry from the "ODBC Data Sources" list, not only its
            // own key.
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ODBC\ODBC.INI\ODBC Data Sources").GetValue("OdbcTests_Cnpj"));
        }

        [Fact]
        public void DriverRegistradoEncontrado()
        {
            const string nome = "MySQL ODBC 8.0 Unicode Driver"; // Debian's MariaDB driver, as preparar.sh records it
            // An ANSI driver key is added under the base path for the OS bitness. The lookup below
            // must still report the Unicode driver.
            string ansi = (Environment.Is64BitOperatingSystem ? mDriverOdbc.PathBaseDriverOdbc64 : mDriverOdbc.PathBaseDriverOdbc32) + "MySQL ODBC 8.0 ANSI Driver";
            using (var chave = Registry.LocalMachine.CreateSubKey(ansi)) chave.SetValue("Driver", "/tmp/libmyodbc8a.so");
            // Without this reset, the lookup would reuse a list built before the key above
            // existed.
            ZeraListaDrivers();

            var driver = PellaRexNet.Me.Library.RecuperaDriverOdbc();
            Assert.Equal(new object[] { nome, 8, true, true }, new object[] { driver.Name, driver.Versao, driver.Instalado, System.IO.File.Exists(driver.Driver) });
            // Version 8 resolves to the Driver value written into the ANSI key. Version 5 has no
            // key, so its path is null.
            Assert.Equal("/tmp/libmyodbc8a.so", mDriverOdbc.RecuperaDriver(8).PathDriver);
            Assert.Null(mDriverOdbc.RecuperaDriver(5).PathDriver);

            PellaRexNet.Me.Library.AtualizaPoolingOdbc(""); // the driver found
            // A path given with the HKCU prefix writes the value under the current user instead of
            // the driver's key.
            PellaRexNet.Me.Library.AtualizaPoolingOdbc(@"HKCU\SOFTWARE\ODBC\OdbcTests");
            Assert.Equal("60", Registry.LocalMachine.OpenSubKey(OdbcInst + nome).GetValue("CPTimeout"));
            Assert.Equal("60", Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ODBC\OdbcTests").GetValue("CPTimeout"));
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\ODBC\OdbcTests");
            // Only the value is deleted, because the driver key itself belongs to the installed
            // driver.
            using (var chave = Registry.LocalMachine.OpenSubKey(OdbcInst + nome, true)) chave.DeleteValue("CPTimeout");
        }

        [Fact]
        public void PonteAdoVb6()
        {
            // This class's fixture emptied the table, so this is the only row each recordset
            // should see. That is why EOF follows one MoveNext.
            PellaRexNet.Me.Helper.ExecutaInstrucaoSQL("insert into dados_teste_produto (nome) values ('ponte')");
            Repositorio.JetProvider = "OdbcTests_Jet"; // the DSN that CriarDSNporCNPJ makes for InstanciaConexaoJetProvider
            // Both connections are opened before the DSN is removed. They are then used after the
            // removal.
            var conexoes = new[] { PellaRexNet.Me.Helper.InstanciaConexaoVB6App("127.0.0.1", "velrivel_teste", "3306"), PellaRexNet.Me.Helper.InstanciaConexaoJetProvider() };
            Assert.True(PellaRexNet.Me.Library.RemoverDSN("OdbcTests_Jet"));
            foreach (var conexao in conexoes)
            {
                var rs = HelperController.RecuperaRecordSet("select nome from dados_teste_produto", conexao);
                Assert.Equal("ponte", rs.Fields["nome"]);
                rs.MoveNext();
                Assert.True(rs.EOF);
                conexao.Close();
            }

            string texto = null;
            // Answers the message box with OK and captures its text while the method runs.
            using (MensagemBox.Responde(DialogResult.OK, t => texto = t))
                PellaRexNet.Me.Library.ExecutaMetodoDllVB6("OdbcTests.Classe", "Executar");
            Assert.Contains("ExecutaMetodoDllVB6", texto);
        }
    }
}
