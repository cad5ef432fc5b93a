/*
 * Runs file integrations through the service: read, save and delete calls for integrations and
 * items, a local JSON list of folders, and a timer that moves files both ways. On each tick,
 * MonitoraArquivosElapsed sends every matching file from each Transmissao folder through
 * TransmiteArquivo. It then pulls waiting files into the Recepcao folders through RecebeArquivos.
 * Both steps use the folder and integration lists held in Repositorio, not a fresh read of the
 * JSON file. One static lock lets only one tick run at a time across instances, and StartProcess
 * pauses or resumes that same static timer.
 */
using ElriLia.Net.Interface;
using ElriLia.Net.Models;
using static PellaRex.Net.Enums;
using Newtonsoft.Json;
using PellaRex.Net.Controller;
using PellaRex.Net.Interface;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace ElriLia.Net.Controller
{
    public class IntegracaoArquivoController : IIntegracaoArquivoController
    {
        // Estáticos: Util inicia o timer pela instância do Repositorio e as telas pausam pela do container.
        private static System.Timers.Timer _timerMonitoraArquivos;
        /// <summary>
        /// A tick that finds another tick still running, from any instance, returns at once instead
        /// of waiting.
        /// </summary>
        private static readonly object _executando = new object();
        private readonly IHttpCoreNetController _httpController;
        private readonly IFuncoesController _funcoesController;

        public IntegracaoArquivoController()
        {
            _httpController = Setup.RecuperaServico<IHttpCoreNetController>();
            _funcoesController = Setup.RecuperaServico<IFuncoesController>();
        }

        /// <summary>
        /// -1 when no company is selected.
        /// </summary>
        private static int Empresa => Util.Me.RecuperaConfiguracoes(false).EmpresaSelecionada?.Emp_Codigo ?? -1;

        /// <summary>
        /// The filter is appended to the route as given, so it must already be in route form; the
        /// result is null when the service is down.
        /// </summary>
        public IList<MIntegracaoArquivo> GetListaIntegracao(string filtro) =>
            Util.Me.RecuperaStatusApi(true) ? _httpController.GetAsync<List<MIntegracaoArquivo>>(EndPointIntegracaoArquivos.UrlGetListIntegracaoArquivos + filtro) : null;

        public IList<MIntegracaoArquivoItem> GetListaItensIntegracao(string filtro) =>
            Util.Me.RecuperaStatusApi(true) ? _httpController.GetAsync<List<MIntegracaoArquivoItem>>(EndPointIntegracaoArquivos.UrlGetListIntegracaoItens + filtro) : null;

        /// <summary>
        /// Os diretórios desta empresa são os de ElriLiaNetFiles/ListaIntegracaoArquivosDB.json (FrmDiretoriosIntegracaoArquivos):
        /// os itens dos registros ativos, cada um ligado à integração do seu registro. Sem arquivo, lista vazia; com erro, null.
        /// </summary>
        public IList<MIntegracaoArquivoDiretorio> GetListaDiretoriosIntegracao()
        {
            try
            {
                var arquivo = Path.Combine(Util.AppPathElriLiaFiles, "ListaIntegracaoArquivosDB.json");
                // A missing file gives null here, which becomes an empty list below; unreadable
                // JSON throws, and the method logs the error and returns null.
                var registros = File.Exists(arquivo) ? JsonConvert.DeserializeObject<List<MIntegracaoArquivo>>(File.ReadAllText(arquivo)) : null;
                var result = new List<MIntegracaoArquivoDiretorio>();
                // Only active records with a non-null folder list contribute; the file is read
                // again on every call.
                foreach (var registro in (registros ?? new List<MIntegracaoArquivo>()).Where(p => p.Ativo && p.ListaDiretoriosArquivos != null))
                    foreach (var diretorio in registro.ListaDiretoriosArquivos)
                    {
                        // Each folder is tagged with its record's Id_Integracao and the current
                        // company before it is returned.
                        diretorio.Id_Integracao_Arquivos = registro.Id_Integracao;
                        diretorio.Filial = Empresa;
                        result.Add(diretorio);
                    }
                return result;
            }
            catch (Exception ex)
            {
                Util.Me.EscreverLog(MethodBase.GetCurrentMethod().Name, ex.Message, TipoLog.Erro);
                return null;
            }
        }

        /// <summary>
        /// Uma integração nova (Id 0) recebe o próximo código do serviço (getId); o serviço devolve o código gravado.
        /// </summary>
        public void Salvar(MIntegracaoArquivo integracaoArquivo)
        {
            // Throws when the service is down, so callers must handle PellaRexNetExeption.
            if (!Util.Me.RecuperaStatusApi(true))
                throw new PellaRexNetExeption(Repositorio.SemComunicacaoAPI);
            // A new record first takes an Id from the service. If that call also gives 0, the save
            // is skipped and the error below is thrown.
            if (integracaoArquivo.Id == 0)
                integracaoArquivo.Id = _httpController.GetAsync<int>(EndPointIntegracaoArquivos.UrlGetIdIntegracaoPrincipal);
            // The id returned by the save, not the one sent, is kept and written to both Id and
            // Id_Integracao.
            var id = integracaoArquivo.Id == 0 ? 0 : _httpController.PostAsync<int>(EndPointIntegracaoArquivos.UrlSaveIntegracaoArquivo, integracaoArquivo);
            // Zero from either call counts as failure.
            if (id == 0)
                throw new PellaRexNetExeption(Repositorio.MensagemErroPadrao);
            integracaoArquivo.Id = integracaoArquivo.Id_Integracao = id;
        }

        /// <summary>
        /// False both when the service is down and when the service refuses the deletion; the id is
        /// concatenated straight onto the route.
        /// </summary>
        public bool ValidaExclusao(int id) =>
            Util.Me.RecuperaStatusApi(true) && _httpController.GetAsync<bool>(EndPointIntegracaoArquivos.UrlValidaExclusao + id);

        /// <summary>
        /// False when the service is down or the delete call fails.
        /// </summary>
        public bool Excluir(int id) =>
            Util.Me.RecuperaStatusApi(true) && _httpController.DeleteAsync(EndPointIntegracaoArquivos.UrlDeleteIntegracaoArquivos + id);

        //0 pausa  1 retoma
        public void StartProcess(bool inicia = false)
        {
            // Does nothing until MonitoraIntegracaoArquivosAutomatica has created the timer, and
            // again after it disposes it.
            if (_timerMonitoraArquivos != null)
                _timerMonitoraArquivos.Enabled = inicia;
        }

        /// <summary>
        /// Inicia (ou retoma, com o intervalo atual) o timer no intervalo TempoMonitoramentoArquivos; sem intervalo,
        /// sem empresa ou com a WsLinearApi fora, o encerra.
        /// </summary>
        public void MonitoraIntegracaoArquivosAutomatica()
        {
            // Interval in seconds; zero or less turns monitoring off.
            var intervalo = Util.Me.RecuperaConfiguracoes(false).TempoMonitoramentoArquivosSegundos;
            if (intervalo <= 0 || Empresa == -1 || !Util.Me.RecuperaStatusApi(true))
            {
                // Disposes and clears the shared timer, so StartProcess has nothing to act on
                // until monitoring starts again.
                _timerMonitoraArquivos?.Dispose();
                _timerMonitoraArquivos = null;
                return;
            }
            Util.IniciaOuAtualizaTimer(ref _timerMonitoraArquivos, intervalo, MonitoraArquivosElapsed);
            // Set explicitly, so a timer paused earlier by StartProcess(false) runs again.
            _timerMonitoraArquivos.Enabled = true;
        }

        private void MonitoraArquivosElapsed(object sender, EventArgs e)
        {
            if (!Monitor.TryEnter(_executando))
                return;
            try
            {
                // Sem aviso aqui (thread do timer): o monitor de status da API é quem avisa.
                if (Empresa == -1 || !Util.Me.RecuperaStatusApi(false))
                    return;
                var diretorios = Repositorio.ListaIntegracaoArquivosDiretorios;
                var integracoes = Repositorio.ListaIntegracaoArquivos;
                // If either list is still null, the whole tick is skipped and the check time is
                // not updated.
                if (diretorios == null || integracoes == null)
                    return;

                // Each extension is stripped of dots and spaces and given one leading dot, e.g.
                // Extensao ".txt; csv" gives ".txt" and ".csv", which are then compared with
                // Path.GetExtension ignoring case.
                foreach (var integracao in integracoes)
                {
                    // Extensao vem normalizada (".txt;.csv"); pontos e espaços são ignorados na comparação.
                    var extensoes = integracao.Extensao.Split(';').Select(p => "." + p.Replace(".", "").Trim()).ToList();
                    // Only this integration's Transmissao folders that exist right now are
                    // scanned, and only their top level, not subfolders.
                    foreach (var diretorio in diretorios.Where(p => p.Id_Integracao_Arquivos == integracao.Id && p.TipoDiretorio == EnumTipoDiretorio.Transmissao && Directory.Exists(p.Diretorio)))
                        foreach (var arquivo in Directory.GetFiles(diretorio.Diretorio).Where(p => extensoes.Contains(Path.GetExtension(p), StringComparer.OrdinalIgnoreCase)))
                            TransmiteArquivo(integracao.Id, arquivo);
                }
                // Reception runs once per tick, after all transmissions, with the same folder
                // list.
                RecebeArquivos(diretorios);
                // Updated only when the tick reaches its end without an exception.
                Repositorio.DataHoraUltimaVerificacaoArquivosIntegracao = DateTime.Now;
            }
            catch (Exception ex)
            {
                Util.Me.EscreverLog(MethodBase.GetCurrentMethod().Name, ex.Message, TipoLog.Erro);
            }
            finally
            {
                Monitor.Exit(_executando);
            }
        }

        /// <summary>
        /// O serviço guarda os bytes do arquivo, então ele sai do diretório de transmissão (é excluído) só quando o serviço
        /// o aceita com "ok" (hash conferido); sem resposta ou com erro fica para o próximo ciclo.
        /// </summary>
        private void TransmiteArquivo(int idIntegracao, string arquivo)
        {
            try
            {
                // The whole file is read into memory, and the hash comes from a separate read of
                // the file on disk.
                var item = new MIntegracaoArquivoItem
                {
                    Filial = Empresa,
                    NomeArquivo = Path.GetFileName(arquivo),
                    Id_Integracao_Arquivos = idIntegracao,
                    Arquivo = File.ReadAllBytes(arquivo),
                    TipoDiretorio = EnumTipoDiretorio.Transmissao,
                    HashArquivo = _funcoesController.RecuperaHash256Arquivo(arquivo),
                    DataHoraLog = DateTime.Now
                };
                var enviado = _httpController.PostAsync<MIntegracaoArquivoItem>(EndPointIntegracaoArquivos.UrlSalvaeTransmiteArquivo, item);
                // A null reply and any Erro other than ok both end in the catch, which logs the
                // path and leaves the file where it is.
                if (enviado == null)
                    throw new Exception(Repositorio.SemComunicacaoAPI);
                if (!string.Equals(enviado.Erro, "ok", StringComparison.OrdinalIgnoreCase))
                    throw new Exception(enviado.Erro);
                // Deleted only after acceptance, so a file that keeps failing is sent again on
                // every tick.
                File.Delete(arquivo);
            }
            catch (Exception ex)
            {
                Util.Me.EscreverLog(MethodBase.GetCurrentMethod().Name, $"{arquivo}: {ex.Message}", TipoLog.Erro);
            }
        }

        /// <summary>
        /// Grava cada arquivo que o serviço guarda para a recepção desta empresa em todos os diretórios de recepção da sua
        /// integração (hash conferido) e devolve o resultado de cada um (atualizarStatusArquivos); os recebidos vão a moveArquivosServidor.
        /// </summary>
        private void RecebeArquivos(IList<MIntegracaoArquivoDiretorio> diretorios)
        {
            // The company code is appended straight onto the route; null and an empty list both
            // end the step.
            var itens = _httpController.GetAsync<List<MIntegracaoArquivoItem>>(EndPointIntegracaoArquivos.UrlGetListRecepcaoArquivos + Empresa);
            if (itens == null || itens.Count == 0)
                return;
            foreach (var item in itens)
            {
                // A new temporary path per item, removed in finally whatever the outcome.
                var temporario = _funcoesController.RecuperaFileTemp();
                try
                {
                    // An item whose integration has no Recepcao folder fails with a message, and
                    // that message is reported back to the service instead of the item being
                    // dropped.
                    var pastas = diretorios.Where(p => p.Id_Integracao_Arquivos == item.Id_Integracao_Arquivos && p.TipoDiretorio == EnumTipoDiretorio.Recepcao).ToList();
                    if (pastas.Count == 0)
                        throw new Exception($"Nenhum diretório de recepção para a integração {item.Id_Integracao_Arquivos}.");
                    // The bytes go to a temporary file first, so the hash is checked before any
                    // target folder is touched.
                    File.WriteAllBytes(temporario, item.Arquivo ?? new byte[0]);
                    if (!string.Equals(_funcoesController.RecuperaHash256Arquivo(temporario), item.HashArquivo, StringComparison.OrdinalIgnoreCase))
                        throw new Exception("Hash do arquivo não confere.");
                    pastas.ForEach(p => File.Copy(temporario, Path.Combine(p.Diretorio, Path.GetFileName(item.NomeArquivo)), true));
                    // Ok is set only after every folder received the copy; a failure on any folder
                    // sends the item to the catch.
                    item.Status = true;
                    item.Erro = "ok";
                }
                catch (Exception ex)
                {
                    item.Status = false;
                    item.Erro = ex.Message;
                }
                finally
                {
                    File.Delete(temporario);
                    // The bytes are cleared so that the status post below does not send the file
                    // content back.
                    item.Arquivo = null;
                }
            }
            // Every item, failed or received, is posted with its Status and Erro; a post with no
            // answer is only logged.
            if (!_httpController.PostAsync(EndPointIntegracaoArquivos.UrlAtualizaStatusArquivos, itens))
                Util.Me.EscreverLog(MethodBase.GetCurrentMethod().Name, $"Sem retorno da WsLinearApi: {EndPointIntegracaoArquivos.UrlAtualizaStatusArquivos}", TipoLog.Erro);
            // Only items with Status true go to the move call, and only when there is at least
            // one.
            var recebidos = itens.Where(p => p.Status).ToList();
            if (recebidos.Count > 0 && !_httpController.PostAsync(EndPointIntegracaoArquivos.UrlMoverArquivosRecebidosServidor, recebidos))
                Util.Me.EscreverLog(MethodBase.GetCurrentMethod().Name, $"Sem retorno da WsLinearApi: {EndPointIntegracaoArquivos.UrlMoverArquivosRecebidosServidor}", TipoLog.Erro);
        }
    }
}
