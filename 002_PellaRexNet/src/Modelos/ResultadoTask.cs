/*
 * Task result whose JSON keys are id, result and exception; Texto and Erro carry the last two.
 */
using PellaRex.Net.Modelos;
using Newtonsoft.Json;

namespace PellaRex.Net.Modelos
{
    public class ResultadoTask
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("result")]
        public string Texto { get; set; }

        [JsonProperty("exception")]
        public string Erro { get; set; }
    }
}
