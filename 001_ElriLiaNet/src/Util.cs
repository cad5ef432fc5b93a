/*
 * Serves as the application's shared helper. It finds or creates a hidden files folder beside the
 * program folder and reads the INI settings there into a cached MConfig. It fetches parameters and
 * the company list over HTTP and caches them, checks the API's status with throttled tray notices,
 * and refuses to start a second instance (under Mono by reading /proc maps). It also writes the
 * startup Run registry entry and runs an update timer that launches an external updater with the
 * process id. Most state is static and shared, and each new Util overwrites the static HTTP
 * controller, so Me is the usual entry point.
 */
using PellaRex.Net;
using static PellaRex.Net.Enums;
using PellaRex.Net.Extensions;
using PellaRex.Net.Interface;
using ElriLia.Net.Models;
using TaldaRo;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Caching;
using System.Text;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;

namespace ElriLia.Net
{
	public class Util 
	{
		/// <summary>
		/// Sent both to the version check and in the updater's argument string.
		/// </summary>
		public const int IdSolucao = 34;

		/// <summary>
		/// A static initializer, so the first use of Util reads AppPathElriLiaFiles and creates the
		/// hidden files folder if missing.
		/// </summary>
		public static string ArquivoIniConcentrador = Path.Combine(AppPathElriLiaFiles, "ConfigEtiquetas.ini");

		/// <summary>
		/// Resolved against the current directory once; when this file is absent, both the update
		/// timer and the version check return without doing anything.
		/// </summary>
		public static string AppPathLinearLiveUpdate = Path.Combine(Environment.CurrentDirectory, "Linear.Live.Update.Net.exe");

		/// <summary>
		/// True only while VerificaAtualizacao runs; the finally block clears it even on error.
		/// </summary>
		public static bool VerificandoAtualizacao { get; set; } = false;

		/// <summary>
		/// Set once the updater is launched and cleared nowhere in this class, so AtualizaVersao
		/// starts the updater at most once per process.
		/// </summary>
		private static bool _atualizandoVersao = false;

		private static System.Timers.Timer _timerAtualizacaoApp;

		private readonly IFuncoesController _funcoesController;

		/// <summary>
		/// Static but assigned in the constructor, so the newest Util instance decides which
		/// controller every instance uses.
		/// </summary>
		private static IHttpCoreNetController _httpController;

		private static Util _me;

		/// <summary>
		/// Per-instance settings cache; RecuperaConfiguracoes(true) empties it to reread the INI.
		/// </summary>
		private MConfig _mConfig;

		/// <summary>
		/// Shared by all instances; a failed load leaves it null, so the next ListaEmpresas read
		/// tries the API again.
		/// </summary>
		private static List<MEmpresa> _listaEmpresas;

		/// <summary>
		/// Holds one key that expires three hours after it is set; once it is gone, the next
		/// RecuperarParametro empties the parameter list so values are fetched again.
		/// </summary>
		private static readonly MemoryCache _cachParametros = new MemoryCache("_cachParametros");

		/// <summary>
		/// Its three-minute key keeps the disconnection balloon and log entry from repeating on
		/// every failed status check.
		/// </summary>
		private static readonly MemoryCache _cachMensagemDesconectado = new MemoryCache("_cachMensagemDesconectado");

		private static string _localFiles { get; set; }

		public static string AppPathElriLiaFiles
		{
			get
			{
				if (string.IsNullOrWhiteSpace(_localFiles))
				{
					StringBuilder localAppPath = new StringBuilder();
					// Drops the last folder of the current directory, so the files live beside it.
					// For example, C:\Linear\Concentrador gives
					// C:\Linear\ElriLiaNetFiles.
					var currentDirectory = Environment.CurrentDirectory.Split(Path.DirectorySeparatorChar);
					// Stops one short of the end, dropping the last folder, and each kept segment
					// is followed by a separator.
					for (int i = 0; i < currentDirectory.Length - 1; i++)
					{
						localAppPath.Append(currentDirectory[i] + Path.DirectorySeparatorChar);
					}
					_localFiles = Path.Combine(localAppPath.ToString(), "ElriLiaNetFiles");
					// cria caso ñ exista
					DirectoryInfo di = new DirectoryInfo(_localFiles);
					if (!di.Exists)
					{
						di.Create();
						// The hidden attribute is applied only when the folder is created here,
						// not to one that already exists.
						File.SetAttributes(_localFiles, FileAttributes.Hidden);
					}
				}
				return _localFiles;
			}
		}
		/// <summary>
		/// Created on first access and then reused.
		/// </summary>
		public static Util Me
		{
			get
			{
				if (_me == null)
				{
					_me = new Util();
				}

				return _me;
			}
		}

