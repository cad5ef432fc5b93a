/*
 * Pulls the pending PDV loads of the selected company from the service, copies each load file into
 * the Rx folders of its target registers and reports every outcome back. A System.Timers.Timer
 * started by MonitoraCargasPdvAutomatica calls DistribuiCargasPendentes. That method lets only one
 * run happen at a time, checks ModuloHabilitado, fetches the loads and the folder list once per
 * run and hands each load to DistribuiCarga. DistribuiCarga writes the bytes to a local work file
 * and checks their size and SHA-256 hash. It then copies the file per register, collects the PUT
 * routes to call, sends them in order and deletes the work file.
 */
using ElriLia.Net.Interface;
using ElriLia.Net.Models;
using static PellaRex.Net.Enums;
using PellaRex.Net.Interface;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace ElriLia.Net.Controller
{
    public class DistribuicaoCargaController : IDistribuicaoCargaController
    {
        private readonly IHttpCoreNetController _httpController;
        private readonly IFuncoesController _funcoesController;
        /// <summary>
        /// Used only with Monitor.TryEnter, so a timer tick that arrives while a run is still going
        /// returns at once instead of queuing behind it.
        /// </summary>
        private readonly object _executando = new object();
        /// <summary>
        /// Public and passed by ref to Util.IniciaOuAtualizaTimer and Util.StopTimer, which replace
        /// or clear it; null means monitoring is not running.
        /// </summary>
        public System.Timers.Timer _timerMonitoraCargas = null;

        /// <summary>
        /// Tipo_Carga de MCargaPDV: os valores de EXP_TIPO (3 ou 4) cujas cargas do PDV passam pelo ElriLia.
        /// </summary>
        public enum EnuTipoCargas
        {
            Tipo3 = 3,
            Tipo4 = 4
        }

        public DistribuicaoCargaController()
        {
            _httpController = TaldaRo.Setup.RecuperaServico<IHttpCoreNetController>();
            _funcoesController = TaldaRo.Setup.RecuperaServico<IFuncoesController>();
        }

        /// <summary>
        /// Code of the selected company, or -1 when none is selected; it is read through
        /// RecuperaConfiguracoes(false) on every access, never stored.
        /// </summary>
        private static int Empresa => Util.Me.RecuperaConfiguracoes(false).EmpresaSelecionada?.Emp_Codigo ?? -1;

        // Não há intervalo próprio das cargas: usa o das etiquetas (TempoAtualizacao), como FilaEtiquetaController.
        private bool ModuloHabilitado()
        {
            // The module is off without a company or when RecuperaStatusApi(true) reports the
            // service down.
            if (Empresa == -1 || !Util.Me.RecuperaStatusApi(true))
                return false;

            // A zero label interval switches the loads off too.
            if (Util.Me.RecuperaConfiguracoes(false).TempoAtualizacaoEtiquetasSegundos == 0)
                return false;

            // Only EXP_TIPO 3 or 4 turns the module on; any other value, e.g. 1, returns false.
            var tipoExportacao = Util.Me.RecuperarParametro<int>("EXP_TIPO", Empresa);
            return tipoExportacao == (int)EnuTipoCargas.Tipo3 || tipoExportacao == (int)EnuTipoCargas.Tipo4;
        }

        public void DistribuiCargasPendentes()
        {
            // A run already in progress makes this call return without waiting; because the return
            // comes before the try, Exit in finally runs only on the path that took the lock.
            if (!Monitor.TryEnter(_executando))
                return;
            try
            {
                if (!ModuloHabilitado())
                    return;

                var cargas = _httpController.GetAsync<List<MCargaPDV>>($"{EndPoints.UrlGetCargasPendentes}/{Empresa}");
                // Null means no answer from the service, and the last-update time is left
                // untouched.
                if (cargas == null)
                    return;

                // Set before the empty check, so an empty list still counts as a successful
                // contact.
                Repositorio.DataHoraUltimaAtualizacaoCargas = DateTime.Now;
                if (cargas.Count == 0)
                    return;

                // Fetched once per run and shared by every load; a failed call gives an empty
                // list, so every register then fails with the folder-not-found message.
                var diretorios = _httpController.GetAsync<List<MCargaCentralizada>>($"{EndPoints.UrlGetListDiretorios}/{Empresa}") ?? new List<MCargaCentralizada>();
                // Directory.Exists runs once per folder here, not once per load or per register.
                diretorios.ForEach(d => d.DiretorioValido = Directory.Exists(d.Caminho_Rx));
                foreach (var carga in cargas)
                    DistribuiCarga(carga, diretorios);
                // Reached only when every load went through DistribuiCarga without an exception
                // escaping.
                Repositorio.DataHoraUltimaExecucaoCargas = DateTime.Now;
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
        /// Confere hash (SHA-256) e tamanho do arquivo; se conferem, grava-o na pasta Rx de cada PDV de Caixas_Envio.
        /// Cada resultado vai ao serviço: RegistrarExecucao/{controle}/{caixa}, RegistrarFalha/{controle}/{caixa ou 0}/{mensagem},
        /// e por fim AtualizaProcessamento/{controle}/{FINALIZADA ou ERRO}.
        /// </summary>
        private void DistribuiCarga(MCargaPDV carga, List<MCargaCentralizada> diretorios)
        {
            // Routes are collected first and sent only after every register has been tried, so the
            // final status can be derived from them.
            var execucoes = new List<MCargaExecucao>();
            var pasta = Path.Combine(Util.AppPathElriLiaFiles, "Cargas");
            Directory.CreateDirectory(pasta);
            // The Controle prefix keeps the work files of loads with the same name apart, e.g.
            // 15_carga.txt and 16_carga.txt.
            carga.CaminhoArquivo = Path.Combine(pasta, $"{carga.Controle}_{carga.Arquivo_Nome}");
            // Written even when Arquivo is null, as zero bytes, so the hash step and the final
            // delete always find a file.
            File.WriteAllBytes(carga.CaminhoArquivo, carga.Arquivo ?? new byte[0]);
            // Valid only when bytes exist, their count equals Arquivo_Tamanho and the hash of the
            // written file equals Arquivo_Hash, ignoring case.
            carga.HashValido = carga.Arquivo != null && carga.Arquivo.Length == carga.Arquivo_Tamanho &&
                               string.Equals(_funcoesController.RecuperaHash256Arquivo(carga.CaminhoArquivo), carga.Arquivo_Hash, StringComparison.OrdinalIgnoreCase);

            // A bad hash or size records one failure with register "0", and nothing is copied.
            if (!carga.HashValido)
                execucoes.Add(Falha(carga, "0", "Hash ou tamanho do arquivo da carga não confere."));
            else
                foreach (var caixa in (carga.Caixas_Envio ?? "").Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Caixas_Envio may be split by commas, semicolons or spaces, e.g. "1;2, 3"
                    // gives 1, 2 and 3. A register matches every folder whose Codigo prints as the
                    // same text, so "01" does not match Codigo 1.
                    var pastasPdv = diretorios.Where(d => d.Codigo.ToString() == caixa).ToList();
                    // A register with no folder, or with any folder that does not exist, fails as
                    // a whole and nothing is copied for it.
                    if (pastasPdv.Count == 0 || pastasPdv.Any(d => !d.DiretorioValido))
                    {
                        execucoes.Add(Falha(carga, caixa, $"Diretório do PDV {caixa} não encontrado."));
                        continue;
                    }
                    try
                    {
                        // Overwrites a file of the same name. If the copy to one folder throws,
                        // folders copied before it keep the file, but the register is reported as
                        // failed.
                        pastasPdv.ForEach(d => File.Copy(carga.CaminhoArquivo, Path.Combine(d.Caminho_Rx, carga.Arquivo_Nome), true));
                        execucoes.Add(new MCargaExecucao { Rota = $"{EndPoints.UrlPutRegistrarExecucao}/{carga.Controle}/{caixa}" });
                    }
                    catch (Exception ex)
                    {
                        execucoes.Add(Falha(carga, caixa, ex.Message));
                    }
                }

            // Finished only when at least one result exists and none is a failure route; an empty
            // Caixas_Envio gives no results and therefore ERRO.
            var finalizada = execucoes.Count > 0 && execucoes.All(e => !e.Rota.StartsWith(EndPoints.UrlPutRegistrarFalha));
            var status = finalizada ? MCargaPDV.EnuStatusCargas.FINALIZADA : MCargaPDV.EnuStatusCargas.ERRO;
            // Added last, so the status update is sent after every register result.
            execucoes.Add(new MCargaExecucao { Rota = $"{EndPoints.UrlPutAtualizaRegistro}/{carga.Controle}/{(int)status}" });
            foreach (var execucao in execucoes)
            {
                // A PUT with no answer is only logged; the loop goes on and the route is not
                // retried here.
                execucao.Executado = _httpController.PutAsync(execucao.Rota);
                if (!execucao.Executado)
                    Util.Me.EscreverLog(MethodBase.GetCurrentMethod().Name, $"Sem retorno da WsLinearApi: {execucao.Rota}", TipoLog.Erro);
            }
            // Only the local work copy is deleted; the copies in the Rx folders stay.
            File.Delete(carga.CaminhoArquivo);
        }

        private static MCargaExecucao Falha(MCargaPDV carga, string caixa, string mensagem)
        {
            // The message becomes a path segment, so it is escaped, e.g. a space becomes %20 and a
            // slash %2F.
            return new MCargaExecucao { Rota = $"{EndPoints.UrlPutRegistrarFalha}/{carga.Controle}/{caixa}/{Uri.EscapeDataString(mensagem)}" };
        }

        private void MonitoraCargasElapsed(object sender, EventArgs e)
        {
            // Timer callback; it goes through the same TryEnter guard as a direct call.
            DistribuiCargasPendentes();
        }

        public void MonitoraCargasPdvAutomatica()
        {
            // Checked again on every call, so turning EXP_TIPO or the interval off stops the timer
            // the next time this runs.
            if (!ModuloHabilitado())
            {
                Util.StopTimer(ref _timerMonitoraCargas);
                return;
            }
            // Starts the timer, or updates the period of the one already running, with the label
            // refresh interval in seconds.
            Util.IniciaOuAtualizaTimer(ref _timerMonitoraCargas, Util.Me.RecuperaConfiguracoes(false).TempoAtualizacaoEtiquetasSegundos, MonitoraCargasElapsed);
        }
    }
}
