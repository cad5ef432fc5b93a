/*
 * Options for producing a Crystal Reports document: name, title, selection, export type and paths,
 * e-mail recipients and text, target printer, page size, and the ReportDocument itself.
 */
using System.Windows;
using CrystalDecisions.CrystalReports.Engine;
using PellaRex.Net.Controller;
using PellaRex.Net.Modelos;

namespace PellaRex.Net.Modelos
{
    public class mCrystalObject
    {
        public string Filiais { get; set; } = null;

        public string NomeRelatorio { get; set; }

        public string TituloRelatorio { get; set; }
        public string SelecaoRelatorio { get; set; } = null;

        public bool ValidaSeExisteRegistro { get; set; } = true;

        public string EmailListaEnderecos { get; set; }
        public string EmailAssunto { get; set; }
        public string EmailMensagem { get; set; }

        /// <summary>
        /// TelaExibeAguarde, Filiais, SelecaoRelatorio and LocalArquivoRelatorio start null,
        /// Impressora starts empty and ValidaSeExisteRegistro starts true.
        /// </summary>
        public System.Windows.Forms.Form TelaExibeAguarde { get; set; } = null;
        public bool ExibeGroupTree { get; set; }
        /// <summary>
        /// Width_Inch and Height_Inch are whole numbers and start at -1.
        /// </summary>
        public int Width_Inch { get; set; } = -1;
        public int Height_Inch { get; set; } = -1;
        public string VersaoSistema { get; set; }
        public int VersaoRPT { get; set; }
        public string Impressora { get; set; } = string.Empty;
        public CrystalReportController.EnuTipoExportacao TipoExportacao { get; set; }
        /// <summary>
        /// The e-mail mode starts at NaoEnviar.
        /// </summary>
        public CrystalReportController.EnuEnviarEmail TipoEnvioEmail { get; set; } = CrystalReportController.EnuEnviarEmail.NaoEnviar;
        public string LocalArquivoRelatorio { get; set; } = null;
        public string LocalExportacaoArquivo { get; set; }

        /// <summary>
        /// A public field, not a property, that defaults to true; ImpressaoDireta below defaults to
        /// false.
        /// </summary>
        public bool DroparTabelasTempAposEmissao = true;
        public bool ImpressaoDireta { get; set; } = false;  
        public ReportDocument ReportSource { get; set; }

        public Enums.TipoOperacaoCrystalReport TipoOperacaoCrystal { get; set; }
    }
}