		public Util()
		{
			this._funcoesController = TaldaRo.Setup.RecuperaServico<IFuncoesController>();
			_httpController = TaldaRo.Setup.RecuperaServico<IHttpCoreNetController>();
		}

		/// <summary>
		/// Each call asks a repository controller to begin its own automatic monitoring: label
		/// queue, PDV loads and file integration.
		/// </summary>
		public static void StartApisAutomatico()
		{
			Repositorio.FilaEtiquetaController.MonitoraFilaEtiquetaAutomatica();
			Repositorio.DistribuicaoCargaController.MonitoraCargasPdvAutomatica();
			Repositorio.IntegracaoArquivosController.MonitoraIntegracaoArquivosAutomatica();
		}

		public void NotificaApiDesconectada()
		{
			// The icon stays while its balloon is shown (disposing it takes the balloon away) and goes after the
			// balloon is clicked or closes, which a thread with a message loop tells: the screens', not a timer's.
			var tela = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
			// Called off the UI thread, it re-posts itself to the first open form's thread and
			// returns, so the icon is made where a message loop runs.
			if (tela != null && tela.InvokeRequired)
			{
				tela.BeginInvoke(new Action(NotificaApiDesconectada));
				return;
			}
			var notifyIcon1 = new NotifyIcon();
			// Captured on the UI thread, so the posted Dispose runs there after the balloon code
			// has returned.
			var contexto = System.Threading.SynchronizationContext.Current;
			// Posted: Mono raises BalloonTipClosed from its balloon code, which goes on using the balloon.
			EventHandler fim = (s, e) => contexto?.Post(_ => notifyIcon1.Dispose(), null);
			notifyIcon1.BalloonTipClicked += fim;
			notifyIcon1.BalloonTipClosed += fim;
			GC.SuppressFinalize(notifyIcon1); // under Mono the finalizer would wait at the program's exit
			notifyIcon1.Visible = true;
			notifyIcon1.Icon = Properties.Resources.AlogoLinear16Desconectado;
			notifyIcon1.ShowBalloonTip(100000, "ElriLia.Net", "Api do ElriLia.Net (WsLinearApi) está desconectada.", ToolTipIcon.Warning);
		}

		public void IniciarComWindows(bool iniciar_)
		{
			try
			{
				// The Run value name carries the selected company's Emp_Cgc, so each company gets
				// its own entry; with no company selected this access throws and the catch logs a
				// warning.
				var codigoEmpresa = Me.RecuperaConfiguracoes().EmpresaSelecionada.Emp_Cgc;
				string caminhoExecutavel = $"LConcentrador-{codigoEmpresa}";
				using (RegistryKey chave = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run"))
				{
					if (iniciar_)
					{
						// Quoted so a path with spaces is read as one command.
						chave.SetValue(caminhoExecutavel, "\"" + Application.ExecutablePath + "\"");
					}
					else
					{
						// Passing false makes removing an absent value a no-op instead of an
						// exception.
						chave.DeleteValue(caminhoExecutavel, false);
					}
				}
			}
			catch (Exception e)
			{
				EscreverLog(System.Reflection.MethodBase.GetCurrentMethod().Name, e.Message, TipoLog.TipoAviso);
			}
		}

		public void EscreverLog(string localRotina, string mensagem, TipoLog tipoLog = TipoLog.TipoInformativo, string localArquivo = null)
		{
			// Always writes to LocalGeracaoLog, whatever localArquivo is.
			_funcoesController.EscreverLog(localRotina, mensagem, tipoLog, LocalGeracaoLog, true);
		}

		public static string RecuperaVersaoSistema()
		{
			string version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
			FileInfo fi = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);

			// Joins the assembly version with the executable's last write time in dd/MM/yy HH:mm,
			// which ends in a trailing space.
			return $"{version} {fi.LastWriteTime.ToString("dd/MM/yy HH:mm ")}";
		}

