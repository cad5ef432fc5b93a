/*
 * Lists the operations of the file integration controller: reading integrations, items and
 * folders, saving, deleting after a deletion check, and pausing, resuming or restarting the
 * automatic transfer timer.
 */
using System.Collections.Generic;
using ElriLia.Net.Models;

namespace ElriLia.Net.Interface
{
    /// <summary>
    /// Integração de arquivos pela WsLinearApi: cadastro, diretórios, itens e transferência automática.
    /// </summary>
    public interface IIntegracaoArquivoController
    {
        IList<MIntegracaoArquivo> GetListaIntegracao(string filtro);
        IList<MIntegracaoArquivoDiretorio> GetListaDiretoriosIntegracao();
        IList<MIntegracaoArquivoItem> GetListaItensIntegracao(string filtro);
        void Salvar(MIntegracaoArquivo integracaoArquivo);
        bool ValidaExclusao(int id);
        bool Excluir(int id);
        void StartProcess(bool inicia = false);
        void MonitoraIntegracaoArquivosAutomatica();
    }
}
