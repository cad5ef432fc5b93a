/*
 * Holds one "impressora_de_relatorio" record: machine hostname, printer name, active flag,
 * description, last log time and status, users and a print count.
 */
using System;

namespace PellaRex.Net.Modelos
{
    public class mImpressora : BaseModel
    {
        public mImpressora() { NomeEntidade = "impressora_de_relatorio"; }

        public string HostnameMaquina { get; set; }
        public string NomeImpressora { set; get; }
        public bool Ativo { get; set; }
        public string Descricao { get; set; }
        public DateTime DataHoraLog { get; set; }
        public string UltimoStatus { get; set; }
        public string Usuarios { get; set; }
        public long QtdImpressao { get; set; }
    }
}