		public T RecuperarParametro<T>(string chave, int codigoEmpresa = -1)
		{
			// verifica lista de parametros base interna
			dynamic valorParametro = null;
			// If the three-hour cache key is missing (never set or expired), the list is replaced
			// so no stale value is found.
			if (Repositorio.ListaParametros is null || !_cachParametros.Contains("_cachParametros"))
			{
				Repositorio.ListaParametros = new List<MParametro>();
			}

			foreach (var param in Repositorio.ListaParametros)
			{
				// Keys match case-insensitively; with codigoEmpresa -1 the first entry for the key
				// wins whatever its company.
				if (string.Equals(param.Pr_Chave, chave, StringComparison.OrdinalIgnoreCase))
				{
					if (codigoEmpresa != -1)
					{
						if (param.Empresa != codigoEmpresa)
							continue;

						// Pr_Valor was stored already converted to T, so it is returned as is.
						return param.Pr_Valor;
					}
					else
					{
						return param.Pr_Valor;
					}

				}
			}

			if (valorParametro is null)
			{
				// Falls back to the API, e.g. key "ABC" and company 2 request
				// "{UrlGetParametro}ABC/2", and -1 is sent as "-1".
				valorParametro = _httpController.GetAsync<string>($"{EndPoints.UrlGetParametro}{chave}/{codigoEmpresa}");
			}

			// A missing value is not cached, so the next call asks the API again.
			if (valorParametro is null)
				return this._funcoesController.RetornoDefaultVariavel<T>();

			// The three-hour window starts only when the first parameter is added to an empty
			// list.
			if (Repositorio.ListaParametros.Count() == 0 && !_cachParametros.Contains("_cachParametros"))
				_cachParametros.Set("_cachParametros", "ok", DateTimeOffset.Now.AddHours(3));

			// Converted once and cached, so later hits for the same key and company skip both the
			// HTTP call and the conversion.
			var parametro = new MParametro() { Empresa = codigoEmpresa, Pr_Chave = chave, Pr_Valor = this._funcoesController.ConvertVariavel<T>(valorParametro) };
			Repositorio.ListaParametros.Add(parametro);
			return parametro.Pr_Valor;
		}

		public static String RemoveCaracteresEspeciaisString(String texto)
		{
			if (!String.IsNullOrEmpty(texto))
			{
				// Only single quotes are removed; null or empty text comes back unchanged.
				texto = texto.Replace("'", "");
			}
			return texto;
		}

