/*
 * Directory entry of a file integration: path, directory type, branch, file bytes and a
 * confirmation flag. ListaDiretorios lets each entry hold child entries of the same type.
 */
using System.Collections.Generic;

namespace ElriLia.Net.Models
{
    public class MIntegracaoArquivoDiretorio
    {
        public IList<MIntegracaoArquivoDiretorio> ListaDiretorios { get; set; }

        public int Id { get; set; }

        public int Id_Integracao_Arquivos { get; set; }

        public string Diretorio { get; set; }

        public EnumTipoDiretorio TipoDiretorio { get; set; }

        public int Filial { get; set; }

        public byte[] Arquivo { get; set; }

        public bool OperacaoConfirmada { get; set; }
    }
}
