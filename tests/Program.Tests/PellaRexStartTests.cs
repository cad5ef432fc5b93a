/*
 * Runs PellaRex.Net's start against a local MariaDB and checks the state and message boxes that
 * result. Each test gets its own temporary folder, and a RespostaAutomatica that answers and
 * records every box. The constructor clears the loaded security library so one test's load does
 * not carry into the next. EscreveIni writes a VelriVel.ini for a chosen database and library
 * folder. Iniciar then finds the INI's folder, sets the current application, validates the INI and
 * calls Start only when validation passes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PellaRex.Net;
using Xunit;
using static PellaRex.Net.Enums;
using Timer = System.Windows.Forms.Timer;

namespace Program.Tests
{
    /// <summary>
    /// PellaRex.Net's start as the README's example runs it, against the local MariaDB: test.sh makes
    /// the database velrivel_teste (002_PellaRexNet/sql) and the security library's logins from its
    /// settings (LINEAR_SEGURANCA_*), and the build puts the library in RepositorioDLL/LinearNet/ here.
    /// Every message box the code shows is answered from a timer, and its text kept.
    /// </summary>
    public class PellaRexStartTests : IDisposable
    {
        /// <summary>
        /// Tests that must fail to load the library write _pasta as RepositorioDLL instead of this
        /// folder.
        /// </summary>
        private static readonly string RepositorioDLL = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RepositorioDLL");
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh, uniquely named
        /// folder and never reads another test's INI.
        /// </summary>
        private readonly string _pasta = Path.Combine(Path.GetTempPath(), "pellarex_start_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Answering begins as soon as the instance is built. Questions get No, so the missing-INI
        /// question leaves no file behind.
        /// </summary>
        private readonly RespostaAutomatica _respostas = new RespostaAutomatica();
        private List<string> _mensagens => _respostas.Mensagens;

        public PellaRexStartTests()
        {
            Directory.CreateDirectory(_pasta);
            Repositorio.LinearSegurancaNet = null; // Start keeps the library it loaded; each test starts without it
        }

        public void Dispose()
        {
            // The timer stops before the folder is deleted. The recursive delete also removes the
            // bin subfolder and the INI.
            _respostas.Dispose();
            Directory.Delete(_pasta, true);
        }

        /// <summary>The README's example.</summary>
        internal static void Iniciar(string pastaInicial)
        {
            // When the lookup gives null, the starting folder itself is validated, so the
            // missing-INI message names that folder.
            string pasta = PellaRexNet.Me.RecuperaDiretorioArquivoIni(pastaInicial) ?? pastaInicial;
            PellaRexNet.Me.VelriVelIni.AppCorrente = Aplicacao.VelriVel;
            if (PellaRexNet.Me.ValidaVelriVelIni(pasta))
                PellaRexNet.Me.Start(Aplicacao.VelriVel, pasta);
        }

        /// <summary>The README's example from a VelriVel.ini written in pasta for the local MariaDB velrivel_teste (with any further keys).</summary>
        internal static void IniciarNoBancoDeTeste(string pasta, params string[] chaves)
        {
            Directory.CreateDirectory(pasta);
            EscreveIni(pasta, "velrivel_teste", RepositorioDLL, chaves);
            // This static helper does not go through the constructor, so it clears the library
            // itself.
            Repositorio.LinearSegurancaNet = null;
            Iniciar(pasta);
        }

        /// <summary>
        /// The extra keys come after the fixed lines, so they land inside [Settings].
        /// </summary>
        private static void EscreveIni(string pasta, string nomeBanco, string repositorioDll, params string[] chaves) =>
            File.WriteAllLines(Path.Combine(pasta, "VelriVel.ini"), new[]
            {
                "[Settings]", "provider=127.0.0.1", "nomebanco=" + nomeBanco, "porta=3306", "RepositorioDLL=" + repositorioDll
            }.Concat(chaves));

        [Fact]
        public void StartComIniDoBancoLocalCarregaBibliotecaEConecta()
        {
            EscreveIni(_pasta, "velrivel_teste", RepositorioDLL);
            // The INI stays in _pasta while the start begins in the bin subfolder below it.
            Iniciar(Directory.CreateDirectory(Path.Combine(_pasta, "bin")).FullName); // the INI is found one folder up

            Assert.Empty(_mensagens);
            Assert.NotNull(PellaRexNet.Me.LinearSegurancaNet);
            Assert.True(PellaRexNet.Me.Helper.TestarConexaoBanco());
            var ini = PellaRexNet.Me.VelriVelIni;
            Assert.Equal(("127.0.0.1", "velrivel_teste", "3306"), (ini.Servidor, ini.NomeBanco, ini.PortaBanco));
            Assert.Equal(Path.Combine(_pasta, "VelriVel.ini"), ini.ArquivoIni);
            // The INI's RepositorioDLL value comes back with a trailing separator added.
            Assert.Equal(RepositorioDLL + Path.DirectorySeparatorChar, Repositorio.RepositorioDLL);
            Assert.Equal(Path.Combine(RepositorioDLL, "Relatorios") + Path.DirectorySeparatorChar, ini.CaminhoRel);
            Assert.Equal("NAO", PellaRexNet.Me.Library.RecuperaChaveIni(ini.ArquivoIni, "GERARLOGS")); // defaults written
            // CaminhoMonitor defaults to the INI's folder, again with a trailing separator.
            Assert.Equal(_pasta + Path.DirectorySeparatorChar, PellaRexNet.Me.Library.RecuperaChaveIni(ini.ArquivoIni, "CaminhoMonitor"));
        }

        [Fact]
        public void CodigoUsuarioDeOutroUsuarioLeSeuNomeESigla()
        {
            IniciarNoBancoDeTeste(_pasta);
            var h = PellaRexNet.Me.Helper;
            var ini = PellaRexNet.Me.VelriVelIni;
            // PellaRexNet.Me is shared by every test, so the current code is restored in the
            // finally block.
            int usuario = ini.CodigoUsuario;
            // Rows left behind by an interrupted run are removed first, so the insert below does
            // not clash with them.
            h.ExecutaInstrucaoSQL("delete from usuario where us_cod in (7101, 7102)");
            h.ExecutaInstrucaoSQL("insert into usuario (us_cod, us_nome, us_sigla) values (7101, 'Ana Lima', 'ANA'), (7102, 'Bruno Reis', 'BRU')");
            try
            {
                // Setting only the code is expected to load the name and initials from the usuario
                // table.
                ini.CodigoUsuario = 7101;
                Assert.Equal(("Ana Lima", "ANA"), (ini.NomeUsuario, ini.SiglaUsuario));
                ini.CodigoUsuario = 7102;
                Assert.Equal(("Bruno Reis", "BRU"), (ini.NomeUsuario, ini.SiglaUsuario));
            }
            finally
            {
                ini.CodigoUsuario = usuario;
                h.ExecutaInstrucaoSQL("delete from usuario where us_cod in (7101, 7102)");
            }
        }

        [Fact]
        public void StartSemIniParaComAMensagemDoCodigo()
        {
            Iniciar(_pasta);

            // The question is the only box shown, and its line break is "\n" rather than
            // Environment.NewLine. Answering No leaves no INI and no library.
            Assert.Equal(new[] { $"Arquivo VelriVel.ini não localizado no diretório: ('{_pasta}{Path.DirectorySeparatorChar}').\nDeseja criar agora?" }, _mensagens);
            Assert.False(File.Exists(Path.Combine(_pasta, "VelriVel.ini")));
            Assert.Null(PellaRexNet.Me.LinearSegurancaNet);
        }

        [Fact]
        public void StartSemBibliotecaNoRepositorioDLLParaComAMensagemDoCodigo()
        {
            EscreveIni(_pasta, "velrivel_teste", _pasta);
            Iniciar(_pasta); // ValidaVelriVelIni refuses the INI
            PellaRexNet.Me.Start(Aplicacao.VelriVel, _pasta); // and Start alone stops too

            Assert.Equal(new[]
            {
                "No caminho informado para RepositorioDLL não existe o arquivo Linear.Seguranca.Net.dll, verifique o arquivo de configuração (INI). \nDeseja ajustar agora?",
                $"Atenção!!!{Environment.NewLine}A Linear.Seguranca.Net.dll não foi encontrado no local: {_pasta}{Path.DirectorySeparatorChar}, verifique a chave: RepositorioDLL do arquivo VelriVel.ini"
            }, _mensagens);
            Assert.Null(PellaRexNet.Me.LinearSegurancaNet);
        }

        [Fact]
        public void StartSemBancoDeDadosPara()
        {
            EscreveIni(_pasta, "velrivel_teste_inexistente", RepositorioDLL);
            Iniciar(_pasta);

            Assert.Empty(_mensagens); // the code has no message of its own here: Start returns when ExisteBancoDados is false
            Assert.NotNull(PellaRexNet.Me.LinearSegurancaNet);
            // The library loaded and the server answers, but the database named in the INI does
            // not exist, so the connection test fails.
            Assert.False(PellaRexNet.Me.Helper.TestarConexaoBanco());
        }
    }
}