		public MConfig RecuperaConfiguracoes(bool forcaAtualizacao = false)
		{
			var tempoAtualizacaoEtiquetas = "";
			var tempoDiaHora = "";
			var empresaCodigoIni = "";
			var tempoVerificaAtualizacaoSistema = "";
			var rotaApi = "";
			var tempoMonitoramentoArquivos = "";
			var tempoMonitoramentoArquivosDiaHora = "";
			MConfig config = null;
			if (forcaAtualizacao)
				this._mConfig = null;

			if (this._mConfig != null)
			{
				config = this._mConfig;
			}
			else
			{
				// Missing keys fall back to "0" for the time settings, "-1" for the company and
				// "5" for the update check interval.
				tempoAtualizacaoEtiquetas = _funcoesController.RecuperaChaveIni(ArquivoIniConcentrador, "TempoAtualizacao", "Settings");
				if (string.IsNullOrEmpty(tempoAtualizacaoEtiquetas)) tempoAtualizacaoEtiquetas = "0";

				tempoDiaHora = _funcoesController.RecuperaChaveIni(ArquivoIniConcentrador, "TipoTempo", "Settings");
				if (string.IsNullOrEmpty(tempoDiaHora)) tempoDiaHora = "0";

				empresaCodigoIni = _funcoesController.RecuperaChaveIni(ArquivoIniConcentrador, "Empresa", "Settings");
				if (string.IsNullOrEmpty(empresaCodigoIni)) { empresaCodigoIni = "-1"; }

				tempoVerificaAtualizacaoSistema = _funcoesController.RecuperaChaveIni(ArquivoIniConcentrador, "TempoVerificaAtualizacaoSistema", "Settings");
				if (string.IsNullOrEmpty(tempoVerificaAtualizacaoSistema)) { tempoVerificaAtualizacaoSistema = "5"; }

				rotaApi = _funcoesController.RecuperaChaveIni(ArquivoIniConcentrador, "RotaApi", "Settings");

				tempoMonitoramentoArquivos = _funcoesController.RecuperaChaveIni(ArquivoIniConcentrador, "TempoMonitoramentoArquivos", "Settings");
				if (string.IsNullOrEmpty(tempoMonitoramentoArquivos)) tempoMonitoramentoArquivos = "0";

				tempoMonitoramentoArquivosDiaHora = _funcoesController.RecuperaChaveIni(ArquivoIniConcentrador, "TempoMonitoramentoArquivosTipo", "Settings");
				if (string.IsNullOrEmpty(tempoMonitoramentoArquivosDiaHora)) tempoMonitoramentoArquivosDiaHora = "0";

				// Convert.ToInt32 throws FormatException on a non-numeric INI value, and
				// IniciacomWindows is true only for the exact text "SIM".
				config = new MConfig()
				{
					TipoTempoEtiquetas = Convert.ToInt32(tempoDiaHora),
					TempoAtualizacaoEtiquetas = Convert.ToInt32(tempoAtualizacaoEtiquetas),
					TempoAtualizacaoEtiquetasSegundos = 0,
					TempoMonitoramentoArquivosTipo = Convert.ToInt32(tempoMonitoramentoArquivosDiaHora),
					TempoMonitoramentoArquivos = Convert.ToInt32(tempoMonitoramentoArquivos),
					TempoMonitoramentoArquivosSegundos = 0,
					IniciacomWindows = _funcoesController.RecuperaChaveIni(ArquivoIniConcentrador, "IniciacomWindows", "Settings").Equals("SIM"),
					TempoVerificaAtualizacaoSistema = Convert.ToInt32(tempoVerificaAtualizacaoSistema),
					RotaApi = rotaApi
				};

				// Pushes the route and log path into the PellaRex repository on each fresh load,
				// not when the cache is used.
				PellaRex.Net.Repositorio.UriStandart = rotaApi;
				PellaRex.Net.Repositorio.LocalGeracaoLog = LocalGeracaoLog;

				if (Convert.ToInt32(empresaCodigoIni) != -1)
				{
					// ListaEmpresas may call the API; if it is unreachable, EmpresaSelecionada
					// stays null and no description is built.
					if (ListaEmpresas != null)
						config.EmpresaSelecionada = ListaEmpresas.Where(p => p.Emp_Codigo == Convert.ToInt32(empresaCodigoIni)).FirstOrDefault();

					// Builds "|Emp./Fil.: " plus the code padded by ZeroEsquerda to 3, then "|",
					// the CGC, "-" and the company name.
					if (config.EmpresaSelecionada != null)
						config.EmpresaSelecionada.DescricaoEmpresa = $"{"|Emp./Fil.: " + _funcoesController.ZeroEsquerda(config.EmpresaSelecionada.Emp_Codigo, 3)}|{config.EmpresaSelecionada.Emp_Cgc}-{config.EmpresaSelecionada.Emp_Razao}";
				}

				// With type Horas the value is multiplied by 60000, otherwise by 1000; e.g. 2
				// gives 120000 or 2000.
				if (config.TempoAtualizacaoEtiquetas != 0)
				{
					if (config.TipoTempoEtiquetas == (int)EnumDiaHora.Horas)
						config.TempoAtualizacaoEtiquetasSegundos = (int)(Convert.ToInt32(tempoAtualizacaoEtiquetas) * (decimal)60000);
					else
						config.TempoAtualizacaoEtiquetasSegundos = (int)(Convert.ToInt32(tempoAtualizacaoEtiquetas) * (decimal)1000);
				}

				// Same conversion as for labels: 3 with type Horas gives 180000, otherwise 3000.
				if (config.TempoMonitoramentoArquivos != 0)
				{
					if (config.TempoMonitoramentoArquivosTipo == (int)EnumDiaHora.Horas)
						config.TempoMonitoramentoArquivosSegundos = (int)(Convert.ToInt32(tempoMonitoramentoArquivos) * (decimal)60000);
					else
						config.TempoMonitoramentoArquivosSegundos = (int)(Convert.ToInt32(tempoMonitoramentoArquivos) * (decimal)1000);

				}

				this._mConfig = config;
			}

			return config;
		}

