/*
 * Print queue entry for the filarelatorios table, nested in the partial FilaImpressao next to its
 * map. Each DataMember name matches its property name. QtdImpressao, ExisteImpressora and Rpt are
 * marked IgnoreDataMember, and QuantidadeImpressao has no attribute.
 */
using System;
using System.Runtime.Serialization;
using PellaRex.Net.Modelos;
using Newtonsoft.Json;

namespace PellaRex.Net.Modelos
{
    public partial class FilaImpressao
    {

        public class MImpressaoRelatorio : BaseModel
        {
            public MImpressaoRelatorio()
            {
                this.NomeEntidade = "filarelatorios";
            }

            [DataMember(Name = "Id")]
            public override long Id { get => base.Id; set => base.Id = value; }
            [DataMember(Name = "NomeMaquina")] public string NomeMaquina { get; set; }
            [DataMember(Name ="Impressora")] public string Impressora { get; set;}
            [DataMember(Name = "UserLog")] public int UserLog { get; set; }
            [DataMember(Name = "DataHoraLog")] public DateTime DataHoraLog { get; set; }
            public int QuantidadeImpressao { get; set; }
            /// <summary>
            /// Raw file bytes, which ImpressaoRelatorioMap saves as a blob column.
            /// </summary>
            [DataMember(Name = "Arquivo")] public byte[] Arquivo { get; set; }
            [DataMember(Name = "Id_Impressora")] public int Id_Impressora { get; set; }
            /// <summary>
            /// ImpressaoRelatorioMap stores this as its integer value.
            /// </summary>
            [DataMember(Name ="StatusImpressao")] public Enums.enumStatusImpressaoRelatorio StatusImpressao { get; set; }
            [DataMember(Name ="FonteImpressao")] public string FonteImpressao { get; set; }
            [DataMember(Name ="NomeArquivo")] public string NomeArquivo { get; set; }
            [DataMember(Name="Us_Nome")] public string Us_Nome { get; set;}
            [IgnoreDataMember] public Int64 QtdImpressao { get; set; }
            [IgnoreDataMember] public bool ExisteImpressora { get; set; }
            [IgnoreDataMember] public string Rpt { get; set;}
        }
    }
}
