/*
 * Wraps HTTP calls to a JSON web API whose base address is Repositorio.UriStandart; only the GET
 * methods accept a different base. Each call creates and disposes its own HttpClient and blocks on
 * .Result. The exception is GetTaskAsync, which awaits the calls and unwraps a ResultadoTask
 * envelope whose Texto holds the real JSON. Successful response bodies are deserialized into the
 * requested type with Newtonsoft.Json. A non-success status gives default, false or an empty list,
 * and any exception is logged and swallowed, so the same result covers both cases. PostAsyncFile
 * uploads files as multipart form data, naming each part with a key built by RecuperaHash.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using static PellaRex.Net.Enums;
using PellaRex.Net.Interface;
using PellaRex.Net.Modelos;
using Newtonsoft.Json;

namespace PellaRex.Net.Controller
{
    public class HttpCoreNetController : IHttpCoreNetController
    {

        /// <summary>
        /// Realiza métodos do tipo GET 
        /// e cria um Objeto 
        /// do tipo passado por parametro pelo usuário.
        /// </summary>
        /// <typeparam name="T">Tipo do objeto que a API retorna</typeparam>
        /// <param name="endPoint_">EndPoint de comunicação com a API</param>
        /// <param name="uriPadrao">Uri de comunicação com a API</param>
        /// <returns></returns>
        public T GetAsync<T>(string endPoint_, string uriPadrao = null)
        {
            // Stays default (null for reference types) when the status is unsuccessful or when any
            // step throws.
            T retorno = default;
            HttpResponseMessage response = null;
            try
            {

                using (var httpClient = new HttpClient())
                {
                    // A non-blank uriPadrao replaces the shared base address, and endPoint_ is
                    // then resolved relative to whichever base is used.
                    string uri = Repositorio.UriStandart;
                    if (!string.IsNullOrWhiteSpace(uriPadrao))
                        uri = uriPadrao;

                    httpClient.BaseAddress = new System.Uri(uri);
                    // .Result blocks the calling thread until the response arrives; a failure
                    // inside the task surfaces as an AggregateException.
                    response = httpClient.GetAsync(endPoint_).Result;

                }

                // The body is read after the client is disposed. This works because GetAsync, with
                // its default completion option, has already buffered the content.
                if (response.IsSuccessStatusCode)
                {
                    string json = response.Content.ReadAsStringAsync().Result;
                    retorno = JsonConvert.DeserializeObject<T>(json);
                }
            }
            catch (Exception error)
            {
                // Unlike the other methods here, the log text also includes the stack trace.
                PellaRexNet.Me.Library.EscreverLog(MethodBase.GetCurrentMethod().Name, error.Message + "\n" + error.StackTrace + "\nEnPoint: " + endPoint_, TipoLog.Erro, Repositorio.LocalGeracaoLog, false);
            }
            return retorno;
        }

        /// <summary>
        /// Realiza métodos do tipo DeleteAsync 
        /// </summary>
        /// <param name="endPoint_">EndPoint de comunicação com a API</param>
        /// <returns></returns>
        public bool DeleteAsync(string endPoint_)
        {
            // True only for a 2xx status. A network error or a malformed base address is logged
            // and gives false.
            bool retorno = false;
            HttpResponseMessage response = null;

            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    httpClient.BaseAddress = new Uri(Repositorio.UriStandart);
                    response = httpClient.DeleteAsync(endPoint_).Result;
                }

                retorno = response.IsSuccessStatusCode;

            }
            catch (Exception error)
            {
                PellaRexNet.Me.Library.EscreverLog(MethodBase.GetCurrentMethod().Name, error.Message + "\nEnPoint: " + endPoint_, TipoLog.Erro, Repositorio.LocalGeracaoLog, false);
            }
            return retorno;
        }

        /// <summary>
        /// Like the bool DeleteAsync, but deserializes the body into T on success. The response is
        /// disposed here once the body has been read.
        /// </summary>
        public T DeleteAsync<T>(string endpoint)
        {
            T resultado = default;

            try
            {

                using (HttpClient httpClient = new HttpClient())
                {
                    httpClient.BaseAddress = new Uri(Repositorio.UriStandart);

                    using (HttpResponseMessage webResponse = httpClient.DeleteAsync(endpoint).Result)
                    {
                        if (webResponse.IsSuccessStatusCode)
                        {
                            string jsonTmp = webResponse.Content.ReadAsStringAsync().Result;
                            resultado = JsonConvert.DeserializeObject<T>(jsonTmp);
                        }
                    }
                }
            }
            catch (Exception error)
            {
                PellaRexNet.Me.Library.EscreverLog(MethodBase.GetCurrentMethod().Name, error.Message + "\nEnPoint: " + endpoint, TipoLog.Erro, Repositorio.LocalGeracaoLog, false);
            }

            return resultado;
        }


        /// <summary>
        /// Realiza métodos do tipo PutAsync 
        /// </summary>
        /// <param name="endPoint_">EndPoint de comunicação com a API</param>
        /// <returns></returns>
        public bool PutAsync(string endPoint_)
        {
            // Sends a PUT with no body, so any data must travel in endPoint_ itself, for example
            // as a query string.
            bool retorno = false;
            HttpResponseMessage response = null;
            try
            {

                using (var httpClient = new HttpClient())
                {
                    httpClient.BaseAddress = new System.Uri(Repositorio.UriStandart);
                    response = httpClient.PutAsync(endPoint_, null).Result;
                }

                retorno = response.IsSuccessStatusCode;

            }
            catch (Exception error)
            {
                PellaRexNet.Me.Library.EscreverLog(MethodBase.GetCurrentMethod().Name, error.Message + "\nEnPoint: " + endPoint_, TipoLog.Erro, Repositorio.LocalGeracaoLog, false);
            }
            return retorno;
        }

        /// <summary>
        /// Realiza métodos do tipo PostAsync 
        /// </summary>
        /// <param name="endPoint">EndPoint de comunicação com a API</param>
        public bool PostAsync(string endPoint, object json = null)
        {
            bool retorno = false;
            HttpResponseMessage response = null;

            try
            {

                // Without json the POST carries no body. With json, the object is serialized to
                // JSON and sent as UTF-8 with the application/json content type.
                StringContent conteudo = null;
                if (json != null)
                    conteudo = new StringContent(JsonConvert.SerializeObject(json), Encoding.UTF8, "application/json");

                using (HttpClient httpClient = new HttpClient())
                {
                    httpClient.BaseAddress = new Uri(Repositorio.UriStandart);

                    response = httpClient.PostAsync(endPoint, conteudo).Result;
                    retorno = response.IsSuccessStatusCode;
                }

            }
            catch (Exception error)
            {
                PellaRexNet.Me.Library.EscreverLog(MethodBase.GetCurrentMethod().Name, error.Message + "\nEnPoint: " + endPoint, TipoLog.Erro, Repositorio.LocalGeracaoLog, false);
            }

            return retorno;
        }

        /// <summary>
        /// Realiza métodos do tipo POST, passando parametro      
        /// </summary>
        /// <typeparam name="T">Tipo do objeto que a API retorna</typeparam>
        /// <param name="endPoint">EndPoint de comunicação com a API</param>
        /// <param name="json">objeto a ser enviado</param>
        public T PostAsync<T>(string endPoint, object json = null)
        {
            // Returns default both for an unsuccessful status and for a logged error. The body is
            // read while the client is still in scope.
            T retorno = default;
            HttpResponseMessage response = null;
            try
            {
                StringContent conteudo = null;
                if (json != null)
                    conteudo = new StringContent(JsonConvert.SerializeObject(json), Encoding.UTF8, "application/json");// apenas para Post ou Put

                using (var httpClient = new HttpClient())
                {
                    httpClient.BaseAddress = new System.Uri(Repositorio.UriStandart);

                    response = httpClient.PostAsync(endPoint, conteudo).Result;
                    if (response.IsSuccessStatusCode)
                    {
                        string jsonTmp = response.Content.ReadAsStringAsync().Result;
                        retorno = JsonConvert.DeserializeObject<T>(jsonTmp);
                    }
                }
            }
            catch (Exception error)
            {
                PellaRexNet.Me.Library.EscreverLog(MethodBase.GetCurrentMethod().Name, error.Message + "\nEnPoint: " + endPoint, TipoLog.Erro, Repositorio.LocalGeracaoLog, false);
            }

            return retorno;
        }

        /// <summary>
        /// Método que envia os arquivos a serem importados pela API
        /// </summary>
        /// <param name="endPoint"> EndPoint de comunicação com a API</param>
        /// <param name="files"> Lista de Arquivos</param>
        /// <returns></returns>
        public IList<MArquivo> PostAsyncFile(string endPoint, IList<MArquivo> files)
        {

            // Starts as an empty list, stays empty on a non-success status, and becomes null after
            // an exception, so callers must check for both. A null files argument also ends up
            // null through the catch.
            IList<MArquivo> retorno = new List<MArquivo>();
            try
            {
                using MultipartFormDataContent form = new MultipartFormDataContent(); // disposing it closes the files' streams
                // Files whose FileName does not exist are skipped without notice. Each remaining
                // file becomes a form part named by its hash key, with the full path as the part's
                // file name.
                foreach (var file in files)
                {
                    FileInfo fileInfo = new FileInfo(file.FileName);
                    if (!fileInfo.Exists)
                        continue;

                    string key = RecuperaHash(fileInfo.FullName);

                    // Each stream must stay open until the POST below has sent it, so it is left
                    // to the form rather than closed here.
                    FileStream fs = File.OpenRead(fileInfo.FullName);
                    form.Add(new StreamContent(fs), key, fileInfo.FullName);
                }
                using (var httpClient = new HttpClient())
                {
                    httpClient.BaseAddress = new System.Uri(Repositorio.UriStandart);

                    // If every file was skipped, the form is posted with no parts.
                    HttpResponseMessage response = httpClient.PostAsync(endPoint, form).Result;
                    if (response.IsSuccessStatusCode)
                    {
                        string jsonTmp = response.Content.ReadAsStringAsync().Result;
                        retorno = JsonConvert.DeserializeObject<IList<MArquivo>>(jsonTmp);
                    }
                }

            }
            catch (Exception error)
            {
                retorno = null;
                PellaRexNet.Me.Library.EscreverLog(MethodBase.GetCurrentMethod().Name, error.Message + "\nEnPoint: " + endPoint, TipoLog.Erro, Repositorio.LocalGeracaoLog, false);
            }

            return retorno;
        }

        /// <summary>
        /// Recupera Hash de um arquivo
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string RecuperaHash(string fileName)
        {
            // A missing file gives an empty key.
            FileInfo fileInfo = new FileInfo(fileName);
            if (!fileInfo.Exists)
                return "";

            // The key is the first 20 characters of this hash text, when it is at least that long,
            // followed by the file's local creation time of day with ':' and '.' removed. For
            // example, 14:05:09.1234567 adds "1405091234567", and 14:05:09 with no fraction adds
            // "140509".
            string hashTexto = PellaRexNet.Me.Library.RecuperaHash256Arquivo(fileName);

            StringBuilder hash = new StringBuilder();

            if (hashTexto.Length >= 20)
                hash.Append(hashTexto.Substring(0, 20));

            hash.Append(fileInfo.CreationTime.TimeOfDay.ToString().Replace(":", "").Replace(".", ""));

            return hash.ToString();
        }

        /// <summary>
        /// Cria um HttpClient a partir da Url
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        private HttpClient CriaHttpClient(string uri)
        {
            // The OR keeps any protocols already enabled. ServicePointManager is static, so this
            // change reaches beyond this one client.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // Requests through this client give up after 10 seconds, and the Accept header asks
            // for JSON only.
            HttpClient httpClient = new HttpClient
            {
                BaseAddress = new System.Uri(uri),
                Timeout = TimeSpan.FromSeconds(10)
            };

            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Accept.Add(
                new MediaTypeWithQualityHeaderValue("application/json"));

            return httpClient;
        }

        /// <summary>
        /// Only this method uses CriaHttpClient, so only it gets the 10-second timeout and the JSON
        /// Accept header. A timeout is caught and logged like any other error.
        /// </summary>
        public async Task<T> GetTaskAsync<T>(string endPoint, string uriPadrao = null)
        {
            T response = default;

            try
            {
                string uri = Repositorio.UriStandart;
                if (!string.IsNullOrWhiteSpace(uriPadrao))
                    uri = uriPadrao;


                using (var httpClient = CriaHttpClient(uri))
                {
                    using (var webResponse = await httpClient.GetAsync(endPoint))
                    {
                        if (webResponse.IsSuccessStatusCode)
                        {
                            var jsonTmp = await webResponse.Content.ReadAsStringAsync();

                            // The body is deserialized twice: first as a ResultadoTask envelope,
                            // then its Texto string into T. A null envelope, such as a body of
                            // "null", leaves the default.
                            var taskResponse = JsonConvert.DeserializeObject<ResultadoTask>(jsonTmp);
                            if (taskResponse != null)
                                response = JsonConvert.DeserializeObject<T>(taskResponse.Texto);
                        }
                    }
                }
            }
            catch (Exception error)
            {
                PellaRexNet.Me.Library.EscreverLog(MethodBase.GetCurrentMethod().Name, error.Message + "\nEnPoint: " + endPoint, TipoLog.Erro, Repositorio.LocalGeracaoLog, false);
            }

            return response;
        }

        /// <summary>
        /// Retira as aspas duplas do começo e fim do texto e manipula caracteres especiais de um texto Json
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        private string AjustaJson(string json)
        {
            return json.Trim(new char[] { '\"' }).Replace("\\\"", "\"").Replace("\\\\", "\\");
        }

        /// <summary>
        /// Returns the slice from the first "[" to the last "]" inclusive, or null for blank text.
        /// For example, "ok [1,2] fim" gives "[1,2]", while "a [1] b [2]" gives "[1] b [2]".
        /// </summary>
        public string AjustaChavesJson(string texto)
        {
            if (string.IsNullOrWhiteSpace(texto))
                return null;

            string retorno;

            // A text without a "[" before its last "]" holds no list.
            if (texto.IndexOf("[") < 0 || texto.LastIndexOf("]") < texto.IndexOf("["))
                return null;

            try
            {
                // The length is the last "]" index minus the first "[" index plus one; for
                // example, "[" at 3 and "]" at 7 give 5 characters.
                retorno = texto.Substring(texto.IndexOf("["), texto.LastIndexOf("]") - texto.IndexOf("[") + 1);
            }
            catch
            {

                throw;
            }

            return retorno;
        }

    }
}