		public static void StartTimer(ref System.Timers.Timer timer, int intervalo, ElapsedEventHandler eventHandler)
		{
			// The timer is enabled before its handler is attached.
			timer = new System.Timers.Timer
			{
				Interval = intervalo,
				Enabled = true
			};
			timer.Elapsed += eventHandler;
		}

		/// <summary>
		/// Starts the timer, or gives the one already made the interval now set (the settings may have changed it);
		/// whether that one is enabled stays as it is.
		/// </summary>
		public static void IniciaOuAtualizaTimer(ref System.Timers.Timer timer, int intervalo, ElapsedEventHandler eventHandler)
		{
			if (timer == null)
				StartTimer(ref timer, intervalo, eventHandler);
			else
				timer.Interval = intervalo;
		}

		public static void StopTimer(ref System.Timers.Timer timer)
		{
			if (timer == null)
				return;

			// A timer that is already disabled returns early, so it is neither disposed nor
			// cleared and the caller's reference stays set.
			if (!timer.Enabled)
				return;

			timer.Enabled = false;
			timer.Dispose();
			timer = null;
		}

		public bool ValidaInicializacaoSistema()
		{
			// Repeats the checks after the user edits the settings, until they pass or the user
			// gives up.
			while (true)
			{
				try
				{
					// verifica arquivo de configuração
					if (!File.Exists(ArquivoIniConcentrador))
					{
						if (_funcoesController.MsgBox($"Arquivo de configurações não localizado no diretório:\n ('{AppPathElriLiaFiles}').\nDeseja criar agora?", TipoMensagem.Pergunta))
						{
							using (var frmConfigIniciais = new Forms.FrmConfiguracoesIniciais())
							{
								frmConfigIniciais.ShowDialog();
							}
							// If the dialog closes without writing the file, this message has no
							// trailing space, so it is shown as an error and the method returns
							// false.
							if (!File.Exists(ArquivoIniConcentrador))
								throw new Exception($"Arquivo de configurações não localizado no diretório:\n (' {AppPathElriLiaFiles}').\nO sistema não será iniciado.");
						}
						else
						{
							return false;
						}
					}

					// verifica rota
					if (string.IsNullOrWhiteSpace(_funcoesController.RecuperaChaveIni(ArquivoIniConcentrador, "RotaApi", "Settings")))
						throw new Exception("Rota não definida no arquivo de configuração (INI) Chave: RotaEtiquetas. ");

					// verifica empresa
					var empresa_ = _funcoesController.RecuperaChaveIni(ArquivoIniConcentrador, "Empresa", "Settings");
					if (string.IsNullOrWhiteSpace(empresa_) || empresa_ == "-1" || empresa_ == "0")
						throw new Exception("Empresa/Filial p/impressão da(s) etiqueta(s) não definida no arquivo de configuração (INI) Chave: Empresa. ");
				}
				catch (Exception e)
				{
					// A message ending in a space marks a fixable setting (route or company): the
					// user may open the settings and recheck; any other message is shown as an
					// error.
					if (e.Message.Substring(e.Message.Length - 1, 1).Equals(" "))
					{
						if (_funcoesController.MsgBox($"{e.Message}\nDeseja ajustar agora?", TipoMensagem.Pergunta))
						{
							using (var frmConfigIniciais = new Forms.FrmConfiguracoesIniciais())
							{
								frmConfigIniciais.ShowDialog();
							}
							continue;
						}
					}
					else
					{
						_funcoesController.MsgBox(e.Message, TipoMensagem.Erro);
					}
					// Reached both after an error box and when the user declines to fix a setting.
					return false;
				}
				break;
			}
			return true;
		}

		public async Task<bool> RecuperaStatusApiAsync()
		{
			return await Task.Run(() =>
			{
				// A bool formats as "False" or "True", so this asks for status without the
				// database check.
				return _httpController.GetAsync<bool>($"{EndPoints.UrlStatusApi}{false}");
			});
		}

