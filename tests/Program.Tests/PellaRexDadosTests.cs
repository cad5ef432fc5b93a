/*
 * Tests the library's data layer against the MariaDB test database. PellaRexDadosFixture starts
 * the library once per test class in a temporary folder, rebuilds the container, and creates and
 * empties dados_teste_produto. Every test then works through the shared PellaRexNet.Me singleton.
 * Escalar reads straight through MySqlClient, so assertions compare against the database rather
 * than against the helper being tested. Conta and Insere wrap the helper's count and insert.
 * RespostaAutomatica collects the texts of message boxes raised during a test, so tests assert
 * exactly which messages appeared. Tests share the table, so they filter by the ids they insert
 * instead of counting whole tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using PellaRex.Net;
using PellaRex.Net.Controller;
using PellaRex.Net.Modelos;
using Xunit;
using static PellaRex.Net.Enums;
using Timer = System.Windows.Forms.Timer;

namespace Program.Tests
{
    /// <summary>A model of the test's own table dados_teste_produto (made by the fixture through Me.Helper).</summary>
    public class DadosProduto : BaseModel
    {
        /// <summary>
        /// NomeEntidade names the table the model maps to. xModuloAuditoria is the module written
        /// into the auditoria rows that the Map test reads back with modulo = 'DadosTeste'.
        /// </summary>
        public DadosProduto() { NomeEntidade = "dados_teste_produto"; xModuloAuditoria = "DadosTeste"; }
        public string Nome { get; set; }
        public decimal Valor { get; set; }
    }

    /// <summary>
    /// Has no members of its own; all behaviour comes from the generic base for DadosProduto.
    /// </summary>
    public class DadosProdutoService : ServiceController<DadosProduto> { }

    /// <summary>
    /// Stored as its integer value: Inativo is read back from the situacao column as 2.
    /// </summary>
    public enum DadosSituacao { Ativo = 1, Inativo = 2 }

    /// <summary>A model of the test's own table dados_teste_tipos: a column for each kind of value the map writes and the Dal reads.</summary>
    public class DadosTipos : BaseModel
    {
        /// <summary>
        /// This table is created by ServiceControllerGravaELeTiposNaoTextuais, not by the fixture.
        /// </summary>
        public DadosTipos() { NomeEntidade = "dados_teste_tipos"; }
        public short Quantidade { get; set; }
        public DadosSituacao Situacao { get; set; }
        public char Letra { get; set; }
        public Guid Chave { get; set; }
        public DateTime Marcado { get; set; }
        public int? Opcional { get; set; }
        public byte[] Anexo { get; set; }
    }

    public class DadosTiposService : ServiceController<DadosTipos> { }

    /// <summary>
    /// Starts PellaRex.Net once as the README's example does (PellaRexStartTests.Iniciar), on a VelriVel.ini
    /// pointing at the local MariaDB velrivel_teste, with the container set up for DalSQLite.
    /// </summary>
    public class PellaRexDadosFixture : IDisposable
    {
        /// <summary>
        /// A new Guid per fixture instance keeps each class's folder apart. Dispose deletes it with
        /// everything tests wrote there.
        /// </summary>
        public readonly string Pasta = Path.Combine(Path.GetTempPath(), "pellarex_dados_" + Guid.NewGuid().ToString("N"));

        public PellaRexDadosFixture()
        {
            // "LogORM=SIM" switches ORM logging on, which the log_orm check in the Map test relies
            // on. Dispose switches it off again.
            PellaRexStartTests.IniciarNoBancoDeTeste(Pasta, "LogORM=SIM");
            // The container is cleared, created and filled in this order before Me.Helper is first
            // used below.
            TaldaRo.Setup.Clear();
            PellaRex.Net.Setup.InstanciaContainer();
            PellaRex.Net.Setup.InjetarDependencias();
            var h = PellaRexNet.Me.Helper;
            // "if not exists" keeps a table left by an earlier run. The next line then empties it,
            // using "where id > 0" because the helper refuses a delete without where.
            h.ExecutaInstrucaoSQL("create table if not exists dados_teste_produto (id int not null auto_increment primary key, nome varchar(50) null, valor decimal(10,2) not null default 0)");
            h.ExecutaInstrucaoSQL("delete from dados_teste_produto where id > 0");
        }

        public void Dispose()
        {
            // Repositorio.LogORM is static, so it is reset to keep later fixtures from logging.
            Repositorio.LogORM = false;
            Directory.Delete(Pasta, true);
        }
    }

    public class PellaRexDadosTests : IClassFixture<PellaRexDadosFixture>, IDisposable
    {
        private readonly PellaRexDadosFixture _fx;
        /// <summary>
        /// A new collector per test instance; Dispose releases it after each test.
        /// </summary>
        private readonly RespostaAutomatica _respostas = new RespostaAutomatica();
        private List<string> _mensagens => _respostas.Mensagens;

        public PellaRexDadosTests(PellaRexDadosFixture fx)
        {
            _fx = fx;
        }

        public void Dispose() => _respostas.Dispose();

        private static object Escalar(string sql, params (string, object)[] parametros)
        {
            // The cast throws if the helper returns a connection of another type. ExecuteScalar
            // needs the returned connection to be open already.
            using (var conn = (MySqlConnection)PellaRexNet.Me.Helper.InstanciaConexao())
            using (var cmd = new MySqlCommand(sql, conn))
            {
                foreach (var (nome, valor) in parametros) cmd.Parameters.AddWithValue(nome, valor);
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>A WinForms UI thread's context, as .NET installs it: Post runs the work later on the form's own thread.</summary>
        private sealed class ContextoDaTela : SynchronizationContext
        {
            private readonly Control _tela;
            public ContextoDaTela(Control tela) { _tela = tela; }
            /// <summary>
            /// Queues the work onto the form's thread. If that thread is blocked waiting on the
            /// work, it never runs; the Dal test checks that this does not happen.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => _tela.BeginInvoke(d, state);
        }

        private static long Conta(string tabela, string where = "1=1") => PellaRexNet.Me.Helper.RecuperaQuantidadeRegistroTabela(tabela, where, null);

        private static long Insere(string nome, decimal valor)
        {
            // InvariantCulture makes 3.5m print as "3.5", never "3,5". The name goes into the SQL
            // text as is, so callers pass names without quotes. LastId carries the new row's id.
            var r = PellaRexNet.Me.Helper.ExecutaInstrucaoSQL($"insert into dados_teste_produto (nome, valor) values ('{nome}', {valor.ToString(System.Globalization.CultureInfo.InvariantCulture)})", null, true, false, true);
            Assert.True(r.ExecutadocomExito);
            return r.LastId;
        }

        [Fact]
        public void ExecutaInstrucaoSQLEASuaGuarda()
        {
            var h = PellaRexNet.Me.Helper;
            long id = Insere("guarda", 1m);
            Assert.True(id > 0);

            // Refused, and reported as not run: UPDATE and DELETE without where, DROP of a table that is not temporary.
            foreach (var sql in new[] { "update dados_teste_produto set valor = 9", "delete from dados_teste_produto", "drop table dados_teste_produto", "drop table if exists dados_teste_produto", "truncate table dados_teste_produto" })
            {
                // Each statement must be refused both by the validator and by the executor, which
                // reports it as not run.
                Assert.False(h.ValidaExecucaoQuery(sql));
                Assert.False(h.ExecutaInstrucaoSQL(sql).ExecutadocomExito);
            }
            Assert.True(h.ExisteTabela("dados_teste_produto"));
            // The value is still 1, which proves the update without where did not run.
            Assert.Equal(1m, Convert.ToDecimal(Escalar("select valor from dados_teste_produto where id = @id", ("@id", id))));
            // Outside development mode the refusals are silent.
            Assert.Empty(_mensagens);
            PellaRexNet.Me.VelriVelIni.AmbienteDesenvolvimento = true; // the developer is told why
            try { h.ExecutaInstrucaoSQL("delete from dados_teste_produto"); }
            finally { PellaRexNet.Me.VelriVelIni.AmbienteDesenvolvimento = false; }
            // The message ends with a space after the command.
            Assert.Equal(new[] { "Programador Atenção!!!\n\nNão é possível executar o comando em dados de uma tabela sem informar o critério 'where'\n\nComando: delete from dados_teste_produto " }, _mensagens);
            _mensagens.Clear();
            Assert.Equal(1, Conta("dados_teste_produto", $"id = {id}"));

            // With where it runs; a temporary table may be dropped; forcarExecucao_ skips the guard.
            var upd = h.ExecutaInstrucaoSQL($"update dados_teste_produto set valor = 2 where id = {id}");
            Assert.True(upd.ExecutadocomExito);
            Assert.Equal(1, upd.RegistrosAfetados);
            Assert.Equal(0, upd.LastId); // a result of its own, not the insert's kept and rewritten
            string temp = h.TabelaTemporaria();
            // The "tabtemp" prefix is what lets the guard allow the drop below.
            Assert.StartsWith("tabtemp", temp);
            Assert.True(h.ExecutaInstrucaoSQL($"create table {temp} (x int)").ExecutadocomExito);
            Assert.True(h.ValidaExecucaoQuery($"drop table {temp}"));
            Assert.True(h.ExecutaInstrucaoSQL($"drop table {temp}").ExecutadocomExito);
            Assert.False(h.ExisteTabela(temp));
            Assert.Empty(_mensagens);
        }

        [Fact]
        public void LeituraProximoCodigoTabelasCamposReaderEDataTable()
        {
            var h = PellaRexNet.Me.Helper;
            long id = Insere("leitura", 3.5m);

            var lido = h.LerNome("dados_teste_produto", "nome,valor", "C,N", $"id = {id}");
            Assert.Equal(new object[] { "leitura", 3.5m }, lido.Select(l => (object)l.Value).ToArray());
            Assert.Equal(lido.Select(l => (object)l.Value), h.LerNome("dados_teste_produto", "nome, valor", "C,N", $"id = {id}").Select(l => (object)l.Value));
            var padrao = h.LerNome("dados_teste_produto", "nome,valor", "C,N", "id = -1"); // no row: the typed defaults
            // With no row, C gives "" and N gives a boxed int 0, while a found N value compares as
            // decimal, as 3.5m above.
            Assert.Equal(new object[] { "", 0 }, padrao.Select(l => (object)l.Value).ToArray());

            // ProximoCodigo is the max plus one. With a where matching no rows it returns 1.
            Assert.Equal(Convert.ToInt64(Escalar("select max(id) from dados_teste_produto")) + 1, h.ProximoCodigo("dados_teste_produto", "id"));
            Assert.Equal(1, h.ProximoCodigo("dados_teste_produto", "id", "id < 0"));

            // Assumes the test database already has config_sistema.
            Assert.True(h.ExisteTabela("config_sistema"));
            Assert.False(h.ExisteTabela("dados_teste_inexistente"));
            Assert.True(h.ExisteCampoTabela("dados_teste_produto", "valor"));
            Assert.False(h.ExisteCampoTabela("dados_teste_produto", "inexistente"));

            DataTable dt = h.RecuperaDataTable($"select id, nome from dados_teste_produto where id = {id}", null, -1, "produto");
            // The last argument becomes the DataTable's name.
            Assert.Equal("produto", dt.TableName);
            Assert.Equal("leitura", dt.Rows.Cast<DataRow>().Single()["nome"]);

            var conn = h.InstanciaConexao();
            using (var dr = h.RecuperaReader($"select nome, valor from dados_teste_produto where id = {id}", conn))
            {
                Assert.True(dr.Read());
                Assert.Equal("leitura", (object)h.RecuperaCampoDataReader(dr, "nome"));
                Assert.Equal(3.5m, (object)h.RecuperaCampoDataReader(dr, "valor"));
            }
            // FecharConexao takes the variable by ref and sets it to null.
            h.FecharConexao(ref conn);
            Assert.Null(conn);

            // A file without extension saved as a blob, larger than the limit of the sessions already open, and read back.
            string blob = h.TabelaTemporaria(), arquivo = Path.Combine(_fx.Pasta, "arquivo_sem_extensao");
            h.ExecutaInstrucaoSQL($"create table {blob} (id int, arquivo longblob)");
            h.ExecutaInstrucaoSQL($"insert into {blob} values (1, null)");
            // 2 << 20 is 2,097,152 bytes, cycling through 0 to 255.
            var bytes = Enumerable.Range(0, 2 << 20).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(arquivo, bytes);
            // This sets a global 1 MiB limit, half the file's size. Clearing the pools makes later
            // connections open as new sessions under that limit.
            h.ExecutaInstrucaoSQL("set global max_allowed_packet = 1048576");
            MySqlConnection.ClearAllPools();
            h.SalvarArquivoBlobMySQL(blob, "arquivo", "id = 1", arquivo, false);
            // RecuperaBlobMySQL returns the path of a file holding the blob. Its bytes must match
            // the original exactly.
            Assert.Equal(bytes, File.ReadAllBytes(h.RecuperaBlobMySQL(blob, "arquivo", "id = 1")));
            h.ExecutaInstrucaoSQL($"drop table {blob}");

            // The server's date and time, and its time zone.
            var agora = DateTime.ParseExact(PellaRexNet.Me.Library.RecuperaDataHoraServidor(TipoData.DataHora), "dd/MM/yyyy HH:mm:ss", null);
            Assert.InRange(agora, Convert.ToDateTime(Escalar("select now()")).AddMinutes(-1), Convert.ToDateTime(Escalar("select now()")).AddMinutes(1));
            // With true, the date comes back quoted as 'yyyy-MM-dd', ready to use in SQL.
            Assert.Equal("'" + Convert.ToDateTime(Escalar("select curdate()")).ToString("yyyy-MM-dd") + "'", PellaRexNet.Me.Library.RecuperaDataHoraServidor(TipoData.SomenteData, true));
            Assert.Equal(h.RecuperaTimeZone(), h.TimeZone);
            Assert.Empty(_mensagens);
        }

        [Fact]
        public void ChecarAcessoPeloUsuarioacessoEParametros()
        {
            var ini = PellaRexNet.Me.VelriVelIni;
            // VelriVelIni is shared by all tests, so the login is saved here and restored in
            // finally.
            int usuario = ini.CodigoUsuario, empresa = ini.CodigoEmpresaLogin;
            var h = PellaRexNet.Me.Helper;
            h.ExecutaInstrucaoSQL("delete from usuarioacesso where us_cod = 71 and us_empresa = 3");
            // Each character of us_tipoacesso is the permission for one transaction code: code 1
            // reads '0', code 2 '2', code 3 '5', code 4 '8'.
            h.ExecutaInstrucaoSQL("insert into usuarioacesso (us_cod, us_empresa, us_tipoacesso) values (71, 3, '0258')");
            try
            {
                ini.CodigoUsuario = 71;
                ini.CodigoEmpresaLogin = 3;
                Assert.False(h.ChecarAcesso(1, EnuTipoPermissoes.Acesso, false));  // '0'
                Assert.True(h.ChecarAcesso(2, EnuTipoPermissoes.Acesso, false));   // '2'
                Assert.True(h.ChecarAcesso(2, EnuTipoPermissoes.Inclusao, false));
                Assert.False(h.ChecarAcesso(2, EnuTipoPermissoes.Edicao, false));
                Assert.True(h.ChecarAcesso(3, EnuTipoPermissoes.Edicao, false));    // '5' is include and edit, not delete
                Assert.False(h.ChecarAcesso(3, EnuTipoPermissoes.Exclusao, false));
                Assert.True(h.ChecarAcesso(4, EnuTipoPermissoes.Exclusao, false));  // '8' is all
                Assert.False(h.ChecarAcesso(9, EnuTipoPermissoes.Acesso, false));   // past the string
                Assert.Empty(_mensagens);
                // Without the false argument, the refusal also shows a message naming the
                // transaction code.
                Assert.False(h.ChecarAcesso(1, EnuTipoPermissoes.Acesso));
                Assert.Equal(new[] { "Atenção!!!\nUsuário sem acesso a esta transação.\nCódigo Transação: 1" }, _mensagens);
            }
            finally
            {
                ini.CodigoUsuario = usuario;
                ini.CodigoEmpresaLogin = empresa;
            }
            Assert.True(h.ChecarAcesso(1, EnuTipoPermissoes.Acesso, false)); // user 9999
            Assert.True(h.ExecutaInstrucaoSQLParametro("update usuarioacesso set us_tipoacesso = '8' where us_cod = 71 and us_empresa = 3").ExecutadocomExito);
            // Read with type C, the value comes back as the string "8".
            Assert.Equal("8", (object)h.LerNome("usuarioacesso", "us_tipoacesso", "C", "us_cod = 71 and us_empresa = 3")[0].Value);

            // Parameters (InternalParametros): the default row, a company's own, X_CUSTOMIZAR.
            h.ExecutaInstrucaoSQL("delete from parametro where pr_chave in ('DADOS_TESTE_PARAM', 'X_CUSTOMIZAR') and empresa in (0, 3)");
            h.ExecutaInstrucaoSQL("insert into parametro (pr_chave, pr_valor, empresa, controle) values ('DADOS_TESTE_PARAM', '12', 0, 0), ('DADOS_TESTE_PARAM', '34', 3, 1), ('X_CUSTOMIZAR', '3;15', 3, 1)");
            // Clears the parameter cache, so the rows just inserted are read.
            h.LimparParametro();
            // The lowercase key still finds the row. With no company given, the empresa 0 value 12
            // comes back.
            Assert.Equal(12, h.RecuperaParametro<int>("dados_teste_param"));
            Assert.Equal(34, h.RecuperaParametro<int>("DADOS_TESTE_PARAM", 3));
            h.ExecutaInstrucaoSQL("update parametro set pr_valor = '56' where pr_chave = 'DADOS_TESTE_PARAM' and empresa = 3");
            Assert.Equal(34, h.RecuperaParametro<int>("DADOS_TESTE_PARAM", 3)); // cached
            // With both flags true, the value is read from the table again, giving the 56 written
            // above.
            Assert.Equal(56, h.RecuperaParametro<int>("DADOS_TESTE_PARAM", 3, true, true));
            // X_CUSTOMIZAR holds the list '3;15': 15 is in it, 1 is not.
            Assert.True(h.XCustomizar(15, 3));
            Assert.False(h.XCustomizar(1, 3));
            Assert.Equal(0, h.RecuperaParametro<int>("DADOS_TESTE_INEXISTENTE", -1, false));
            Assert.Equal("0", h.RecuperaParametroVB6("DADOS_TESTE_INEXISTENTE2", 3, false, true));
            // Of the two reads of missing keys, exactly one raises a message.
            Assert.Single(_mensagens);
        }

        [Fact]
        public void DalFiltrosDalControllerDTEServiceController()
        {
            // b is inserted second, so it has the higher id, but "dal_a" sorts first. This lets
            // the order checks tell ordering by name from ordering by id.
            long a = Insere("dal_b", 20m), b = Insere("dal_a", 10m);
            string ids = $"id in ({a},{b})";

            var filtros = new FiltrosController();
            filtros.SelectCampos("id,nome");
            filtros.Tabela("dados_teste_produto");
            // The where text is used as given, so an order by can follow it.
            filtros.Where(ids + " order by nome");
            var lista = PellaRexNet.Me.Dal.RecuperaListaAsync<DadosProduto>(filtros).Result;
            Assert.Equal(new[] { "dal_a", "dal_b" }, lista.Select(p => p.Nome));
            Assert.Equal(new[] { b, a }, lista.Select(p => p.Id));
            Assert.All(lista, p => Assert.Equal(0m, p.Valor)); // only the fields asked for

            var um = PellaRexNet.Me.Dal.RecuperaObjeto<DadosProduto>($"id = {a}");
            Assert.Equal(("dal_b", 20m), (um.Nome, um.Valor));
            // The string overload takes a where clause directly.
            Assert.Equal(2, PellaRexNet.Me.Dal.RecuperaListaAsync<DadosProduto>(ids).Result.Count);

            var dal = new DalController<DadosProduto>();
            var f2 = new FiltrosController();
            f2.Where(ids + " order by valor desc");
            Assert.Equal(new[] { 20m, 10m }, dal.RecuperaListaAsync(f2).Result.Select(p => p.Valor));

            var dt = new DalControllerDT<DadosProduto>();
            var f3 = new FiltrosController();
            f3.Where(ids + " order by valor");
            Assert.Equal(new[] { "dal_a", "dal_b" }, dt.RecuperaListaAsyncDT(f3).Result.Select(p => p.Nome));
            var f4 = new FiltrosController();
            f4.Where($"id = {a}");
            Assert.Equal(20m, dt.RecuperaObjetoDT(f4).Valor);

            var servico = new DadosProdutoService();
            Assert.Equal("dal_a", servico.RecuperaObjeto($"id = {b}").Nome);
            Assert.Equal(2, servico.RecuperaListaAsync(ids).Result.Count);
            var f5 = new FiltrosController();
            f5.Where($"id = {a}");
            Assert.True(servico.ExisteRegistro(f5));
            var f6 = new FiltrosController();
            f6.Where(ids + " order by nome desc");
            Assert.Equal(new[] { "dal_b", "dal_a" }, servico.RecuperaListaAsyncDT(f6).Result.Select(p => p.Nome));
            Assert.Equal(10m, servico.RecuperaObjetoDT($"id = {b}").Valor);

            // Distinct, asked by the parameter or by the filter: 4 rows, 2 distinct.
            var h = PellaRexNet.Me.Helper;
            string dup = h.TabelaTemporaria();
            h.ExecutaInstrucaoSQL($"create table {dup} (nome varchar(50), valor decimal(10,2))");
            h.ExecutaInstrucaoSQL($"insert into {dup} values ('a', 1), ('b', 1), ('a', 1), ('b', 1)");
            FiltrosController Distintos() { var f = new FiltrosController { Distinct = true }; f.Tabela(dup); return f; }
            // The true asks for distinct on the temporary table. Its 4 rows hold 2 distinct
            // nome/valor pairs, giving 2.
            Assert.Equal(2, PellaRexNet.Me.Dal.RecuperaListaAsync<DadosProduto>(null, true, dup).Result.Count);
            Assert.Equal(2, PellaRexNet.Me.Dal.RecuperaListaAsync<DadosProduto>(Distintos()).Result.Count);
            Assert.Equal(2, dt.RecuperaListaAsyncDT(Distintos()).Result.Count);
            h.ExecutaInstrucaoSQL($"drop table {dup}");

            // On a form's own thread, whose context posts back to that thread (which .Result blocks), the synchronous read returns.
            var tela = new Form();
            // Application.Run runs the form's message loop on its own background thread. The loop
            // below waits for the handle, because BeginInvoke needs it.
            new Thread(() => Application.Run(tela)) { IsBackground = true }.Start();
            while (!tela.IsHandleCreated) Thread.Sleep(20);
            // Runs on the form's thread with a context that posts back to that same thread. If the
            // synchronous read waited on work posted there, the thread would block itself and
            // WaitOne would time out after 10 s.
            var leitura = tela.BeginInvoke(new Func<DadosProduto>(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new ContextoDaTela(tela));
                return new DalControllerDT<DadosProduto>().RecuperaObjeto($"id = {a}");
            }));
            Assert.True(leitura.AsyncWaitHandle.WaitOne(10000), "a leitura não voltou na thread da tela");
            Assert.Equal("dal_b", ((DadosProduto)tela.EndInvoke(leitura)).Nome);
            // The form is closed on its own thread, which ends the message loop.
            tela.BeginInvoke(new Action(tela.Close));
            Assert.Empty(_mensagens);
        }

        [Fact]
        public void MapELibraryMapIncluemAlteramComAuditoriaEServiceControllerExclui()
        {
            // The current highest code is the baseline, so only rows added by this test are read.
            // coalesce gives 0 on an empty table.
            long auditoria = Convert.ToInt64(Escalar("select coalesce(max(codigo), 0) from auditoria"));

            var map = new PellaRexNet<DadosProduto>().Map;
            map.Add("id", 0, TipoKey.isAutoIncrement);
            map.Add("nome", "map_novo");
            map.Add("valor", 7.25m);
            var incl = map.Salvar("DadosTeste", "inclusão de produto");
            Assert.True(incl.ExecutadocomExito);
            Assert.True(incl.isInclusao);
            long id = incl.LastId;
            Assert.Equal("map_novo", Escalar("select nome from dados_teste_produto where id = @id", ("@id", id)));

            using (var lib = new LibraryMap<DadosProduto>())
            {
                lib.Add("id", id, TipoKey.isAutoIncrement);
                lib.Add("nome", "map_alterado");
                lib.Add("valor", 8.5m);
                Assert.False(lib.IsInclusao());
                var alt = lib.Salvar("DadosTeste", "alteração de produto");
                Assert.True(alt.ExecutadocomExito);
            }
            Assert.Equal(8.5m, Convert.ToDecimal(Escalar("select valor from dados_teste_produto where id = @id", ("@id", id))));

            using (var lib = new LibraryMap<DadosProduto>())
            {
                lib.Add("id", 0, TipoKey.isAutoIncrement);
                lib.Add("nome", "lib_recuperado");
                // Saves the row and returns the model as stored, with its new id.
                var salvo = lib.SalvaRecuperaObjeto();
                Assert.Equal("lib_recuperado", salvo.Nome);
                Assert.True(salvo.Id > id);
            }

            // ServiceController: a model mapped whole, saved, read back by id.
            var servico = new DadosProdutoService();
            servico.AutoMap(new DadosProduto { Nome = "servico_novo", Valor = 4m });
            var salvoServico = servico.Salvar(null, null, true);
            Assert.True(salvoServico.ExecutadocomExito);
            // ObjetoSalvo carries the saved model back.
            Assert.Equal("servico_novo", ((DadosProduto)salvoServico.ObjetoSalvo).Nome);
            Assert.Equal(4m, servico.RecuperaObjetoPorId(salvoServico.LastId, "id").Valor);

            var f = new FiltrosController();
            f.Where($"id = {id}");
            // This text becomes the historico of the exclusion's auditoria row.
            f.HistoricoAuditoria("exclusão de produto");
            Assert.True(servico.Excluir(f));
            Assert.Equal(0, Conta("dados_teste_produto", $"id = {id}"));
            Assert.False(servico.Excluir()); // no filter: refused, not reported as done

            var ops = PellaRexNet.Me.Helper.RecuperaDataTable($"select operacao, historico, modulo from auditoria where codigo > {auditoria} and modulo = 'DadosTeste' order by codigo", null)
                .Rows.Cast<DataRow>().Select(r => (string)r["operacao"] + ":" + r["historico"]).ToArray();
            // Only the three audited operations appear, in this order.
            Assert.Equal(new[] { "Inclusão:inclusão de produto", "Alteração:alteração de produto", "Exclusão:exclusão de produto" }, ops);

            // The shared Map after SalvaRecuperaObjeto: later plain saves work, and a nullable column left out stays null.
            var mapa = new PellaRexNet<DadosProduto>().Map;
            mapa.Add("id", 0, TipoKey.isAutoIncrement);
            mapa.Add("nome", "map_recuperado");
            long ultimo = mapa.SalvaRecuperaObjeto().Id;
            foreach (var valor in new[] { 3m, 4m })
            {
                mapa.Add("id", 0, TipoKey.isAutoIncrement);
                mapa.Add("valor", valor);
                var semNome = mapa.Salvar();
                Assert.True(semNome?.ExecutadocomExito);
                Assert.True(semNome.LastId > ultimo);
                ultimo = semNome.LastId;
                // A NULL column comes back from ExecuteScalar as DBNull.Value.
                Assert.Equal(DBNull.Value, Escalar("select nome from dados_teste_produto where id = @id", ("@id", ultimo)));
            }

            // A field that is not in the table goes to log_orm.
            long logs = Conta("log_orm");
            var map2 = new PellaRexNet<DadosProduto>().Map;
            map2.Add("id", 0, TipoKey.isAutoIncrement);
            map2.Add("campo_inexistente", "x");
            map2.Salvar();
            // Depends on ORM logging being switched on by the fixture's ini.
            Assert.True(Conta("log_orm") > Math.Max(logs, 0));
            Assert.True(PellaRexNet.Me.Helper.ExisteTabela("log_orm"));
        }

        [Fact]
        public void ServiceControllerGravaELeTiposNaoTextuais()
        {
            var h = PellaRexNet.Me.Helper;
            // A blob column holds at most 65,535 bytes.
            h.ExecutaInstrucaoSQL("create table if not exists dados_teste_tipos (id int not null auto_increment primary key, quantidade smallint not null default 0, situacao int not null default 0, letra char(1) null, chave char(36) null, marcado timestamp null, opcional int null, anexo blob null)");
            var chave = Guid.NewGuid();
            var marcado = new DateTime(2026, 3, 4, 5, 6, 7);
            var anexo = new byte[] { 0, 1, 2, 250 };

            // Saved whole by AutoMap: a short, an enum, a char, a Guid, a date into a timestamp column, a nullable, bytes.
            var servico = new DadosTiposService();
            servico.AutoMap(new DadosTipos { Quantidade = 300, Situacao = DadosSituacao.Inativo, Letra = 'x', Chave = chave, Marcado = marcado, Opcional = 5, Anexo = anexo });
            var salvo = servico.Salvar();
            Assert.True(salvo?.ExecutadocomExito);
            // concat_ws shows the stored forms: the enum as 2, the date as text, and the bytes as
            // their length 4.
            Assert.Equal($"300|2|x|{chave}|2026-03-04 05:06:07|5|4", Escalar("select concat_ws('|', quantidade, situacao, letra, chave, marcado, opcional, length(anexo)) from dados_teste_tipos where id = @id", ("@id", salvo.LastId)));

            // Read back through the Dal: the nullable, the Guid and the bytes are filled too.
            var lido = new DadosTiposService().RecuperaObjetoPorId(salvo.LastId, "id");
            // Marcado has no fractional seconds, so it must compare equal after the timestamp
            // round trip.
            Assert.Equal(((short)300, DadosSituacao.Inativo, 'x', chave, marcado, (int?)5), (lido.Quantidade, lido.Situacao, lido.Letra, lido.Chave, lido.Marcado, lido.Opcional));
            Assert.Equal(anexo, lido.Anexo);

            // An attachment the column can't hold (a blob holds 64 KB): the save is not reported as done.
            var map = new PellaRexNet<DadosTipos>().Map;
            map.Add("id", 0, TipoKey.isAutoIncrement);
            // 70,000 bytes exceed the blob column's 65,535, so the save fails without a message.
            map.Add("anexo", new byte[70000], TipoKey.isNormal, TipoDado.blobArrayBytes_);
            Assert.False(map.Salvar().ExecutadocomExito);
            Assert.Empty(_mensagens);
        }

        [Fact]
        public void TabelaTemporariaCriadaPreenchidaEDropada()
        {
            var t = PellaRexNet.Me.Tables;
            // Tables is shared through Me, so it is cleared before use and again at the end.
            t.Clear();
            t.CreateAdd("codigo", TipoDadoTemp.int_);
            t.CreateAdd("descricao", TipoDadoTemp.varchar_, 40);
            // CreateFinaliza creates the table from the columns added and returns its name.
            string tabela = t.CreateFinaliza();
            Assert.StartsWith("tabtemp", tabela);
            Assert.Equal(tabela, t.RecuperaNomeTabela());
            Assert.True(PellaRexNet.Me.Helper.ExisteTabela(tabela));
            t.Add("codigo", 5);
            t.Add("descricao", "cinco");
            Assert.True(t.Salvar().ExecutadocomExito);
            Assert.Equal("cinco", Escalar($"select descricao from {tabela} where codigo = 5"));
            t.DroparTabela();
            Assert.False(PellaRexNet.Me.Helper.ExisteTabela(tabela));
            t.Clear();
            Assert.Empty(_mensagens);
        }

        [Fact]
        public void TransacaoConfirmaEDesfaz()
        {
            var tr = PellaRexNet.Me.Transacao;
            // The transaction is shared through Me. Rows inserted through the helper afterwards
            // belong to it, so the rollback removes them.
            tr.TransacaoStart();
            Assert.True(tr.TransacaoAtiva());
            long desfeito = Insere("transacao_desfeita", 1m);
            tr.TransacaoRoolBack();
            Assert.False(tr.TransacaoAtiva());
            Assert.Equal(0, Conta("dados_teste_produto", $"id = {desfeito}"));

            tr.TransacaoStart(); // a model saved through the Map inside the transaction goes too
            var map = new PellaRexNet<DadosProduto>().Map;
            map.Add("id", 0, TipoKey.isAutoIncrement);
            map.Add("nome", "transacao_map");
            long desfeitoMap = map.Salvar().LastId;
            Assert.Equal(1, Conta("dados_teste_produto", $"id = {desfeitoMap}"));
            tr.TransacaoRoolBack();
            Assert.Equal(0, Conta("dados_teste_produto", $"id = {desfeitoMap}"));

            tr.TransacaoStart();
            long confirmado = Insere("transacao_confirmada", 1m);
            // The count runs inside the same transaction, so it sees the uncommitted row.
            Assert.Equal(1, Conta("dados_teste_produto", $"id = {confirmado}")); // seen inside the transaction
            tr.TransacaoCommit();
            Assert.False(tr.TransacaoAtiva());
            Assert.Equal(1, Conta("dados_teste_produto", $"id = {confirmado}"));
            Assert.Empty(_mensagens);
        }

        [Fact]
        public void MigrationAplicaUmScriptUmaVezEConfiguracaoDoSistema()
        {
            var h = PellaRexNet.Me.Helper;
            // Codes from 900000 to 999998 keep reruns from meeting stored scripts. The second
            // script's code is offset by 100000.
            long codigo = 900000 + new Random().Next(99999);
            string tabela = "dados_teste_migration";
            // The extra arguments let this drop run past the guard that otherwise refuses dropping
            // a table that is not temporary.
            h.ExecutaInstrucaoSQL($"drop table if exists {tabela}", null, true, true);

            var m = PellaRexNet.Me.Migration;
            m.Setup(EnuAplicacao.LinearIntegrador);
            // The doubled quote here, and the CRLF, tab and line comment below, must reach the
            // server intact for the columns to exist.
            m.Add(codigo, $"create table {tabela} (id int, nome varchar(20) default 'it''s')");
            m.Add(codigo + 100000, $"alter table {tabela}\r\n\tadd column qtd int, -- a line comment\n\tadd column obs int");
            Assert.True(m.Atualiza().Result);
            Assert.True(h.ExisteCampoTabela(tabela, "nome"));
            Assert.True(h.ExisteCampoTabela(tabela, "obs"));
            // Joins executado, tentativas_execucao and status. "True|1|" means the script ran,
            // took one attempt and has an empty status.
            string linha() => string.Join("|", h.RecuperaDataTable($"select executado, tentativas_execucao, status from estrutura_newscripts where id_script = {codigo} and aplicacao = 2", null).Rows[0].ItemArray);
            Assert.Equal("True|1|", linha());

            // Setup starts a new list before the same code is added again.
            m.Setup(EnuAplicacao.LinearIntegrador); // the same script again: not stored again, not run again
            m.Add(codigo, $"create table {tabela} (id int, nome varchar(20) default 'it''s')");
            Assert.True(m.Atualiza().Result);
            Assert.Equal("True|1|", linha());
            Assert.Equal(1, Conta("estrutura_newscripts", $"id_script = {codigo}"));
            h.ExecutaInstrucaoSQL($"drop table {tabela}", null, true, true);
            h.ExecutaInstrucaoSQL($"delete from estrutura_newscripts where id_script in ({codigo}, {codigo + 100000})");

            // config_sistema
            var lib = PellaRexNet.Me.Library;
            // Saving the same key, filial and usuario twice updates the row, as the count of 1
            // shows.
            lib.SalvarConfiguracao("DADOS_TESTE_CONFIG", "um", 3, 71);
            lib.SalvarConfiguracao("DADOS_TESTE_CONFIG", "dois", 3, 71);
            Assert.Equal(1, Conta("config_sistema", "chave = 'DADOS_TESTE_CONFIG' and filial = 3 and usuario = 71"));
            Assert.Equal("dois", lib.RecuperaConfiguracao<string>("DADOS_TESTE_CONFIG", 3, true, 71));
            Assert.Equal("dois", lib.RecuperaConfiguracao<string>("DADOS_TESTE_CONFIG", 3, false, 71));
            Assert.Empty(_mensagens);
        }

        [Fact]
        public void SQLiteCriaGravaELe()
        {
            string arquivo = Path.Combine(_fx.Pasta, "dados.db");
            // Set before HelperSQLite is used, so it works on this file.
            PellaRexNet.Me.VelriVelIni.PathCaminhoSQLite = arquivo;
            var s = PellaRexNet.Me.HelperSQLite;
            s.CriarBancoSQLite(arquivo);
            Assert.True(File.Exists(arquivo));
            Assert.True(s.ExecutaInstrucaoSQL("create table dados_teste_produto (id integer primary key, nome text, valor numeric)").ExecutadocomExito);
            Assert.True(s.ExecutaInstrucaoSQL("insert into dados_teste_produto (id, nome, valor) values (1, 'sqlite_um', 1.5), (2, 'sqlite_dois', 2)").ExecutadocomExito);
            Assert.True(s.ExisteTabela("dados_teste_produto"));
            Assert.False(s.ExisteTabela("inexistente"));
            Assert.Equal(2, s.RecuperaQuantidadeRegistroTabela("dados_teste_produto"));
            // Of 1.5 and 2, only 2 is above 1.8.
            Assert.Equal(1, s.RecuperaQuantidadeRegistroTabela("dados_teste_produto", "valor > 1.8"));

            var conn = s.InstanciaConexao();
            using (var dr = s.RecuperaReader("select id, nome from dados_teste_produto where id = 2", conn))
            {
                Assert.True(dr.Read());
                // SQLite integers are read as long.
                Assert.Equal((2L, "sqlite_dois"), ((long)s.RecuperaCampoDataReader(dr, "id"), (string)s.RecuperaCampoDataReader(dr, "nome")));
            }
            s.FecharConexao(ref conn);

            var dal = new PellaRexNet<DadosProduto>().DalSQLite;
            // Each Where replaces the filter for the next call on DalSQLite.
            dal.Filtro.Where("id > 0 order by nome");
            Assert.Equal(new[] { "sqlite_dois", "sqlite_um" }, dal.RecuperaListaAsync().Result.Select(p => p.Nome));
            dal.Filtro.Where("id = 1");
            var um = dal.RecuperaObjeto();
            // Id comes back as a long, and the numeric 1.5 as a decimal.
            Assert.Equal((1L, "sqlite_um", 1.5m), (um.Id, um.Nome, um.Valor));
            Assert.Empty(_mensagens);
        }
    }
}
