// A stand-in for the WsLinearApi HTTP service, for this project (ElriLia.Net) only.
// It answers the routes ElriLia.Net and PellaRex.Net call, from the MariaDB tables of schema.sql.
// Settings (appSettings in WsLinearApi.exe.config, each overridable by an environment variable of
// the same name): WSLINEARAPI_PORT (listens on http://127.0.0.1:{port}/) and WSLINEARAPI_DB (the
// MySql.Data connection string). Filters that the program sends as raw SQL in the route are applied
// as given, as the program's protocol has it; every other value goes in as a MySqlParameter.
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace WsLinearApi
{
    /// <summary>An HTTP status with a JSON body, thrown to end a request early.</summary>
    internal class HttpError : Exception
    {
        public int Status { get; }
        public HttpError(int status, string message) : base(message) { Status = status; }
    }

    internal static class Program
    {
        private static string _connectionString;
        private static HttpListener _listener;
        private static volatile bool _stopping;

        private static string Setting(string name)
        {
            var value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrWhiteSpace(value) ? ConfigurationManager.AppSettings[name] : value;
        }

        private static int Main()
        {
            if (!int.TryParse(Setting("WSLINEARAPI_PORT"), out var port) || port <= 0 || port > 65535)
            {
                Console.Error.WriteLine("WsLinearApi: WSLINEARAPI_PORT is missing or not a port number.");
                return 2;
            }
            var cs = Setting("WSLINEARAPI_DB");
            if (string.IsNullOrWhiteSpace(cs))
            {
                Console.Error.WriteLine("WsLinearApi: WSLINEARAPI_DB (connection string) is missing.");
                return 2;
            }
            // One statement per command, so a raw filter cannot carry a second statement.
            _connectionString = new MySqlConnectionStringBuilder(cs) { AllowBatch = false }.ConnectionString;

            _listener = new HttpListener();
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _listener.Start();
            WatchSignals();
            Console.WriteLine($"WsLinearApi stand-in listening on http://127.0.0.1:{port}/");

            while (!_stopping)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); }
                catch (Exception) when (_stopping) { break; }
                catch (HttpListenerException) { if (_stopping) break; continue; }
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
            Console.WriteLine("WsLinearApi stand-in stopped.");
            return 0;
        }

        private static void Stop(string why)
        {
            if (_stopping) return;
            _stopping = true;
            Console.WriteLine($"WsLinearApi: {why}, stopping.");
            try { _listener.Stop(); _listener.Close(); } catch (Exception) { }
        }

        /// <summary>
        /// Ctrl+C through Console.CancelKeyPress; under Mono, SIGINT and SIGTERM through Mono.Posix's
        /// UnixSignal, looked up at run time so nothing else needs Mono.
        /// </summary>
        private static void WatchSignals()
        {
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; Stop("Ctrl+C"); };
            const string posix = ", Mono.Posix, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756";
            var signalType = Type.GetType("Mono.Unix.UnixSignal" + posix, false);
            var signumType = Type.GetType("Mono.Unix.Native.Signum" + posix, false);
            if (signalType == null || signumType == null) return;
            var signals = Array.CreateInstance(signalType, 2);
            signals.SetValue(Activator.CreateInstance(signalType, Enum.Parse(signumType, "SIGTERM")), 0);
            signals.SetValue(Activator.CreateInstance(signalType, Enum.Parse(signumType, "SIGINT")), 1);
            var waitAny = signalType.GetMethod("WaitAny", new[] { signals.GetType() });
            new Thread(() =>
            {
                var index = (int)waitAny.Invoke(null, new object[] { signals });
                Stop(index == 0 ? "SIGTERM" : "SIGINT");
            }) { IsBackground = true }.Start();
        }

        private static void Handle(HttpListenerContext ctx)
        {
            var watch = Stopwatch.StartNew();
            var request = ctx.Request;
            int status = 200;
            object result;
            try
            {
                string body = null;
                if (request.HasEntityBody)
                    using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                        body = reader.ReadToEnd();
                var raw = request.RawUrl ?? "/";
                var query = raw.IndexOf('?');
                var path = Uri.UnescapeDataString(query >= 0 ? raw.Substring(0, query) : raw).TrimStart('/');
                result = Route(request.HttpMethod.ToUpperInvariant(), path, string.IsNullOrWhiteSpace(body) ? null : JToken.Parse(body));
            }
            catch (HttpError e) { status = e.Status; result = new { Message = e.Message }; }
            catch (JsonException e) { status = 400; result = new { Message = "Invalid JSON body: " + e.Message }; }
            catch (Exception e) { status = 500; result = new { Message = e.Message }; }

            try
            {
                var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(result));
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "application/json; charset=utf-8";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
            catch (Exception) { }
            var note = status >= 400 && result != null ? " " + JsonConvert.SerializeObject(result) : "";
            Console.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {request.HttpMethod} {request.RawUrl} -> {status} ({watch.ElapsedMilliseconds} ms){note}");
        }

        // ---------------------------------------------------------------- routes

        private static object Route(string verb, string path, JToken body)
        {
            // api/{controller}/{action}/{rest}; rest may hold slashes (raw filters) and is passed whole.
            var parts = path.Split(new[] { '/' }, 4);
            if (parts.Length < 3 || !parts[0].Equals("api", StringComparison.OrdinalIgnoreCase))
                throw new HttpError(404, "No route: /" + path);
            var rest = parts.Length > 3 ? parts[3] : "";
            switch ($"{parts[1]}/{parts[2]}".ToLowerInvariant())
            {
                // --- utilconcentrador
                case "utilconcentrador/empresas":
                    Verb(verb, "GET");
                    return Query("SELECT emp_codigo AS Emp_Codigo, emp_razao AS Emp_Razao, emp_cgc AS Emp_Cgc FROM empresa ORDER BY emp_codigo");
                case "utilconcentrador/recuperaparametro":
                    {
                        Verb(verb, "GET");
                        var cut = rest.LastIndexOf('/');
                        if (cut <= 0 || !int.TryParse(rest.Substring(cut + 1), out var empresa))
                            throw new HttpError(400, "Expected RecuperaParametro/{chave}/{empresa}");
                        // Empresa -1 takes the key of any company.
                        var value = Scalar("SELECT pr_valor FROM parametro WHERE pr_chave = @chave AND (@empresa = -1 OR empresa = @empresa) ORDER BY empresa LIMIT 1",
                            ("@chave", rest.Substring(0, cut)), ("@empresa", empresa));
                        return value == null || value is DBNull ? null : Convert.ToString(value);
                    }

                // --- etiqueta
                case "etiqueta/statusapi":
                    {
                        Verb(verb, "GET");
                        if (!bool.TryParse(rest.Trim('/'), out var checkDatabase))
                            throw new HttpError(400, "Expected StatusApi/{true|false}");
                        if (checkDatabase)
                        {
                            try { Scalar("SELECT 1"); }
                            catch (Exception e) { throw new HttpError(503, "Database: " + e.Message); }
                        }
                        return true;
                    }
                case "etiqueta/listaetiquetas":
                    Verb(verb, "GET");
                    return Query("SELECT id AS Id, descricao AS Descricao, porta AS Porta FROM etiquetas ORDER BY id");
                case "etiqueta/fila":
                    Verb(verb, "GET");
                    return Query("SELECT a.id AS Id, a.es1_cod AS Es1_Cod, a.filial AS Filial, a.texto AS Texto, a.datahoralog AS DataHoraLog, " +
                                 "a.impresso AS Impresso, a.impressora AS Impressora, a.etiqueta AS Etiqueta, b.es1_desc AS Es1_Desc " +
                                 "FROM fila_etiqueta a LEFT JOIN es1 b ON b.es1_cod = a.es1_cod" + Where(rest) + " ORDER BY a.datahoralog, a.id");
                case "etiqueta/deleteregistros":
                    Verb(verb, "DELETE");
                    return Exec("DELETE FROM fila_etiqueta WHERE id IN " + InList(Ids(rest), out var deleteParams), deleteParams) >= 0;
                case "etiqueta/atualizafila":
                    Verb(verb, "POST");
                    return Exec("UPDATE fila_etiqueta SET impresso = 1 WHERE id IN " + InList(Ids(body), out var printedParams), printedParams) >= 0;

                // --- integracaoarquivo
                case "integracaoarquivo/getlist":
                    Verb(verb, "GET");
                    return ListaIntegracoes(rest);
                case "integracaoarquivo/getid":
                    Verb(verb, "GET");
                    return Convert.ToInt32(Scalar("SELECT COALESCE(MAX(id), 0) + 1 FROM integracao_arquivos"));
                case "integracaoarquivo/save":
                    Verb(verb, "POST", "PUT");
                    return SalvaIntegracao(Object(body));
                case "integracaoarquivo/delete":
                    {
                        Verb(verb, "DELETE");
                        var id = Int(rest, "delete/{id}");
                        var deleted = Exec("DELETE FROM integracao_arquivos WHERE id = @id", ("@id", id));
                        Exec("DELETE FROM integracao_arquivos_diretorio WHERE id_integracao_arquivos = @id", ("@id", id));
                        if (deleted == 0) throw new HttpError(404, $"Integration {id} not found");
                        return true;
                    }
                case "integracaoarquivo/validaexclusao":
                    Verb(verb, "GET");
                    return Convert.ToInt64(Scalar("SELECT COUNT(*) FROM integracao_arquivos_item WHERE id_integracao_arquivos = @id",
                        ("@id", Int(rest, "validaExclusao/{id}")))) == 0;
                case "integracaoarquivo/salvaetransmiteitem":
                    Verb(verb, "POST", "PUT");
                    return EachItem(body, SalvaETransmite);
                case "integracaoarquivo/getlistarquivosrecepcao":
                    Verb(verb, "GET");
                    return Query(SelectItens(true) + " WHERE filial = @filial AND tipodiretorio = 0 AND status = 0 ORDER BY id",
                        ("@filial", Int(rest, "getListArquivosRecepcao/{filial}")));
                case "integracaoarquivo/atualizarstatusarquivos":
                    Verb(verb, "POST", "PUT");
                    EachItem(body, item =>
                    {
                        var id = (long?)Field(item, "Id") ?? throw new HttpError(400, "Each item needs its Id");
                        var erro = (string)Field(item, "Erro") ?? "";
                        var done = (bool?)Field(item, "Status") ?? false;
                        if (Exec("UPDATE integracao_arquivos_item SET status = @status, erro = @erro WHERE id = @id",
                                 ("@status", done), ("@erro", erro), ("@id", id)) == 0)
                            throw new HttpError(404, $"Item {id} not found");
                        return null;
                    });
                    return true;
                case "integracaoarquivo/movearquivosservidor":
                    {
                        // Received files handed over: those reception items are finished.
                        Verb(verb, "POST", "PUT");
                        var ids = body is JArray array && array.All(t => t.Type == JTokenType.Object)
                            ? array.Select(t => (long?)Field((JObject)t, "Id") ?? 0).ToList()
                            : Ids(body);
                        Exec("UPDATE integracao_arquivos_item SET status = 1, erro = 'ok' WHERE tipodiretorio = 0 AND id IN " + InList(ids, out var moveParams), moveParams);
                        return true;
                    }
                case "integracaoarquivo/getarquivositens":
                    Verb(verb, "GET");
                    return Query(SelectItens(false) + Where(rest) + " ORDER BY datahoralog, id");

                // --- cargacentralizada
                case "cargacentralizada/listadiretorioscarga":
                    Verb(verb, "GET");
                    return Query("SELECT id_monitor_parametro AS Id_Monitor_Parametro, codigo AS Codigo, caminho_rx AS Caminho_Rx, caminho_tx AS Caminho_Tx " +
                                 "FROM carga_diretorio WHERE (@empresa = -1 OR emp_codigo = @empresa) ORDER BY emp_codigo, codigo",
                                 ("@empresa", OptionalInt(rest)));
                case "cargacentralizada/listacargaspendentes":
                    Verb(verb, "GET");
                    return Query("SELECT controle AS Controle, emp_codigo AS Emp_Codigo, status AS Status, caixas_envio AS Caixas_Envio, " +
                                 "arquivo_hash AS Arquivo_Hash, arquivo_nome AS Arquivo_Nome, data_hora_carga AS Data_Hora_Carga, " +
                                 "tipo_carga AS Tipo_Carga, arquivo AS Arquivo, COALESCE(LENGTH(arquivo), 0) AS Arquivo_Tamanho " +
                                 "FROM carga_pdv WHERE status = 1 AND (@empresa = -1 OR emp_codigo = @empresa) ORDER BY data_hora_carga, controle",
                                 ("@empresa", OptionalInt(rest)));
                case "cargacentralizada/registrarexecucao":
                    Verb(verb, "PUT");
                    return RegistraCarga("RegistrarExecucao", rest, 2);
                case "cargacentralizada/registrarfalha":
                    Verb(verb, "PUT");
                    return RegistraCarga("RegistrarFalha", rest, 4);
                case "cargacentralizada/atualizaprocessamento":
                    Verb(verb, "PUT");
                    return RegistraCarga("AtualizaProcessamento", rest, null);

                // --- atualizacao (PellaRex.Net's VerificaAtualizacaoLinearLiveUpdate)
                case "atualizacao/verificaatualizacao":
                    {
                        Verb(verb, "GET");
                        var args = rest.Split('/');
                        if (args.Length != 2 || !int.TryParse(args[0], out var solucao) || !Version.TryParse(args[1], out var atual))
                            throw new HttpError(400, "Expected VerificaAtualizacao/{idSolucao}/{versaoAtual}");
                        return Query("SELECT versao FROM atualizacao_versao WHERE id_solucao = @solucao", ("@solucao", solucao))
                            .Any(row => Version.TryParse(Convert.ToString(row["versao"]), out var v) && v > atual);
                    }
            }
            throw new HttpError(404, "No route: /" + path);
        }

        // ---------------------------------------------------------------- integracaoarquivo

        private const string SelectDiretorios = "SELECT id AS Id, id_integracao_arquivos AS Id_Integracao_Arquivos, diretorio AS Diretorio, " +
                                                "tipodiretorio AS TipoDiretorio, filial AS Filial FROM integracao_arquivos_diretorio";

        private static string SelectItens(bool withFile) =>
            "SELECT id AS Id, filial AS Filial, nomearquivo AS NomeArquivo, id_integracao_arquivos AS Id_Integracao_Arquivos, " +
            (withFile ? "arquivo" : "NULL") + " AS Arquivo, tipodiretorio AS TipoDiretorio, hasharquivo AS HashArquivo, " +
            "datahoralog AS DataHoraLog, erro AS Erro, status AS Status FROM integracao_arquivos_item";

        private static object ListaIntegracoes(string filter)
        {
            var lista = Query("SELECT id, id AS Id_Integracao, descricao, extensao AS Extensao, ativo AS Ativo FROM integracao_arquivos" + Where(filter) + " ORDER BY id");
            var diretorios = Query(SelectDiretorios + " ORDER BY id");
            foreach (var integracao in lista)
                integracao["ListaDiretoriosArquivos"] = diretorios.Where(d => Convert.ToInt32(d["Id_Integracao_Arquivos"]) == Convert.ToInt32(integracao["id"])).ToList();
            return lista;
        }

        /// <summary>Inserts (id 0 or unknown) or updates one integration; answers its id.</summary>
        private static object SalvaIntegracao(JObject item)
        {
            var id = (int?)Field(item, "id") ?? 0;
            var ps = new (string, object)[]
            {
                ("@id", id), ("@descricao", (string)Field(item, "descricao") ?? ""),
                ("@extensao", (string)Field(item, "Extensao") ?? ""), ("@ativo", (bool?)Field(item, "Ativo") ?? false)
            };
            if (id > 0)
            {
                Exec("INSERT INTO integracao_arquivos (id, descricao, extensao, ativo) VALUES (@id, @descricao, @extensao, @ativo) " +
                     "ON DUPLICATE KEY UPDATE descricao = VALUES(descricao), extensao = VALUES(extensao), ativo = VALUES(ativo)", ps);
                return id;
            }
            return Convert.ToInt32(Insert("INSERT INTO integracao_arquivos (descricao, extensao, ativo) VALUES (@descricao, @extensao, @ativo)", ps));
        }

        /// <summary>
        /// Stores one transmitted file (finished, status 1), its erro 'ok' when the SHA-256 of its bytes matches HashArquivo;
        /// an accepted file is then queued for reception (status 0) by each other filial that receives this integration.
        /// Answers the stored item without its bytes.
        /// </summary>
        private static object SalvaETransmite(JObject item)
        {
            var filial = (int?)Field(item, "Filial") ?? throw new HttpError(400, "Filial is needed");
            var integracao = (int?)Field(item, "Id_Integracao_Arquivos") ?? throw new HttpError(400, "Id_Integracao_Arquivos is needed");
            var arquivo = Field(item, "Arquivo")?.ToObject<byte[]>();
            var hash = (string)Field(item, "HashArquivo");
            string calculado = null;
            if (arquivo != null)
                using (var sha = System.Security.Cryptography.SHA256.Create())
                    calculado = string.Concat(sha.ComputeHash(arquivo).Select(b => b.ToString("x2")));
            var erro = arquivo == null ? "Arquivo não recebido." : !string.Equals(calculado, hash, StringComparison.OrdinalIgnoreCase) ? "Hash do arquivo não confere." : "ok";
            var data = (DateTime?)Field(item, "DataHoraLog");
            var id = Insert("INSERT INTO integracao_arquivos_item (filial, nomearquivo, id_integracao_arquivos, arquivo, tipodiretorio, hasharquivo, datahoralog, erro, status) " +
                            "VALUES (@filial, @nome, @integracao, @arquivo, 1, @hash, @data, @erro, 1)",
                ("@filial", filial), ("@nome", (string)Field(item, "NomeArquivo") ?? ""), ("@integracao", integracao), ("@arquivo", arquivo),
                ("@hash", hash), ("@data", data == null || data.Value.Year < 1000 ? DateTime.Now : data.Value), ("@erro", erro));
            if (erro == "ok")
                Exec("INSERT INTO integracao_arquivos_item (filial, nomearquivo, id_integracao_arquivos, arquivo, tipodiretorio, hasharquivo, datahoralog, erro, status) " +
                     "SELECT d.filial, i.nomearquivo, i.id_integracao_arquivos, i.arquivo, 0, i.hasharquivo, NOW(), '', 0 " +
                     "FROM integracao_arquivos_item i JOIN (SELECT DISTINCT filial FROM integracao_arquivos_diretorio " +
                     "WHERE id_integracao_arquivos = @integracao AND tipodiretorio = 0 AND filial <> @filial) d WHERE i.id = @id",
                     ("@integracao", integracao), ("@filial", filial), ("@id", id));
            return Query(SelectItens(false) + " WHERE id = @id", ("@id", id)).Single();
        }

        private static object EachItem(JToken body, Func<JObject, object> action)
        {
            if (body is JArray array)
                return array.Select(t => action(Object(t))).ToList();
            return action(Object(body));
        }

        // ---------------------------------------------------------------- cargacentralizada

        /// <summary>
        /// PUT without a body, as DistribuicaoCargaController sends them: RegistrarExecucao/{controle}/{caixa},
        /// RegistrarFalha/{controle}/{caixa}/{mensagem} (caixa 0: the whole load, e.g. its hash does not match),
        /// AtualizaProcessamento/{controle}/{status}. Sets the load's status and logs the outcome in carga_pdv_log.
        /// </summary>
        private static object RegistraCarga(string evento, string rest, int? status)
        {
            var args = rest.Split(new[] { '/' }, 3);
            if (args.Length < 2 || !long.TryParse(args[0], out var controle) || !int.TryParse(args[1], out var valor)
                || (status == null && (valor < 1 || valor > 5)))
                throw new HttpError(400, status == null ? "Expected AtualizaProcessamento/{controle}/{status 1..5}" : $"Expected {evento}/{{controle}}/{{caixa}}[/{{mensagem}}]");
            int? caixa = status == null ? (int?)null : valor;
            status = status ?? valor;
            var mensagem = args.Length > 2 ? args[2] : null;
            if (Exec("UPDATE carga_pdv SET status = @status WHERE controle = @controle", ("@status", status), ("@controle", controle)) == 0
                && Convert.ToInt64(Scalar("SELECT COUNT(*) FROM carga_pdv WHERE controle = @controle", ("@controle", controle))) == 0)
                throw new HttpError(404, $"Load {controle} not found");
            Exec("INSERT INTO carga_pdv_log (controle, evento, caixa, status, mensagem) VALUES (@controle, @evento, @caixa, @status, @mensagem)",
                ("@controle", controle), ("@evento", evento), ("@caixa", caixa), ("@status", status), ("@mensagem", mensagem));
            return true;
        }

        // ---------------------------------------------------------------- helpers

        private static void Verb(string verb, params string[] allowed)
        {
            if (!allowed.Contains(verb)) throw new HttpError(405, $"Use {string.Join(" or ", allowed)}");
        }

        /// <summary>
        /// The program's raw filter: "and ..." (label queue) follows "WHERE 1=1", anything else follows
        /// "WHERE"; empty means no filter.
        /// </summary>
        private static string Where(string filter)
        {
            filter = (filter ?? "").Trim();
            if (filter == "") return "";
            return filter.StartsWith("and ", StringComparison.OrdinalIgnoreCase) ? " WHERE 1=1 " + filter : " WHERE " + filter;
        }

        private static int Int(string text, string shape)
        {
            if (!int.TryParse(text.Trim('/'), out var value)) throw new HttpError(400, "Expected " + shape);
            return value;
        }

        private static int OptionalInt(string text) => text.Trim('/') == "" ? -1 : Int(text, "an optional /{empresa}");

        private static List<long> Ids(string text)
        {
            var ids = new List<long>();
            foreach (var part in text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!long.TryParse(part.Trim(), out var id)) throw new HttpError(400, "Ids must be numbers separated by commas");
                ids.Add(id);
            }
            return ids;
        }

        private static List<long> Ids(JToken body)
        {
            if (body is JArray array && array.All(t => t.Type == JTokenType.Integer)) return array.Select(t => (long)t).ToList();
            throw new HttpError(400, "Expected a JSON array of ids");
        }

        private static string InList(List<long> ids, out (string, object)[] ps)
        {
            if (ids.Count == 0) { ps = new (string, object)[0]; return "(NULL)"; }
            ps = ids.Select((id, i) => ($"@id{i}", (object)id)).ToArray();
            return "(" + string.Join(", ", ps.Select(p => p.Item1)) + ")";
        }

        private static JObject Object(JToken body) =>
            body as JObject ?? throw new HttpError(400, "Expected a JSON object");

        private static JToken Field(JObject item, string name) =>
            item.GetValue(name, StringComparison.OrdinalIgnoreCase) is JToken t && t.Type != JTokenType.Null ? t : null;

        private static MySqlCommand Command(MySqlConnection connection, string sql, (string, object)[] ps)
        {
            var command = new MySqlCommand(sql, connection);
            foreach (var (name, value) in ps) command.Parameters.AddWithValue(name, value ?? DBNull.Value);
            return command;
        }

        private static List<Dictionary<string, object>> Query(string sql, params (string, object)[] ps)
        {
            var rows = new List<Dictionary<string, object>>();
            using (var connection = new MySqlConnection(_connectionString))
            {
                connection.Open();
                using (var reader = Command(connection, sql, ps).ExecuteReader())
                    while (reader.Read())
                    {
                        var row = new Dictionary<string, object>();
                        for (int i = 0; i < reader.FieldCount; i++)
                            row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                        rows.Add(row);
                    }
            }
            return rows;
        }

        private static object Scalar(string sql, params (string, object)[] ps)
        {
            using (var connection = new MySqlConnection(_connectionString))
            {
                connection.Open();
                return Command(connection, sql, ps).ExecuteScalar();
            }
        }

        private static int Exec(string sql, params (string, object)[] ps)
        {
            using (var connection = new MySqlConnection(_connectionString))
            {
                connection.Open();
                return Command(connection, sql, ps).ExecuteNonQuery();
            }
        }

        private static long Insert(string sql, params (string, object)[] ps)
        {
            using (var connection = new MySqlConnection(_connectionString))
            {
                connection.Open();
                var command = Command(connection, sql, ps);
                command.ExecuteNonQuery();
                return command.LastInsertedId;
            }
        }
    }
}