		public bool RecuperaStatusApi(bool gravaLog_ = true, bool verificaStatusBanco_ = true)
		{
			var result = _httpController.GetAsync<bool>($"{EndPoints.UrlStatusApi}{verificaStatusBanco_}");
			// The balloon and log entry appear at most once per three minutes; when gravaLog_ is
			// false nothing is reported.
			if (!result && gravaLog_)
			{
				if (!_cachMensagemDesconectado.Contains("_cachMensagemDesconectado"))
				{
					NotificaApiDesconectada();
					EscreverLog(System.Reflection.MethodBase.GetCurrentMethod().Name, "Sem comunicação com a WsLinearApi.", TipoLog.TipoAviso);
					_cachMensagemDesconectado.Set("_cachMensagemDesconectado", "ok", DateTimeOffset.Now.AddMinutes(3));
				}
			}

			return result;
		}

		private List<MEmpresa> GetListaEmpresas()
		{
			List<MEmpresa> lista = null;
			// The list is requested only after a successful status check, so a down API leaves it
			// null.
			if (Me.RecuperaStatusApi())
			{
				lista = _httpController.GetAsync<List<MEmpresa>>(EndPoints.UrlGetListEmpresas);
			}

			return lista;
		}

		public List<MEmpresa> ListaEmpresas
		{
			get
			{
				if (_listaEmpresas is null)
				{
					_listaEmpresas = GetListaEmpresas();
				}
				return _listaEmpresas;
			}
			set
			{
				_listaEmpresas = value;
			}
		}

		public static string LocalGeracaoLog
		{
			get
			{
				// The Logs folder is created on any read where it is missing; the file name is
				// joined with a backslash.
				var localFinal = Path.Combine(AppPathElriLiaFiles, "Logs");
				if (!Directory.Exists(localFinal))
				{
					Directory.CreateDirectory(localFinal);
				}
				return $"{localFinal}\\ElriLia.Log";
			}
		}

		/// <summary>
		/// Under Mono a process's main module is the runtime; the program it loaded is listed in
		/// /proc/&lt;pid&gt;/maps. Null where there is no /proc (Windows); "" for a process that has ended or runs
		/// another program.
		/// </summary>
		private static string CaminhoPrograma(System.Diagnostics.Process process, string nomePrograma)
		{
			// Returns null where no /proc exists, so the caller reads MainModule instead.
			if (!Directory.Exists("/proc"))
				return null;
			try
			{
				// Takes each maps line's text from its first '/', e.g. "/opt/app/Prog.exe" for
				// program name "Prog", and keeps the first one ending in that name plus ".exe".
				return File.ReadLines($"/proc/{process.Id}/maps").Where(l => l.Contains("/")).Select(l => l.Substring(l.IndexOf('/')))
					.FirstOrDefault(l => l.EndsWith("/" + nomePrograma + ".exe", StringComparison.OrdinalIgnoreCase)) ?? "";
			}
			catch (IOException)
			{
				// A process that exits while its maps file is read is treated as not running this
				// program.
				return "";
			}
		}

		public bool VerificaSistemaExecucao()
		{
			using (var currentProcess = System.Diagnostics.Process.GetCurrentProcess())
			{
				var processExiste = false;
				// Under Mono another instance runs as the runtime (mono-sgen), so those are looked at too.
				foreach (var process in System.Diagnostics.Process.GetProcessesByName(currentProcess.ProcessName).Concat(System.Diagnostics.Process.GetProcessesByName("mono-sgen")))
				{
					// The current process gets "" so it is never counted as another instance.
					var programa = process.Id == currentProcess.Id ? "" : CaminhoPrograma(process, currentProcess.ProcessName);
					try
					{
						// Null comes only from a system without /proc, where the main module gives
						// the path.
						programa = programa ?? process.MainModule.FileName;
					}
					catch (System.ComponentModel.Win32Exception)
					{
						// Another user's or bitness's process: its main module can't be read, so it isn't counted.
						continue;
					}
					// Parent folders are compared after AjustaPath, so a copy of the program
					// installed in another folder is not counted.
					if (programa != "" &&
						string.Equals(
							_funcoesController.AjustaPath(Directory.GetParent(programa).ToString()),
							_funcoesController.AjustaPath(Directory.GetParent(System.Reflection.Assembly.GetExecutingAssembly().Location).ToString()),
							StringComparison.OrdinalIgnoreCase))
					{
						processExiste = true;
						break;
					}
				}

				if (processExiste)
				{
					_funcoesController.MsgBox($"O {currentProcess.ProcessName} já está sendo executado.\nNão é possível criar duas instâncias do mesmo.", TipoMensagem.Erro);
					return false;
				}
				return true;
			}
		}

