/*
 * Prints a remote label queue from a process-wide timer that MonitoraFilaEtiquetaAutomatica starts
 * or stops depending on API status, the refresh interval and a company parameter. Each tick runs
 * ImprimirFilaAutomatica, which pauses the timer, fetches the selected company's queue entries and
 * matches each one to a known printer. It then writes each label to that printer's port and posts
 * the ids that were written; the finally block always resumes the timer. The other public methods
 * list, delete or print labels on demand, using the same HTTP controller and port opener.
 */
using ElriLia.Net.Interface;
using ElriLia.Net.Models;
using static PellaRex.Net.Enums;
using TaldaRo;
using Microsoft.Win32.SafeHandles;
using Newtonsoft.Json;
using PellaRex.Net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using PellaRex.Net.Interface;
using System.Timers;

namespace ElriLia.Net.Controller
{
    public class FilaEtiquetaController : IFilaEtiquetaController
    {
        private static DateTime _dataHoraUltimaExclusao;
        private readonly IHttpCoreNetController _httpController;
        public static System.Timers.Timer _timerMonitoraFilaEtiqueta = null; // one for the process: the screen's instance pauses the running timer
        private readonly IFuncoesController _funcoesController;
        private string _localArquivoTxt;

        public FilaEtiquetaController()
        {
            // Both collaborators come from Setup once per instance, and the methods below use them
            // without null checks.
            _httpController = Setup.RecuperaServico<IHttpCoreNetController>();
            _funcoesController = Setup.RecuperaServico<IFuncoesController>();
        }

        private bool ModuloHabilitado()
        {
            // All three checks must pass: an interval of zero disables the module, and the
            // parameter is compared with "SIM" ignoring case, so a null value or any other text
            // disables it.
            if (!Util.Me.RecuperaStatusApi(true))
                return false;

            if (Util.Me.RecuperaConfiguracoes(false).TempoAtualizacaoEtiquetasSegundos == 0)
                return false;

            if (!string.Equals(Util.Me.RecuperarParametro<string>("ETIQUETA_IMPRESSAO_REMOTA", Util.Me.RecuperaConfiguracoes(false).EmpresaSelecionada.Emp_Codigo), "SIM", StringComparison.OrdinalIgnoreCase))
                return false;

            return true;
        }

        //0 pausa  1 retoma
        public void StartProcess(bool inicia)
        {
            // Until the monitor has created the timer this does nothing. Otherwise only Enabled
            // changes, so ticks stop or resume without rebuilding the timer.
            if (_timerMonitoraFilaEtiqueta == null)
                return;
            _timerMonitoraFilaEtiqueta.Enabled = inicia;
        }

        public List<MFilaEtiqueta> GetListaEtiquetas(DateTime dataInicio_, DateTime dataFim_, string empresas_ = null, int tipoImpressao_ = 0)
        {
            var result = new List<MFilaEtiqueta>();
            try
            {
                if (!Util.Me.RecuperaStatusApi(true))
                    return result;                

                // Seconds and milliseconds are dropped and the end is pushed to :59, so 10:15:42
                // to 10:20:05 becomes 10:15:00 to 10:20:59.
                DateTime dataInicio = new DateTime(dataInicio_.Year, dataInicio_.Month, dataInicio_.Day, dataInicio_.Hour, dataInicio_.Minute, 0);
                DateTime dataFim = new DateTime(dataFim_.Year, dataFim_.Month, dataFim_.Day, dataFim_.Hour, dataFim_.Minute, 59);
                var sb = new StringBuilder();
                if (!string.IsNullOrEmpty(empresas_))
                    sb.Append("and a.filial in(" + empresas_ + ") ");
                // Year 1, which is what new DateTime(1,1,1) or default(DateTime) gives, turns the
                // date filter off.
                if (dataInicio_.Year != 1)
                    sb.Append("and a.datahoralog between " + _funcoesController.DataMySQL(dataInicio, true) + " and " + _funcoesController.DataMySQL(dataFim, true) + " ");
                // A value of 2 drops the impresso filter, and any other value is compared as is;
                // the automatic run passes 0.
                if (tipoImpressao_ != 2)
                    sb.Append(string.Format("and a.impresso = {0}", tipoImpressao_));

                // Each clause starts with "and", so the filter text is appended directly after the
                // endpoint's own query.
                var url = EndPoints.UrlGetListEtiquetas + sb.ToString();
                result = _httpController.GetAsync<List<MFilaEtiqueta>>(url);

                if(result != null && result.Any())
                {
                    foreach (var item in result)
                    {
                        // Entries whose Impressora matches no Id in Repositorio.ListaEtiquetas
                        // keep ObjEtiqueta as deserialized, and the automatic run skips them.
                        var objEtiqueta = Repositorio.ListaEtiquetas.Where(p => p.Id.Equals(item.Impressora)).FirstOrDefault();
                        if(objEtiqueta != null)
                        {
                            item.ObjEtiqueta = objEtiqueta;
                        }
                    }
                }

                // Reached only on success, because an exception or an unavailable API leaves the
                // previous timestamp.
                Repositorio.DataHoraUltimaAtualizacaoEtiqueta = DateTime.Now;
            }
            catch (Exception ex)
            {
                // Null tells callers the fetch failed, while an empty list means nothing was found
                // or the API was down.
                result = null;
                Util.Me.EscreverLog(MethodBase.GetCurrentMethod().Name, ex.Message, TipoLog.Erro);
            }

            return result;
        }

