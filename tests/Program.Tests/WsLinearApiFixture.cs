/*
 * Starts the WsLinearApi executable under mono once per run, waits until its status route answers,
 * and runs SQL against the database the service reads. Process state is static, so every instance
 * shares one process: Inicia returns early while it is alive, and Para stops it. Dispose does
 * nothing, so Encerra kills the process when the AppDomain unloads. Prepara is the per-class entry
 * point: it restarts the service if needed, rebuilds the container and resets the tables.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Xml.Linq;
using MySql.Data.MySqlClient;

namespace Program.Tests
{
    /// <summary>
    /// Runs the WsLinearApi stand-in (stubs/WsLinearApi) on 127.0.0.1, port from WSLINEARAPI_TEST_PORT
    /// (default 5193), and writes test rows into its MariaDB tables with the service's own setting.
    /// test.sh creates the database and user (setup.sh).
    /// </summary>
    public sealed class WsLinearApiFixture : IDisposable
    {
        public static readonly string Porta = Environment.GetEnvironmentVariable("WSLINEARAPI_TEST_PORT") ?? "5193";
        public string Rota => $"http://127.0.0.1:{Porta}/";
        /// <summary>
        /// Five levels up from the test output folder, then into the service's net48 build output,
        /// which serves as its working directory and holds the config read by Executa.
        /// </summary>
        private static readonly string Pasta = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "stubs", "WsLinearApi", "bin", "Debug", "net48"));
        // One service for the whole run, shared by every class that uses the fixture.
        private static Process _processo;

        public WsLinearApiFixture() => Inicia();

        public void Inicia()
        {
            // A live process is reused; one that has exited is started again.
            if (_processo != null && !_processo.HasExited) return;
            // Removing the handler first keeps repeated starts from registering Encerra twice.
            AppDomain.CurrentDomain.DomainUnload -= Encerra;
            AppDomain.CurrentDomain.DomainUnload += Encerra;
            var inicio = new ProcessStartInfo("mono", "WsLinearApi.exe --testes") { WorkingDirectory = Pasta, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            inicio.EnvironmentVariables["WSLINEARAPI_PORT"] = Porta;
            _processo = Process.Start(inicio);
            // Empty handlers drain the redirected streams so the service never blocks on a full
            // pipe.
            _processo.OutputDataReceived += (s, e) => { };
            _processo.ErrorDataReceived += (s, e) => { };
            _processo.BeginOutputReadLine();
            _processo.BeginErrorReadLine();
            // Up to 50 tries, each with a 2-second timeout and a 200 ms pause; an exception or a
            // non-success status counts as not ready, and after the last try the start fails.
            using (var http = new HttpClient { Timeout = TimeSpan.FromSeconds(2) })
                for (int i = 0; i < 50; i++)
                {
                    try { if (http.GetAsync(Rota + "api/etiqueta/StatusApi/False").Result.IsSuccessStatusCode) return; } catch { }
                    Thread.Sleep(200);
                }
            throw new Exception("WsLinearApi não respondeu em " + Rota);
        }

        public void Para()
        {
            if (_processo == null) return;
            // Waits for the exit before disposing so the next Inicia starts after the old process
            // has ended.
            if (!_processo.HasExited) { _processo.Kill(); _processo.WaitForExit(); }
            _processo.Dispose();
            _processo = null;
        }

        public void Executa(string sql, params object[] valores)
        {
            // Uses the WSLINEARAPI_DB variable if set, otherwise the same key from the service's
            // config; the config is read on every call and must hold that key even when the
            // variable is set, or First throws.
            var conexao = XDocument.Load(Path.Combine(Pasta, "WsLinearApi.exe.config")).Descendants("add").First(a => (string)a.Attribute("key") == "WSLINEARAPI_DB").Attribute("value").Value;
            using (var banco = new MySqlConnection(Environment.GetEnvironmentVariable("WSLINEARAPI_DB") ?? conexao))
            using (var comando = new MySqlCommand(sql, banco))
            {
                // Values bind as @p0, @p1 and so on, in argument order.
                for (int i = 0; i < valores.Length; i++) comando.Parameters.AddWithValue("@p" + i, valores[i]);
                banco.Open();
                comando.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Each ElriLia test class's start: the service running, ElriLia.Net's container made anew, the
        /// tables emptied and company 1 (with duasEmpresas also 2) in empresa.
        /// </summary>
        public void Prepara(bool duasEmpresas, params string[] tabelas)
        {
            Inicia();
            // Clearing first makes RegistrarDependencias register into a new container instead of
            // one left by another class.
            TaldaRo.Setup.Clear();
            ElriLia.Net.Setup.RegistrarDependencias();
            // empresa is emptied first, then each given table.
            foreach (var tabela in tabelas.Prepend("empresa"))
                Executa("delete from " + tabela);
            Executa("insert into empresa (emp_codigo, emp_razao, emp_cgc) values (1, 'Loja Centro', '11222333000181')" + (duasEmpresas ? ", (2, 'Loja Norte', '11444777000161')" : ""));
        }

        private static void Encerra(object sender, EventArgs e)
        {
            // Only kills; Para is the path that also waits and disposes.
            if (_processo != null && !_processo.HasExited) _processo.Kill();
        }

        public void Dispose() { }
    }
}
