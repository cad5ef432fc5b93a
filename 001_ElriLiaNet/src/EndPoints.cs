/*
 * Holds the relative route strings of the web API the application calls, grouped by base path.
 * EndPoints joins each base and suffix as compile-time constants, while EndPointIntegracaoArquivos
 * builds its routes at run time through Util.RetornaUrl and keeps them in static fields.
 */
namespace ElriLia.Net
{
    /// <summary>
    /// Every member is a const, so the compiler joins the base and suffix and each value is a fixed
    /// literal such as "api/etiqueta/Fila/".
    /// </summary>
    public class EndPoints
    {
        /// <summary>
        /// The private bases are only prefixes, so changing one changes every route in this class
        /// that is built from it.
        /// </summary>
        private const string apiBaseUtil = "api/utilconcentrador/";
        public const string UrlGetParametro = apiBaseUtil + "RecuperaParametro/";
        public const string UrlGetListEmpresas = apiBaseUtil + "Empresas/";

        private const string apiBaseEtiqueta = "api/etiqueta/";
        /// <summary>
        /// Some routes end in a slash and some don't. The slash is part of the value, so anything
        /// joined afterwards follows it directly.
        /// </summary>
        public const string UrlGetListEtiquetas = apiBaseEtiqueta + "Fila/";
        public const string UrlDeleteEtiquetas = apiBaseEtiqueta + "DeleteRegistros/";
        public const string UrlUpdateImpresso = apiBaseEtiqueta + "AtualizaFila";
        public const string UrlStatusApi = apiBaseEtiqueta + "StatusApi/";
        public const string UrlGetListEtiqueta = apiBaseEtiqueta + "ListaEtiquetas";

        private const string apiBaseCarga = "api/cargacentralizada/";
        public const string UrlGetListDiretorios = apiBaseCarga + "ListaDiretoriosCarga";
        public const string UrlGetCargasPendentes = apiBaseCarga + "ListaCargasPendentes";
        public const string UrlPutRegistrarExecucao = apiBaseCarga + "RegistrarExecucao";
        public const string UrlPutRegistrarFalha = apiBaseCarga + "RegistrarFalha";
        public const string UrlPutAtualizaRegistro = apiBaseCarga + "AtualizaProcessamento";
    }

    /// <summary>
    /// These are static fields, not constants. Each one is computed once by Util.RetornaUrl, in
    /// declaration order, when the class is first initialized. Because they are public and not
    /// readonly, they can be reassigned.
    /// </summary>
    public class EndPointIntegracaoArquivos
    {
        private const string apiBaseIntegracaoArquivos = "api/integracaoarquivo/";
        public static string UrlGetListIntegracaoArquivos = Util.RetornaUrl(apiBaseIntegracaoArquivos, "getList/");
        public static string UrlSaveIntegracaoArquivo = Util.RetornaUrl(apiBaseIntegracaoArquivos, "save");
        public static string UrlGetIdIntegracaoPrincipal = Util.RetornaUrl(apiBaseIntegracaoArquivos, "getId");
        public static string UrlDeleteIntegracaoArquivos = Util.RetornaUrl(apiBaseIntegracaoArquivos, "delete/");
        public static string UrlSalvaeTransmiteArquivo = Util.RetornaUrl(apiBaseIntegracaoArquivos, "salvaeTransmiteItem/");
        public static string UrlListDiretorios = Util.RetornaUrl(apiBaseIntegracaoArquivos, "getListDiretorios/");
        public static string UrlAtualizaStatusArquivos = Util.RetornaUrl(apiBaseIntegracaoArquivos, "atualizarStatusArquivos/");
        public static string UrlGetListRecepcaoArquivos = Util.RetornaUrl(apiBaseIntegracaoArquivos, "getListArquivosRecepcao/");
        public static string UrlGetUltimaListaIntegrada = Util.RetornaUrl(apiBaseIntegracaoArquivos, "getLastListArquivosItens");
        public static string UrlMoverArquivosRecebidosServidor = Util.RetornaUrl(apiBaseIntegracaoArquivos, "moveArquivosServidor");
        public static string UrlGetListIntegracaoItens = Util.RetornaUrl(apiBaseIntegracaoArquivos, "getArquivosItens/");
        public static string UrlValidaExclusao = Util.RetornaUrl(apiBaseIntegracaoArquivos, "validaExclusao/");
    }
}
