/*
 * Declares an HTTP client wrapper built around endpoint strings: typed get, post and delete, plain
 * bool results for delete, put and post, and upload of an MArquivo list.
 */
using System.Collections.Generic;
using System.Collections;
using System.Net.Http.Headers;
using PellaRex.Net.Modelos;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Net.Http;
using PellaRex.Net.Controller;
using PellaRex.Net.Forms;

namespace PellaRex.Net.Interface
{
    public interface IHttpCoreNetController
    {
        /// <summary>
        /// Despite the Async name, GetAsync returns T directly; only GetTaskAsync returns a
        /// Task&lt;T&gt;.
        /// </summary>
        T GetAsync<T>(string endPoint_, string uriPadrao = null);
        bool DeleteAsync(string endPoint_);
        /// <summary>
        /// PutAsync takes only the endpoint, with no body argument.
        /// </summary>
        bool PutAsync(string endPoint_);
        bool PostAsync(string endPoint, object json = null);
        IList<MArquivo> PostAsyncFile(string endPoint, IList<MArquivo> files);
        T PostAsync<T>(string endPoint, object json = null);
        T DeleteAsync<T>(string endpoint);
        Task<T> GetTaskAsync<T>(string endPoint, string uriPadrao = null);
     }
}
