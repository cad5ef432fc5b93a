/*
 * Keeps the application's shared state in static members. It holds one controller of each kind,
 * created with new on first read rather than taken from the container. It also holds lists that
 * are loaded through those controllers on first read and kept until cleared or replaced. Clear
 * drops the cached lists so that the next read calls the controller again.
 */
using ElriLia.Net.Controller;
using ElriLia.Net.Interface;
using ElriLia.Net.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ElriLia.Net
{
    public class Repositorio
    {
        /// <summary>
        /// Fixed message texts that callers can show. The \n characters split them into lines.
        /// </summary>
        public const string SemComunicacaoAPI = "Atenção!!!\nSem comunicação com a WsLinearApi.";
        public const string MensagemErroPadrao = "Atenção!!!\nUma situação inesperada ocorreu!\nSe o erro persistir, entre me contato com o suporte técnico.";

        private static IFilaEtiquetaController _iFila;
        private static IDistribuicaoCargaController _iCarga;
        private static IIntegracaoArquivoController _integracao;
        private static List<MEtiquetas> _listaEtiquetas;
        private static IList<MIntegracaoArquivo> _integracaoArquivos;
        private static IList<MIntegracaoArquivoDiretorio> _integracaoArquivosDiretorios;
        /// <summary>
        /// These timestamps are plain settable values with no logic here. Until they are set, they
        /// hold DateTime.MinValue.
        /// </summary>
        public static DateTime DataHoraUltimaAtualizacaoEtiqueta { get; set; }
        public static DateTime DataHoraUltimaAtualizacaoCargas { get; set; }
        public static DateTime DataHoraUltimaExecucaoCargas { get; set; }
        public static DateTime DataHoraUltimaVerificacaoArquivosIntegracao { get; set; }

        public static IFilaEtiquetaController FilaEtiquetaController
        {
            get
            {
                if (_iFila == null)
                {
                    _iFila = new FilaEtiquetaController();
                }

                return _iFila;
            }
        }

        public static IDistribuicaoCargaController DistribuicaoCargaController
        {
            get
            {
                if (_iCarga == null)
                {
                    _iCarga = new DistribuicaoCargaController();
                }

                return _iCarga;
            }
        }

        public static IIntegracaoArquivoController IntegracaoArquivosController
        {
            get
            {
                if (_integracao == null)
                {
                    _integracao = new IntegracaoArquivoController();
                }

                return _integracao;
            }
        }

        /// <summary>
        /// Setting these to null forces a reload on the next read.
        /// </summary>
        public static void Clear()
        {
            _listaEtiquetas = null;
            // ListaParametros has no loader, so after Clear it stays null until a caller assigns
            // it again.
            ListaParametros = null;
            ListaIntegracaoArquivos = null;
            ListaIntegracaoArquivosDiretorios = null;
        }
        public static List<MParametro> ListaParametros { get; set; }
        public static List<MEtiquetas> ListaEtiquetas
        {
            get
            {
                // Only null triggers a load here, so an empty list from the controller is cached
                // and not fetched again.
                if (_listaEtiquetas == null)
                {
                    _listaEtiquetas = FilaEtiquetaController.GetListaEtiquetas();
                }

                return _listaEtiquetas;
            }
        }
        public static IList<MIntegracaoArquivo> ListaIntegracaoArquivos
        {
            get
            {
                // Unlike the label list, an empty cache also triggers a reload. While the
                // controller returns no usable rows, every read calls it again.
                if (_integracaoArquivos == null || _integracaoArquivos.Count == 0)
                {
                    IList<MIntegracaoArquivo> lista = IntegracaoArquivosController.GetListaIntegracao("id > 0");
                    // A null result is passed straight out, and the cache is left as it was.
                    if (lista == null) return null;
                    _integracaoArquivos = new List<MIntegracaoArquivo>();
                    // Inactive rows and rows without an extension are dropped from the cache.
                    foreach (MIntegracaoArquivo item in lista.Where(p => p.Ativo && !string.IsNullOrWhiteSpace(p.Extensao)))
                    {
                        StringBuilder sb = new StringBuilder();
                        // Normalizes the semicolon-separated list of extensions. For example, "
                        // txt;.csv;;xml " becomes "txt;csv;;xml" after Trim and Replace. It then
                        // splits into txt, csv, empty and xml, and ends as ".txt;.csv;.xml".
                        // Replace removes every dot, so "tar.gz" becomes ".targz", and an
                        // extension of just "." ends as an empty string.
                        string[] extensoes = item.Extensao.Trim().Replace(".", "").Split(';');
                        for (int j = 0; j < extensoes.Count(); j++)
                        {
                            if (!string.IsNullOrWhiteSpace(extensoes[j]))
                            {
                                // The separator goes before every part but the first, so empty parts leave none behind.
                                if (sb.Length > 0)
                                {
                                    sb.Append(";");
                                }
                                sb.Append("." + extensoes[j]);
                            }
                        }
                        // The normalized text overwrites Extensao on the object that the
                        // controller returned.
                        item.Extensao = sb.ToString();
                        _integracaoArquivos.Add(item);
                    }
                }

                return _integracaoArquivos;
            }
            set
            {
                // The setter stores the list as given, without the filtering and normalization
                // done on load.
                _integracaoArquivos = value;
            }
        }
        public static IList<MIntegracaoArquivoDiretorio> ListaIntegracaoArquivosDiretorios
        {
            get
            {
                // Directories are reloaded when the cache is null or empty, and the result is
                // cached as returned, with no filtering.
                if (_integracaoArquivosDiretorios == null || _integracaoArquivosDiretorios.Count == 0)
                {
                    _integracaoArquivosDiretorios = IntegracaoArquivosController.GetListaDiretoriosIntegracao();
                }

                return _integracaoArquivosDiretorios;
            }
            set
            {
                _integracaoArquivosDiretorios = value;
            }
        }
    }
}
