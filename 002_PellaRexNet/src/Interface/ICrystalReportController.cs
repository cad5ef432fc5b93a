using CrystalDecisions.Shared;
using PellaRex.Net.Controller;
using PellaRex.Net.Modelos;
using System.Threading.Tasks;

namespace PellaRex.Net.Interface
{
    /// <summary>
    /// Defaults on the optional parameters below are compiled into each caller, so changing one
    /// takes effect only in callers that are rebuilt.
    /// </summary>
    public interface ICrystalReportController
    {
        /// <summary>
        /// Add formula and value
        /// </summary>
        void AddFormula(string nomeFormula, object valorFormula, string nomeRpt = null);
        void AddFormulaOrdenacao(string nomeFormula, string valorFormula);
        void AddRecordSelectionFormula(string formula, string nomeSubReport_ = null);
        void AddTabelaTemporaria(string nomeTabelaTemporaria, string nomeTabelaOriginal);
        void AddOrdenacao(string nomeCampoOrdenacao, SortDirection tipoOrdenacao);
        /// <summary>
        /// Most of the ten parameters are optional. Add new ones at the end so existing positional
        /// calls keep their meaning.
        /// </summary>
        string ShowParametros(string nomeRelatorio_, string tituloRelatorio_, string filiais_, string selecaoRelatorio_ = "", bool validaSeExisteRegistro = true, object telaExibeAguarde = null, int width_inch = -1, int heigth_inch = -1, bool droparTabelasTemporarias = true, bool exibeAguarde = false);
        /// <summary>
        /// Monta todo report em background dado um modelo mCrystalObject
        /// </summary>
        void Setup(mCrystalObject modeloCrystal);
        /// <summary>
        /// Método para exibir o relatório ativo do crystal Report
        /// </summary>
        void Show(mCrystalObject modeloCrystal = null);
        /// <summary>
        /// Se current process está na sessão 1 adiciona na fila de impressao
        /// </summary>
        bool AddArquivoFilaImpressao(Modelos.FilaImpressao.MImpressaoRelatorio modelo);
        /// <summary>
        /// Derruba em estado de origem todos dados
        /// </summary>
        void Clear();
        /// <summary>
        /// Exclui os arquivos temporários no diretõrio do Machine
        /// </summary>
        void ExcluirArquivosTemporarios();
        /// <summary>
        /// Path do relatório a ser aberto e a forma de exportação
        /// </summary>
        string ExportParametros(string caminhoRpt, CrystalReportController.EnuTipoExportacao formato, string localGeracaoArquivo = null);
        /// <summary>
        /// Exporta o relatório para PDF e salva o arquivo na pasta temp.
        /// A string retornada é o nome do arquivo gerado para abrí-lo em outro momento.
        /// </summary>  
        string Export(mCrystalObject modelo);
        string RecuperaIdsCrystal(string nomeCampo, string texto);
        void ImpressaoDiretaSelecionaImpressora();
        /// <summary>
        /// Se a impressora tiver como parâmetro null deverá ser selecionada uma impressora para ser enviado o relatório.
        /// </summary>
        void ImpressaoDireta(string impressora);
        /// <summary>
        /// The model is passed by ref, so the implementation may replace the caller's reference.
        /// </summary>
        void ExportarcomStatus(ref mCrystalObject modelo);
        /// <summary>
        /// This overload takes an mCrystalObject. The one below takes a report path and returns a
        /// string, and the argument type picks which one runs.
        /// </summary>
        Task<bool> ExportarRelatorioAsync(mCrystalObject modelo);
        void DroparTabelaTemporaria();
        int VersaoRelatorio(string relatorio);
        /// <summary>
        /// nomeDataTable is optional and defaults to null.
        /// </summary>
        void AddDataTable(System.Data.DataTable objDataTable, string nomeDataTable = null);

        /// <summary>
        /// Método que criar um relatório com formatos
        /// </summary>
        Task<string> ExportarRelatorioAsync(string localCompletoRelatorio, CrystalReportController.EnuTipoExportacao tipoExportacao = CrystalReportController.EnuTipoExportacao.enuPDF, string localExportacao = null);

        /// <summary>
        /// Método que criar um relatório com formatos
        /// </summary>
        string ExportarRelatorio(string localCompletoRelatorio, CrystalReportController.EnuTipoExportacao tipoExportacao = CrystalReportController.EnuTipoExportacao.enuPDF, string localExportacao = null);
    }
}
