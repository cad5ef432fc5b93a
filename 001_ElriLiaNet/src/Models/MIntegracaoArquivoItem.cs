/*
 * Record of one integrated file: branch, name, owning integration-file id, bytes, directory type,
 * hash, log time, error text and a boolean status.
 */
using System;

namespace ElriLia.Net.Models
{
    public class MIntegracaoArquivoItem
    {
        public long Id { get; set; }

        public int Filial { get; set; }

        public string NomeArquivo { get; set; }

        public int Id_Integracao_Arquivos { get; set; }

        public byte[] Arquivo { get; set; }

        public EnumTipoDiretorio TipoDiretorio { get; set; }

        public string HashArquivo { get; set; }

        public DateTime DataHoraLog { get; set; }
        
        public string Erro { get; set; }
        
        public bool Status { get; set; }
    }
}