        public List<MEtiquetas> GetListaEtiquetas()
        {
            List<MEtiquetas> result = null;
            if (Util.Me.RecuperaStatusApi(true))
                result = _httpController.GetAsync<List<MEtiquetas>>(EndPoints.UrlGetListEtiqueta);
            return result;
        }

        public bool ExcluirEtiquetas(string ids_)
        {
            var excluiu = false;
            if (Util.Me.RecuperaStatusApi(true))
                excluiu = _httpController.DeleteAsync(EndPoints.UrlDeleteEtiquetas + ids_);
            return excluiu;
        }

        public bool AtualizaEtiquetas(IList<long> listaEtiquetas)
        {
            var atualizou = false;
            // An empty list returns false without a request, so a run that printed nothing sends
            // no update.
            if (listaEtiquetas == null || listaEtiquetas.Count == 0)
                return atualizou;
            if (Util.Me.RecuperaStatusApi(true))
                atualizou = _httpController.PostAsync<bool>(EndPoints.UrlUpdateImpresso, listaEtiquetas);
            return atualizou;
        }

        public bool RealizaImpressaoEtiqueta(long id, string textoEtiqueta_, string portaImpressao_)
        {
            try
            {
                // Each piece becomes a line ending in \n, with ø turned into an apostrophe:
                // "A¤Bøx" is sent as "A\nB'x\n".
                string[] arrayStrings = textoEtiqueta_.Split('¤');
                StringBuilder textoEtiqueta = new StringBuilder();
                foreach (var item in arrayStrings)
                    textoEtiqueta.Append(string.Format("{0}\n", item.Replace("ø", "'")));

                try
                {
                    // Encoding.ASCII writes '?' for any character outside ASCII.
                    byte[] bytes = Encoding.ASCII.GetBytes(textoEtiqueta.ToString());
                    using (FileStream fs = AbrePorta(portaImpressao_))
                        fs.Write(bytes, 0, bytes.Length);
                }
                catch (Exception ex)
                {
                    // A port that can't be opened or written fails this label alone: it is logged and
                    // not counted as printed, and the labels after it are still printed.
                    Util.Me.EscreverLog(MethodBase.GetCurrentMethod().Name, ex.Message, TipoLog.Erro);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Catches failures before the port is touched, for example a null textoEtiqueta_
                // failing in Split.
                Util.Me.EscreverLog(MethodBase.GetCurrentMethod().Name, ex.Message, TipoLog.Erro);
                return false;
            }
            return true;
        }

        public void ImprimirFilaAutomatica()
        {
            try
            {
                // These early returns are inside the try, so the finally block still re-enables
                // the timer.
                if (Util.Me.RecuperaConfiguracoes(false).EmpresaSelecionada.Emp_Codigo == -1)
                    return;
               
                if (!Util.Me.RecuperaStatusApi(true))
                    return;

                // A slow print run could otherwise overlap the next tick, because the timer fires
                // on pool threads.
                StartProcess(false);
                List<long> listaIdsOk = new List<long>();
                DateTime dataSemTempo = new DateTime(1, 1, 1);
                var listaEtiquetas = GetListaEtiquetas(dataSemTempo, dataSemTempo, Convert.ToString(Util.Me.RecuperaConfiguracoes(false).EmpresaSelecionada.Emp_Codigo), 0);

                if (listaEtiquetas == null || listaEtiquetas.Count.Equals(0))
                    return;

                // Unmatched entries are neither printed nor marked, so the next tick fetches them
                // again.
                foreach (var item in listaEtiquetas.Where(p => p.ObjEtiqueta != null))
                {
                    bool ok = RealizaImpressaoEtiqueta(item.Id, item.Texto, item.ObjEtiqueta.Porta);
                    if (ok)
                        listaIdsOk.Add(item.Id);
                }
               
                // Only labels whose write succeeded are marked, so failed ones stay in the queue
                // and are retried next tick.
                AtualizaEtiquetas(listaIdsOk);
                return;
            }
            catch (Exception ex)
            {
                Util.Me.EscreverLog(MethodBase.GetCurrentMethod().Name, ex.Message, TipoLog.Erro);
                return;
            }
            finally
            {
                // Runs after every return path and every exception, so one failed run never leaves
                // the monitor paused.
                StartProcess(true);
            }
        }

        public List<MFilaEtiqueta> RecuperaFilaImpressaoAutomatica()
        {
            // Any exception is swallowed, and an empty result also becomes null, so callers need
            // only a null check.
            List<MFilaEtiqueta> result = null;
            try
            {
                DateTime dataSemTempo = new DateTime(1, 1, 1);
                result = GetListaEtiquetas(dataSemTempo, dataSemTempo);
                if (result == null || result.Count.Equals(0))
                    result = null;
            }
            catch
            {
            }
            return result;
        }

        public bool Print(string texto_, string porta_)
        {
            var imprimiu = false;
            try
            {
                byte[] bytes = Encoding.ASCII.GetBytes(texto_);
                // The colon makes "LPT1" into the device name "LPT1:"; off Windows, AbrePorta
                // trims it again.
                using (FileStream fs = AbrePorta(porta_ + ":"))
                {
                    fs.Write(bytes, 0, bytes.Length);
                    // Set only after Write returns, and the catch swallows every error, so any
                    // failure returns false.
                    imprimiu = true;
                }
            }
            catch { }
            return imprimiu;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern SafeFileHandle CreateFile(string lpFileName, FileAccess dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, FileMode dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        /// <summary>kernel32's CreateFile on Windows; elsewhere (no kernel32) the port is a path, a file or FIFO standing in for the device, written after what it holds.</summary>
        private static FileStream AbrePorta(string porta)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                return new FileStream(CreateFile(porta, FileAccess.Write, 0, IntPtr.Zero, FileMode.OpenOrCreate, 0, IntPtr.Zero), FileAccess.ReadWrite);
            var fs = new FileStream(porta.TrimEnd(':'), FileMode.OpenOrCreate, FileAccess.Write);
            // Pipes and devices are not seekable, so they are written from their current position.
            if (fs.CanSeek) fs.Seek(0, SeekOrigin.End);
            return fs;
        }

        private void MonitoraFilaEtiquetaElapsed(Object sender, EventArgs e)
        {
            // Runs on the timer's thread, so any exception is handled inside
            // ImprimirFilaAutomatica.
            ImprimirFilaAutomatica();
        }

        public void MonitoraFilaEtiquetaAutomatica()
        {
            // Checked on every call, so switching the parameter off or setting the interval to
            // zero stops a running timer.
            if (!ModuloHabilitado())
            {
                Util.StopTimer(ref _timerMonitoraFilaEtiqueta);
                return;
            }
            // The configured interval is passed in seconds along with the tick handler; the shared
            // static field is updated by reference.
            Util.IniciaOuAtualizaTimer(ref _timerMonitoraFilaEtiqueta, Util.Me.RecuperaConfiguracoes(false).TempoAtualizacaoEtiquetasSegundos, MonitoraFilaEtiquetaElapsed);
        }
    }    
}
