/*
 * Describes a load exchanged as JSON through Newtonsoft: control number, company, status, target
 * boxes, file name and hash, timestamp, load type, and the file bytes with their size.
 * CaminhoArquivo and HashValido are marked JsonIgnore, so they stay out of the JSON.
 */
using ElriLia.Net.Controller;
using Newtonsoft.Json;
using System;

namespace ElriLia.Net.Models
{
    public class MCargaPDV
    {
        [JsonProperty("Controle")]
        public long Controle { get; set; }
        [JsonProperty("Emp_Codigo")]
        public int Emp_Codigo { get; set; }
        [JsonProperty("Status")]
        public EnuStatusCargas Status { get; set; }
        [JsonProperty("Caixas_Envio")]
        public string Caixas_Envio { get; set; }
        [JsonProperty("Arquivo_Hash")]
        public string Arquivo_Hash { get; set; }
        [JsonProperty("Arquivo_Nome")]
        public string Arquivo_Nome { get; set; }
        [JsonProperty("Data_Hora_Carga")]
        public DateTime Data_Hora_Carga { get; set; }
        /// <summary>
        /// The enum type is nested in DistribuicaoCargaController, reached through the Controller
        /// using.
        /// </summary>
        [JsonProperty("Tipo_Carga")]
        public DistribuicaoCargaController.EnuTipoCargas Tipo_Carga { get; set; }
        /// <summary>
        /// Newtonsoft writes a byte array as a Base64 string and reads it back the same way.
        /// </summary>
        [JsonProperty("Arquivo")]
        public byte[] Arquivo { get; set; }
        [JsonProperty("Arquivo_Tamanho")]
        public int Arquivo_Tamanho { get; set; }

        [JsonIgnore]
        public string CaminhoArquivo { get; set; }
        [JsonIgnore]
        public bool HashValido { get; set; }

        /// <summary>
        /// PENDENTE starts at 1, so the rest follow: EXECUTADA 2, CANCELADA 3, ERRO 4, FINALIZADA
        /// 5. An incoming 0 matches no member.
        /// </summary>
        public enum EnuStatusCargas 
        {
            PENDENTE = 1,
            EXECUTADA,
            CANCELADA,
            ERRO,
            FINALIZADA
        }
    }
}
