/*
 * File-integration entry serialized with Newtonsoft: id, integration id, description, extension,
 * active flag and its list of directories. Posiciona and Excluso are JsonIgnore, so they never
 * appear in the JSON.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ElriLia.Net.Models
{
    public class MIntegracaoArquivo
    {
        /// <summary>
        /// Has no JsonProperty, so Newtonsoft uses the property name as the JSON key.
        /// </summary>
        public IList<MIntegracaoArquivoDiretorio> ListaDiretoriosArquivos { get; set; }

        /// <summary>
        /// Written with a lowercase key, as with descricao.
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }
        
        [JsonProperty("Id_Integracao")]
        public int Id_Integracao { get; set; }

        [JsonProperty("descricao")]
        public string Descricao { get; set; }

        [JsonProperty("Extensao")]
        public string Extensao {  get; set; }

        [JsonProperty("Ativo")]
        public Boolean Ativo { get; set; }

        [JsonIgnore]
        public bool Posiciona { get; set; }

        [JsonIgnore]
        public bool Excluso { get; set; }
    }
}