		public void StartTimerAtualizacaoAutomatica()
		{
			if (!File.Exists(AppPathLinearLiveUpdate))
				return;

			// Forces a fresh INI read so a changed interval is applied.
			int intervalo = RecuperaConfiguracoes(true).TempoVerificaAtualizacaoSistema;
			// 0 means 5; a negative value counts minutes and a positive one hours, e.g. -30 gives
			// 1800000 ms and 5 gives 18000000 ms.
			if (intervalo == 0)
				intervalo = 5;

			double tempoMilissegundos = intervalo;
			if (intervalo < 0)
			{
				tempoMilissegundos = TimeSpan.FromMinutes(Math.Abs(intervalo)).TotalMilliseconds;
			}
			else
			{
				tempoMilissegundos = TimeSpan.FromHours(intervalo).TotalMilliseconds;
			}
			// Stored in a static field that VerificaAtualizacao and AtualizaVersao check and
			// disable.
			_timerAtualizacaoApp = new System.Timers.Timer
			{
				Interval = tempoMilissegundos,
				Enabled = true
			};
			_timerAtualizacaoApp.Elapsed += new ElapsedEventHandler(ElapsedEventHandlerAtualizacaoApp);
		}

		private void ElapsedEventHandlerAtualizacaoApp(object sender, EventArgs e)
		{
			VerificaAtualizacao();
		}

		public async Task<bool> ExisteNovaVersaoElriLia()
		{
			if (!File.Exists(AppPathLinearLiveUpdate))
				return false;

			// Runs the version query on the thread pool, comparing the running assembly's version
			// for IdSolucao.
			return await Task.Run(async () =>
			{
				return await _funcoesController.VerificaAtualizacaoLinearLiveUpdate(RecuperaConfiguracoes().RotaApi, IdSolucao, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
			});
		}

		/// <summary>
		/// Async void: callers can't await it, so any error is caught here and shown in a message
		/// box.
		/// </summary>
		public async void VerificaAtualizacao()
		{
			VerificandoAtualizacao = true;
			try
			{
				// With no update timer (a manual call) the version check is skipped and the
				// updater is launched directly.
				if (_timerAtualizacaoApp != null)
				{
					var existeAtualizacaoSistema = await ExisteNovaVersaoElriLia();
					if (!existeAtualizacaoSistema)
						return;

					// Disabled once a newer version is found, so the timer stops firing while the
					// update runs.
					_timerAtualizacaoApp.Enabled = false;
				}

				AtualizaVersao();
			}
			catch (Exception err)
			{
				MessageBox.Show(err.Message);
			}
			finally
			{
				VerificandoAtualizacao = false;
			}
		}

		private void AtualizaVersao()
		{
			if (_timerAtualizacaoApp != null)
				_timerAtualizacaoApp.Enabled = false;

			if (_atualizandoVersao)
				return;

			_atualizandoVersao = true;
			// Builds semicolon-terminated fields: the flag, route, IdSolucao, executable path and
			// process id, each followed by ';'.
			StringBuilder parametros = new StringBuilder("--download_e_Atualizacao;");
			parametros.Append($"{RecuperaConfiguracoes().RotaApi};");
			parametros.Append($"{IdSolucao};");
			parametros.Append($"{Application.ExecutablePath};");
			parametros.Append($"{System.Diagnostics.Process.GetCurrentProcess().Id};");
			System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo();
			start.CreateNoWindow = false;
			start.UseShellExecute = true;
			start.FileName = AppPathLinearLiveUpdate;
			start.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
			start.Arguments = parametros.ToString();
			try
			{
				using (System.Diagnostics.Process p = System.Diagnostics.Process.Start(start))
				{
					// Blocks the calling thread until the updater exits; a start failure is shown
					// in a message box.
					p.WaitForExit();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		public static string RetornaUrl(string base_, string url)
		{
			// Plain concatenation, so base_ must already end with any separator url needs.
			return string.Format("{0}{1}", base_, url);
		}

		public static void Mensagem(string mensagem)
		{
			// Forwards the text to the PellaRexNet library's Mensagem.
			PellaRexNet.Me.Library.Mensagem(mensagem);
		}
	}
}
