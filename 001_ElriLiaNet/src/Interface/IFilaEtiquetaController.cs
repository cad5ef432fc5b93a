using System;
using System.Collections.Generic;
using ElriLia.Net.Models;

namespace ElriLia.Net.Interface
{
    /// <summary>
    /// Fila de etiquetas da WsLinearApi: consulta, exclusão, impressão e monitoramento automático.
    /// </summary>
    public interface IFilaEtiquetaController
    {
        /// <summary>
        /// false pausa e true retoma a impressão automática.
        /// </summary>
        void StartProcess(bool inicia = false);
        List<MFilaEtiqueta> GetListaEtiquetas(DateTime dataInicio_, DateTime dataFim_, string empresas_ = null, int tipoImpressao_ = 0);
        List<MEtiquetas> GetListaEtiquetas();
        bool ExcluirEtiquetas(string ids_);
        bool AtualizaEtiquetas(IList<long> listaEtiquetas);
        bool RealizaImpressaoEtiqueta(long id, string textoEtiqueta_, string portaImpressao_);
        void ImprimirFilaAutomatica();
        List<MFilaEtiqueta> RecuperaFilaImpressaoAutomatica();
        bool Print(string texto_, string porta_);
        void MonitoraFilaEtiquetaAutomatica();
    }
}
