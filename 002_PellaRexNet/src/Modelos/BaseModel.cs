/*
 * Base class for entity models. Subclass constructors set NomeEntidade to their table name, and
 * BancoConexao defaults to velrivel. Of the base properties only Id lacks JsonIgnore, so it is the
 * only one that reaches JSON.
 */
using PellaRex.Net.Modelos;
using Newtonsoft.Json;

namespace PellaRex.Net.Modelos
{    
    public class BaseModel
    {
        [JsonIgnore]
        public virtual Enums.BancoConexao BancoConexao { get; set; } = Enums.BancoConexao.velrivel;

        public virtual long Id { get; set; }

        [JsonIgnore]
        public virtual string NomeEntidade { get; set; }

        [JsonIgnore]
        public virtual string DescricaoEntidade { get; set; }

        [JsonIgnore]
        public virtual long IndexIncrement { get; set; }

        [JsonIgnore]
        public virtual string xModuloAuditoria { get; set; }

        [JsonIgnore]
        public virtual string xHistoricoAuditoria { get; set; }

        /// <summary>
        /// Holds one member per base property, in a different order from the declarations.
        /// </summary>
        public enum EnuProperty
        {
            Id,NomeEntidade,BancoConexao,IndexIncrement,DescricaoEntidade,xModuloAuditoria,xHistoricoAuditoria
        }
    }
}
