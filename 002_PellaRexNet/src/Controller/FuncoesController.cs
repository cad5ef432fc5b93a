/*
 * Gathers the general helpers used by the applications: errors and message boxes, value conversion
 * and validation, file and INI access, processes and network, printer choice, MySQL queries, DSN
 * and COM registration, and WinForms control helpers. Most methods either do the work with the
 * framework directly or pass it to an internal class or to members reached through PellaRexNet.Me.
 * Errors flow through TrataErro or TrataErroExterno into RegistraErro, and most helpers catch
 * their own exceptions that way and return "" , false, null or a default. Shared state is static:
 * a configuration cache, a queue of components to register, the printer to restore and a
 * per-thread reentry flag.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using Microsoft.Win32;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using PellaRex.Net.ClassesInternas;
using PellaRex.Net.Forms;
using PellaRex.Net.Interface;
using PellaRex.Net.Modelos;

namespace PellaRex.Net.Controller
{
    /// <summary>
    /// Funções genéricas do sistema (mensagens, erros, arquivos, combos, conversões, DSN, MySQL...).
    /// Onde já existe uma classe interna que faz o trabalho, o método apenas repassa a ela.
    /// </summary>
    public class FuncoesController : IFuncoesController
    {
        #region Campos

        /// <summary>
        /// Font name that Fontes applies to forms using another font.
        /// </summary>
        private const string FonteTela = "Tahoma";
        private const string CorHexaPadrao = "#FFFFC0";
        /// <summary>
        /// Route prefix; ExisteNovaVersao appends the solution id and current version, e.g.
        /// api/atualizacao/VerificaAtualizacao/3/1.2.0.
        /// </summary>
        private const string RotaVersaoLiveUpdate = "api/atualizacao/VerificaAtualizacao/";
        /// <summary>
        /// Host pinged by ConectadoInternet when none is passed.
        /// </summary>
        private const string HostInternetPadrao = "www.google.com";
        /// <summary>
        /// Format used by RecuperaNomeLogTefPeriodo: one file name per day, with the date written
        /// as yyyyMMdd.
        /// </summary>
        private const string PadraoNomeLogTef = "LogTef_{0:yyyyMMdd}.log";
        /// <summary>
        /// Registry key whose PrintJobLimit value AjustaLimiteExportacaoImpressaoCrystal sets to
        /// LimiteImpressaoCrystal.
        /// </summary>
        private const string ChaveCrystalInprocServer = @"SOFTWARE\SAP BusinessObjects\Crystal Reports for .NET Framework 4.0\Report Application Server\InprocServer";
        private const string LimiteImpressaoCrystal = "9999";

        /// <summary>
        /// Default returned by RetornoDefaultVariavel for date, datetime and timestamp types.
        /// </summary>
        private static readonly DateTime DataNula = new DateTime(1899, 12, 31);
        /// <summary>
        /// Configuration values keyed by ChaveConfiguracao; it is static, so every instance shares
        /// it, and it is concurrent so reads and writes from different threads do not corrupt it.
        /// </summary>
        private static readonly ConcurrentDictionary<string, string> _cacheConfiguracao = new ConcurrentDictionary<string, string>();
        /// <summary>
        /// Components queued by AddRegistro; always accessed under a lock on the list itself.
        /// </summary>
        private static readonly List<KeyValuePair<string, bool>> _registrosPendentes = new List<KeyValuePair<string, bool>>();
        /// <summary>
        /// Printer set before UseImpressora replaced it, restored by UseImpressoraFim; a single
        /// static slot, so two nested changes keep only the latest previous value.
        /// </summary>
        private static string _impressoraAnterior;

        /// <summary>
        /// One flag per thread marks that RegistraErro is running, so an error raised while
        /// handling another on the same thread is only written to the file, not saved to the
        /// database or shown again.
        /// </summary>
        [ThreadStatic]
        private static bool _tratandoErro;

        #endregion

        #region Erros e Mensagens

        public void TrataErro(Exception exception_, MethodBase method_, string observacoes_ = "", bool exibeErro_ = true, bool geraLogErro_ = true, string versao = null)
        {
            // A null exception is ignored.
            if (exception_ == null)
                return;

            // Takes the first stack frame that has a line number; without debug symbols no frame
            // has one and the line is 0.
            var frame = new StackTrace(exception_, true).GetFrames()?.FirstOrDefault(f => f.GetFileLineNumber() > 0);
            // Falls back to the exception's Source and TargetSite when no method is passed. A
            // PellaRexNetExeption is treated as a notice: it is shown with its message alone and
            // never logged.
            RegistraErro(exception_.HResult.ToString(), exception_.Message, method_?.DeclaringType?.FullName ?? exception_.Source,
                method_?.Name ?? exception_.TargetSite?.Name, exibeErro_, versao, frame?.GetFileLineNumber() ?? 0, observacoes_,
                exception_.StackTrace, geraLogErro_, exception_ is PellaRexNetExeption);
        }

        public void TrataErroExterno(string numeroErro_, string descricao_, string modulo_, string rotina_, bool exibeErro_ = true, string versao_ = "", int linha_ = 0, string observacoes_ = "", string stackTrace_ = "", bool geraLogErro_ = true, string projeto = "")
        {
            // When a project is given it prefixes the module, e.g. Vendas and Caixa give
            // Vendas.Caixa; external errors are never treated as notices.
            RegistraErro(numeroErro_, descricao_, string.IsNullOrEmpty(projeto) ? modulo_ : $"{projeto}.{modulo_}", rotina_, exibeErro_, versao_, linha_, observacoes_, stackTrace_, geraLogErro_, false);
        }

        /// <summary>
        /// Grava o erro no arquivo de log e na base (Linear.Seguranca) e o exibe. Uma chamada feita
        /// de dentro de outra (ex.: erro ao carregar a Linear.Seguranca) só grava o arquivo.
        /// </summary>
        private void RegistraErro(string numero, string descricao, string modulo, string rotina, bool exibe, string versao, int linha, string observacoes, string stackTrace, bool geraLog, bool somenteAviso)
        {
            // An empty version falls back to the system version.
            if (string.IsNullOrEmpty(versao))
                versao = Repositorio.VersaoSistema;

            // One multi-line text serves both the log and the box; the remarks and version lines
            // are left out when empty, and the line number appears only when above 0.
            var texto = new StringBuilder();
            texto.AppendLine($"Erro: {numero} - {descricao}");
            texto.AppendLine($"Módulo: {modulo}");
            texto.AppendLine($"Rotina: {rotina}{(linha > 0 ? $" (linha {linha})" : "")}");
            if (!string.IsNullOrEmpty(observacoes)) texto.AppendLine($"Observações: {observacoes}");
            if (!string.IsNullOrEmpty(versao)) texto.AppendLine($"Versão: {versao}");

            // The previous flag is kept so that a nested call restores it in finally instead of
            // clearing it for the outer call.
            bool reentrada = _tratandoErro;
            _tratandoErro = true;
            try
            {
                if (geraLog && !somenteAviso)
                {
                    // The file log gets the text plus the stack trace; the database log is skipped
                    // on reentry or when the security library is not loaded.
                    EscreverLog($"{modulo}.{rotina}", texto + stackTrace, Enums.TipoLog.Erro);
                    if (!reentrada && Repositorio.LinearSegurancaNet != null)
                        InternalLinearSeguranca.SalvarLogErro(numero, descricao, modulo, rotina, linha, versao, observacoes, stackTrace);
                }

                if (exibe && !reentrada)
                {
                    // The wait screen is ended before the box appears, and only on the outermost
                    // call.
                    AguardeFinalizar();
                    MsgBox(somenteAviso ? descricao : texto.ToString(), somenteAviso ? Enums.TipoMensagem.Exclamacao : Enums.TipoMensagem.Critico);
                }
            }
            catch (Exception ex)
            {
                // A failure while handling the error is only logged and never rethrown.
                EscreverLog(MethodBase.GetCurrentMethod().Name, ex.Message, Enums.TipoLog.Erro);
            }
            finally
            {
                _tratandoErro = reentrada;
            }
        }

        public bool MsgBox(string mensagem_, Enums.TipoMensagem tipo_ = Enums.TipoMensagem.Informacao, string titulo_ = null, int segundosFechaMensagemAutomatico = 0)
        {
            // Default is a single OK button with the information icon.
            var botoes = MessageBoxButtons.OK;
            var icone = MessageBoxIcon.Information;
            switch (tipo_)
            {
                case Enums.TipoMensagem.SimNao:
                    botoes = MessageBoxButtons.YesNo;
                    icone = MessageBoxIcon.Question;
                    break;
                case Enums.TipoMensagem.ConfirmarCancelar:
                    botoes = MessageBoxButtons.OKCancel;
                    icone = MessageBoxIcon.Question;
                    break;
                case Enums.TipoMensagem.Exclamacao:
                    icone = MessageBoxIcon.Exclamation;
                    break;
                case Enums.TipoMensagem.Critico:
                    icone = MessageBoxIcon.Error;
                    break;
                // Alerta and any other value not listed above also land here, so their messages
                // containing '?' get Yes and No too.
                default:
                    // Chamadas sem tipo (padrão Informacao) são perguntas: com '?' exibe Sim/Não.
                    if (!string.IsNullOrEmpty(mensagem_) && mensagem_.Contains("?"))
                    {
                        botoes = MessageBoxButtons.YesNo;
                        icone = MessageBoxIcon.Question;
                    }
                    break;
            }

            // An empty title uses Repositorio.atSG.
            titulo_ = string.IsNullOrEmpty(titulo_) ? Repositorio.atSG : titulo_;
            DialogResult resultado;
            // The WinForms timer ticks on the UI thread while the modal box runs its own message
            // loop, which is what lets it close the box.
            if (segundosFechaMensagemAutomatico > 0)
            {
                // A mensagem pertence a um form invisível; ao fechar o dono, a mensagem fecha junto.
                using (var dono = new Form { ShowInTaskbar = false, TopMost = true, FormBorderStyle = FormBorderStyle.None, Opacity = 0, Size = new Size(1, 1), StartPosition = FormStartPosition.CenterScreen })
                using (var timer = new System.Windows.Forms.Timer { Interval = segundosFechaMensagemAutomatico * 1000 })
                {
                    timer.Tick += (s, e) =>
                    {
                        // Stopped first so the tick runs only once.
                        timer.Stop();
                        foreach (var form in dono.OwnedForms) form.Close();
                        dono.Close();
                    };
                    dono.Show();
                    timer.Start();
                    resultado = MessageBox.Show(dono, mensagem_, titulo_, botoes, icone);
                }
            }
            else
                resultado = MessageBox.Show(mensagem_, titulo_, botoes, icone);

            // True only for Yes or OK, so a plain OK message also returns true.
            return resultado == DialogResult.Yes || resultado == DialogResult.OK;
        }

        public void Mensagem(string mensagem_, Enums.TipoExibicaoMensagem tipoExibicao_ = Enums.TipoExibicaoMensagem.Information, string tituloMensagem_ = null)
        {
            // Unlike MsgBox, always a single OK button; Chat shows no icon.
            var icone = MessageBoxIcon.Information;
            switch (tipoExibicao_)
            {
                case Enums.TipoExibicaoMensagem.Exclamation: icone = MessageBoxIcon.Exclamation; break;
                case Enums.TipoExibicaoMensagem.Critical: icone = MessageBoxIcon.Error; break;
                case Enums.TipoExibicaoMensagem.Chat: icone = MessageBoxIcon.None; break;
            }
            MessageBox.Show(mensagem_, string.IsNullOrEmpty(tituloMensagem_) ? Repositorio.atSG : tituloMensagem_, MessageBoxButtons.OK, icone);
        }

        public void EscreverLog(string localRotina_, string mensagem_, Enums.TipoLog tipoLog_ = Enums.TipoLog.Normal, string localArquivo_ = null, bool excluirDiariamente = false)
        {
            // Without a path, the log goes to LogSistema.Log in Repositorio.AppPathDiretorioExe.
            if (string.IsNullOrEmpty(localArquivo_))
                localArquivo_ = Path.Combine(Repositorio.AppPathDiretorioExe, "LogSistema.Log");
            InternalUtil.EscreverLog(localRotina_, mensagem_, tipoLog_, localArquivo_, excluirDiariamente);
        }

        public void StatusVariaveis()
        {
            // Collects the main Repositorio values, one per line, and shows them in an information
            // box.
            var sb = new StringBuilder();
            sb.AppendLine($"AppCorrente: {Repositorio.AppCorrente}");
            sb.AppendLine($"VersaoSistema: {Repositorio.VersaoSistema}");
            sb.AppendLine($"AppPath: {Repositorio.AppPath}");
            sb.AppendLine($"AppPathDiretorioExe: {Repositorio.AppPathDiretorioExe}");
            sb.AppendLine($"ArquivoIni: {Repositorio.ArquivoIni}");
            sb.AppendLine($"RepositorioDLL: {Repositorio.RepositorioDLL}");
            sb.AppendLine($"CaminhoRel: {Repositorio.CaminhoRel}");
            sb.AppendLine($"Servidor: {Repositorio.Servidor}");
            sb.AppendLine($"NomeBanco: {Repositorio.NomeBanco}");
            sb.AppendLine($"PortaBanco: {Repositorio.PortaBanco}");
            sb.AppendLine($"VersaoDriverODBC: {Repositorio.VersaoDriverODBC}");
            sb.AppendLine($"LinearCloud: {Repositorio.LinearCloud}");
            sb.AppendLine($"AmbienteDesenvolvimento: {Repositorio.AmbienteDesenvolvimento}");
            sb.AppendLine($"AmbienteValidacao: {Repositorio.AmbienteValidacao}");
            sb.AppendLine($"AmbienteLinearOS: {Repositorio.AmbienteLinearOS}");
            sb.AppendLine($"Usuário: {Repositorio.CodigoUsuario} - {Repositorio.NomeUsuario}");
            sb.AppendLine($"Empresa: {Repositorio.CodigoEmpresaLogin}");
            Mensagem(sb.ToString(), Enums.TipoExibicaoMensagem.Information, "Status das Variáveis");
        }

        public void VisualizaTextosLinguagem(string texto, TipoLinguagem tipoLinguagem)
        {
            try
            {
                // Modal; the using block disposes the form once it closes.
                using (var frm = new FrmVisualizaTexto(texto, tipoLinguagem))
                    frm.ShowDialog();
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod());
            }
        }

        #endregion

        #region Aguarde e Progresso

        public InternalAguarde AguardeIniciar(Form parent, Enums.TipoMensagemAguarde tipo_ = Enums.TipoMensagemAguarde.preparandoExecutando, string mensagemCustomizada = null) => InternalAguarde.Iniciar(parent, tipo_, mensagemCustomizada);

        public void AguardeFinalizar() => InternalAguarde.Finalizar();

        public bool AguardeEmExecucao() => InternalAguarde.EmExecucao();

        public void ShowProgress(string mensagem1, bool mensagem1Negrito = false, string mensagem2 = "", bool mensagem2Negrito = false) => PellaRexNet.Me.Progress.ShowProgress(mensagem1, mensagem1Negrito, mensagem2, mensagem2Negrito);

        public void ShowAguarde(Enums.TipoMensagemAguarde tipoMensagemAguarde = Enums.TipoMensagemAguarde.preparandoExecutando, string mensagemCustomizada = null) => PellaRexNet.Me.Progress.ShowAguarde(tipoMensagemAguarde, mensagemCustomizada);

        public void ShowFinaliza() => PellaRexNet.Me.Progress.Finaliza();

        #endregion

        #region Conversões e Variáveis

        public object RetornoDefaultVariavel(string tipoVariavel_)
        {
            // Takes .NET type names and MySQL column types without case, e.g. "Int32", "int" and
            // "mediumint" all give 0; unknown names and null give an empty string.
            switch ((tipoVariavel_ ?? string.Empty).ToLower())
            {
                case "int16": return (short)0;
                case "uint16": return (ushort)0;
                case "int32": case "int": case "integer": case "tinyint": case "smallint": case "mediumint": case "year": return 0;
                case "uint32": return 0u;
                case "int64": case "bigint": return 0L;
                case "uint64": return 0UL;
                case "byte": return (byte)0;
                case "sbyte": return (sbyte)0;
                case "decimal": case "numeric": return 0m;
                case "double": case "real": return 0d;
                case "single": case "float": return 0f;
                case "boolean": case "bool": case "bit": return false;
                case "datetime": case "date": case "timestamp": return DataNula;
                case "timespan": case "time": return TimeSpan.Zero;
                case "byte[]": case "blob": case "longblob": case "mediumblob": case "tinyblob": case "binary": case "varbinary": return new byte[0];
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Uses the short type name, so DateTime gives DataNula, string gives "", and int? maps
        /// through "Nullable`1" to "" and falls back to default(T), which is null.
        /// </summary>
        public T RetornoDefaultVariavel<T>() => RetornoDefaultVariavel(typeof(T).Name) is T valor ? valor : default(T);

        public dynamic ConvertVariavel<T>(object valor_)
        {
            try
            {
                // Null, DBNull and a blank string, unless T is string, give the type default, e.g.
                // "  " with int gives 0.
                if (valor_ == null || valor_ is DBNull || (valor_ is string texto && string.IsNullOrWhiteSpace(texto) && typeof(T) != typeof(string)))
                    return RetornoDefaultVariavel<T>();
                // The result is dynamic, so callers cast it, as EnviarEmail does with (bool).
                return ConverteValor(valor_, typeof(T));
            }
            catch (Exception ex)
            {
                // On a failed conversion the error is shown with the value and type, then the type
                // default is returned.
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"Valor: {valor_}|Tipo: {typeof(T).Name}");
                return RetornoDefaultVariavel<T>();
            }
        }

        private static object ConverteValor(object valor, Type tipo)
        {
            // Nullable targets convert as their underlying type, e.g. int? converts as int.
            var destino = Nullable.GetUnderlyingType(tipo) ?? tipo;
            // A value already of the target type is returned unchanged.
            if (destino.IsInstanceOfType(valor))
                return valor;
            // Enums take a name without case, e.g. "ativo", or a number, which becomes that enum
            // value even if no name has it.
            if (destino.IsEnum)
                return valor is string nome ? Enum.Parse(destino, nome, true) : Enum.ToObject(destino, Convert.ToInt64(valor));
            // Text to bool is true only for 1, S, SIM, TRUE or T after trimming and upper-casing;
            // anything else, e.g. "N", is false.
            if (destino == typeof(bool) && valor is string logico)
                return new[] { "1", "S", "SIM", "TRUE", "T" }.Contains(logico.Trim().ToUpper());
            // A DateTime gives its time of day; other values are parsed from their text, e.g.
            // "08:30".
            if (destino == typeof(TimeSpan))
                return valor is DateTime data ? data.TimeOfDay : TimeSpan.Parse(valor.ToString());
            // Everything else goes through Convert.ChangeType with the current culture, so "1,5"
            // becomes 1.5 under pt-BR.
            return Convert.ChangeType(valor, destino, CultureInfo.CurrentCulture);
        }

        public object AjustaValorDefaultCampo(mShema mdl_)
        {
            // The value starts from the default for Data_Type; for text columns the quotes are
            // trimmed from the declared default, e.g. 'N' gives N.
            var valor = RetornoDefaultVariavel(mdl_.Data_Type);
            // Campos texto usam o default da coluna quando existe.
            if (valor is string && !string.IsNullOrEmpty(mdl_.Column_Default) && !mdl_.Column_Default.Equals("null", StringComparison.OrdinalIgnoreCase))
                valor = mdl_.Column_Default.Trim('\'');
            return valor;
        }

        /// <summary>
        /// Drops single and double quotes and turns backslashes into forward slashes, e.g. C:\a's
        /// gives C:/as; null stays null.
        /// </summary>
        public string TrocaCaracterString(string texto) => texto?.Replace("'", "").Replace("\"", "").Replace("\\", "/");

        public string RemoveAcentosString(string texto)
        {
            if (string.IsNullOrEmpty(texto))
                return texto;
            var sb = new StringBuilder();
            // FormD splits accented letters into base letter plus combining mark; dropping the
            // marks turns "ação" into "acao", and FormC recombines what is left.
            foreach (var c in texto.Normalize(NormalizationForm.FormD))
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                    sb.Append(c);
            return sb.ToString().Normalize(NormalizationForm.FormC);
        }

        public string RemoverCaracteres(string texto, string caracteres)
        {
            if (string.IsNullOrEmpty(texto) || string.IsNullOrEmpty(caracteres))
                return texto;
            // Each character of caracteres is removed everywhere, e.g. "12.345-6" with ".-" gives
            // "123456".
            foreach (var c in caracteres)
                texto = texto.Replace(c.ToString(), string.Empty);
            return texto;
        }

        /// <summary>
        /// Case-insensitive containment; false when either text is null or empty.
        /// </summary>
        public bool ExisteTextoString(string texto_, string valor_) => !string.IsNullOrEmpty(texto_) && !string.IsNullOrEmpty(valor_) && texto_.IndexOf(valor_, StringComparison.OrdinalIgnoreCase) >= 0;

        public string RecuperaParteString(string texto, string textoaRecuperar, bool caseSensitive = false)
        {
            if (string.IsNullOrEmpty(texto) || string.IsNullOrEmpty(textoaRecuperar))
                return string.Empty;
            int indice = texto.IndexOf(textoaRecuperar, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
            // Returns the text as it appears in texto, so a case-insensitive search for "abc" in
            // "xABCx" gives "ABC"; no match gives "".
            return indice < 0 ? string.Empty : texto.Substring(indice, textoaRecuperar.Length);
        }

        /// <summary>
        /// Uses the current culture, so decimal and group separators follow the machine settings.
        /// </summary>
        public bool IsNumeric(string valor_) => decimal.TryParse(valor_, NumberStyles.Number, CultureInfo.CurrentCulture, out _);

        public bool IsDate(string data) => DateTime.TryParse(data, CultureInfo.CurrentCulture, DateTimeStyles.None, out _);

        public bool ContemLetras(string texto_) => !string.IsNullOrEmpty(texto_) && texto_.Any(char.IsLetter);

        public bool ContemNumeros(string texto_) => !string.IsNullOrEmpty(texto_) && texto_.Any(char.IsDigit);

        /// <summary>
        /// Pads but never cuts, e.g. 7 with 3 gives 007 and 1234 with 3 stays 1234.
        /// </summary>
        public string ZeroEsquerda(long numero_, int quantidadeZeros_ = 6) => numero_.ToString().PadLeft(quantidadeZeros_, '0');

        /// <summary>
        /// Fixed-point with casasDecimais digits and no currency symbol, e.g. 1234.5 gives 1234,50
        /// under pt-BR.
        /// </summary>
        public string Moeda(decimal value_, int casasDecimais = 2) => value_.ToString("F" + casasDecimais, CultureInfo.CurrentCulture);

        /// <summary>
        /// Invariant culture, so the decimal separator is always a dot, e.g. 1,5 is written as
        /// "1.5".
        /// </summary>
        public string GvGpt(decimal valor) => valor.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Arredondamento ABNT NBR 5891 (meio para o par) em duas casas.
        /// </summary>
        public decimal FormatABNT(decimal valor) => Math.Round(valor, 2, MidpointRounding.ToEven);

        /// <summary>
        /// Retorna o valor da taxa (percentual) aplicada sobre o valor.
        /// </summary>
        public decimal AplicarTaxa(decimal valor, decimal valorTaxa, bool arredondaValor = true)
        {
            // A percentage of the value, e.g. 200 at 7.5 gives 15; with arredondaValor, halves go
            // to the even digit, e.g. 0.125 gives 0.12.
            var resultado = valor * valorTaxa / 100m;
            return arredondaValor ? FormatABNT(resultado) : resultado;
        }

        /// <summary>
        /// Returns the date already in single quotes for SQL text, as yyyy-MM-dd or yyyy-MM-dd
        /// HH:mm:ss.
        /// </summary>
        public string DataMySQL(DateTime data_, bool dataHora_ = false) => $"'{data_.ToString(dataHora_ ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd", CultureInfo.InvariantCulture)}'";

        public string DataNullMySQL(Enums.TipoData tipo_ = Enums.TipoData.SomenteData, bool retornarAspas_ = true) => InternalUtil.DataNullMySQL(tipo_, retornarAspas_);

        public bool ValidaDatas(DateTime dataInicial, DateTime dataFim, bool exibeMensagem = true, bool validaHora = false)
        {
            try
            {
                // Returns false instead of throwing; showing the message is optional.
                ValidaDatasThrow(dataInicial, dataFim, validaHora);
                return true;
            }
            catch (PellaRexNetExeption ex)
            {
                if (exibeMensagem)
                    MsgBox(ex.Message, Enums.TipoMensagem.Exclamacao);
                return false;
            }
        }

        public void ValidaDatasThrow(DateTime dataInicial, DateTime dataFim, bool validaHora = false)
        {
            string formato = validaHora ? "dd/MM/yyyy HH:mm:ss" : "dd/MM/yyyy";
            // Without validaHora only the dates are compared, so a start on the same day with a
            // later time is accepted.
            if (validaHora ? dataInicial > dataFim : dataInicial.Date > dataFim.Date)
                throw new PellaRexNetExeption($"A data inicial ({dataInicial.ToString(formato)}) não pode ser maior que a data final ({dataFim.ToString(formato)}), verifique.");
        }

        /// <summary>
        /// Converts to UTC and adds Helper.TimeZone hours, e.g. 15:00 UTC with -3 gives 12:00;
        /// local and unspecified inputs are first turned to UTC with the machine's zone.
        /// </summary>
        public DateTime ConvertTimeZone(DateTime dataHora_) => dataHora_.ToUniversalTime().AddHours(PellaRexNet.Me.Helper.TimeZone);

        public string GetDescricaoEnum(Enum enumerationValue_)
        {
            // Procura a descrição em qualquer nome com o mesmo valor (o enum pode ter apelidos).
            var atributo = enumerationValue_.GetType().GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => Equals(f.GetValue(null), enumerationValue_))
                .Select(f => f.GetCustomAttribute<DescriptionAttribute>())
                .FirstOrDefault(a => a != null);
            // Falls back to the enum's ToString when no field with this value has a Description.
            return atributo?.Description ?? enumerationValue_.ToString();
        }

        /// <summary>
        /// Eleven digits, with both check digits computed by DigitoCpf.
        /// </summary>
        public bool IsCpf(string cpf_) => DocumentoValido(cpf_, 11, DigitoCpf);

        /// <summary>
        /// A CPF or CNPJ: the given count of digits (punctuation aside), not all alike, whose last two are
        /// the check digits of those before them.
        /// </summary>
        private bool DocumentoValido(string documento_, int tamanho, Func<string, int> digito)
        {
            // Only dots, dashes, slashes and spaces are removed, so "123.456.789-09" becomes
            // 12345678909; any other character then fails the all-digits test.
            var numero = RemoverCaracteres(documento_?.Trim(), ".-/ ");
            // A number made of one repeated digit, e.g. 11111111111, passes the check-digit
            // arithmetic, so it is rejected here.
            if (numero == null || numero.Length != tamanho || !numero.All(char.IsDigit) || numero.Distinct().Count() == 1)
                return false;
            // The first check digit is computed from the first n-2 digits, the second from the
            // first n-1, which include the first check digit.
            return digito(numero.Substring(0, tamanho - 2)) == numero[tamanho - 2] - '0' && digito(numero.Substring(0, tamanho - 1)) == numero[tamanho - 1] - '0';
        }

        private static int DigitoCpf(string numero)
        {
            int soma = 0;
            // Weights run from length+1 down to 2: 10 to 2 for the nine base digits, 11 to 2 for
            // the ten digits used for the second check.
            for (int i = 0; i < numero.Length; i++)
                soma += (numero[i] - '0') * (numero.Length + 1 - i);
            int resto = soma % 11;
            // Remainder 0 or 1 gives 0, otherwise 11 minus it; e.g. 123456789 sums to 210,
            // remainder 1, digit 0, and 1234567890 sums to 255, remainder 2, digit 9.
            return resto < 2 ? 0 : 11 - resto;
        }

        public bool IsCnpj(string cnpj_) => DocumentoValido(cnpj_, 14, DigitoCnpj);

        private static int DigitoCnpj(string numero)
        {
            // Weights start at length-7, count down to 2, then restart at 9: 5,4,3,2,9..2 for
            // twelve digits and 6,5,4,3,2,9..2 for thirteen.
            int soma = 0, peso = numero.Length - 7;
            foreach (var c in numero)
            {
                soma += (c - '0') * peso;
                peso = peso == 2 ? 9 : peso - 1;
            }
            int resto = soma % 11;
            return resto < 2 ? 0 : 11 - resto;
        }

        public string FormataCpfCnpj(string numero)
        {
            var digitos = new string((numero ?? string.Empty).Where(char.IsDigit).ToArray());
            switch (digitos.Length)
            {
                // Non-digits are dropped first, and the 0 placeholders restore leading zeros, e.g.
                // 01234567890 gives 012.345.678-90.
                case 11: return Convert.ToUInt64(digitos).ToString(@"000\.000\.000\-00");
                case 14: return Convert.ToUInt64(digitos).ToString(@"00\.000\.000\/0000\-00");
                // Any other digit count returns the input unchanged, punctuation included.
                default: return numero;
            }
        }

        public bool ValidaEmail(string email_)
        {
            try
            {
                return !string.IsNullOrWhiteSpace(email_) && new MailAddress(email_.Trim()).Address == email_.Trim();
            }
            catch (FormatException)
            {
                return false;
            }
        }

        public string Criptografia(Enums.OperacaoCriptografia operacao_, string texto_)
        {
            // Empty input gives an empty string in both directions.
            if (string.IsNullOrEmpty(texto_))
                return string.Empty;
            try
            {
                using (var sha = SHA256.Create())
                using (var md5 = MD5.Create())
                using (var aes = Aes.Create())
                {
                    // Both directions derive the same key, from the SHA-256 of Repositorio.Key,
                    // and the same IV, from the MD5 of that key, so text encrypted here decrypts
                    // here.
                    aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(Repositorio.Key));
                    aes.IV = md5.ComputeHash(aes.Key);
                    if (operacao_ == Enums.OperacaoCriptografia.criptografa)
                    {
                        var dados = Encoding.UTF8.GetBytes(texto_);
                        using (var cripto = aes.CreateEncryptor())
                            return Convert.ToBase64String(cripto.TransformFinalBlock(dados, 0, dados.Length));
                    }
                    // Decryption expects Base64; bad input is caught, shown and turned into an
                    // empty string.
                    var cifrado = Convert.FromBase64String(texto_);
                    using (var decripto = aes.CreateDecryptor())
                        return Encoding.UTF8.GetString(decripto.TransformFinalBlock(cifrado, 0, cifrado.Length));
                }
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod());
                return string.Empty;
            }
        }

        /// <summary>
        /// CodificaSenha and DecodificaSenha are just the two directions of Criptografia.
        /// </summary>
        public string CodificaSenha(string senha) => Criptografia(Enums.OperacaoCriptografia.criptografa, senha);

        public string DecodificaSenha(string senha) => Criptografia(Enums.OperacaoCriptografia.descriptografa, senha);

        #endregion

        #region Reflexão e Entidades

        public object RecuperaAssembly(string pathDll, string nameSpace_, bool retornaErro_ = true)
        {
            try
            {
                // Loads the DLL, finds the class by full name ignoring case, throwing when it is
                // missing, and requires a public parameterless constructor.
                return Activator.CreateInstance(Assembly.LoadFrom(pathDll).GetType(nameSpace_, true, true));
            }
            catch (Exception ex)
            {
                // With retornaErro_ false, failures give null without a box.
                if (retornaErro_)
                    TrataErro(ex, MethodBase.GetCurrentMethod(), $"Dll: {pathDll}|Classe: {nameSpace_}");
                return null;
            }
        }

        public string RecuperaVersaoAssembly(Assembly assembly, bool recuperaSomenteVersao = false)
        {
            string versao = assembly.GetName().Version.ToString();
            // An assembly with no Location, such as one loaded from bytes, gets only its version.
            if (recuperaSomenteVersao || string.IsNullOrEmpty(assembly.Location))
                return versao;
            // Otherwise the file's last write time follows the version, in dd/MM/yy HH:mm.
            return $"{versao} {File.GetLastWriteTime(assembly.Location):dd/MM/yy HH:mm}";
        }

        public object RecuperaValorProperty(object obj, string nomePropriedade)
        {
            // Property names match without case; a null object or unknown name gives null.
            var propriedade = obj?.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(p => string.Equals(p.Name, nomePropriedade, StringComparison.OrdinalIgnoreCase));
            return propriedade?.GetValue(obj, null);
        }

        /// <summary>
        /// Convert.ToString turns null into an empty string.
        /// </summary>
        public string RecuperaInformacaoProperty(object obj, string nomePropriedade) => Convert.ToString(RecuperaValorProperty(obj, nomePropriedade));

        /// <summary>
        /// Reads the property from a new instance, so TEntidade needs a parameterless constructor.
        /// </summary>
        public string RecuperaInformacaoProperty<TEntidade>(string nomePropriedade) => RecuperaInformacaoProperty(InstanciaObjeto<TEntidade>(), nomePropriedade);

        public TEntidade InstanciaObjeto<TEntidade>() => Activator.CreateInstance<TEntidade>();

        public IFiltrosController InstanciaFiltros() => new FiltrosController();

        public bool ExisteRegistroLista<T>(IList<T> lista) => lista != null && lista.Count > 0;

        public DataTable ConverteListaparaDataTable<T>(IList<T> listaItem)
        {
            var tabela = new DataTable(typeof(T).Name);
            // Indexers and write-only properties are left out; nullable properties become columns
            // of the underlying type, and null values become DBNull.
            var propriedades = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToList();
            foreach (var p in propriedades)
                tabela.Columns.Add(p.Name, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);
            if (listaItem != null)
                foreach (var item in listaItem)
                    tabela.Rows.Add(propriedades.Select(p => p.GetValue(item, null) ?? DBNull.Value).ToArray());
            return tabela;
        }

        /// <summary>
        /// A single entity becomes a one-row table.
        /// </summary>
        public DataTable ConverteEntidadeparaDataTable<T>(T entidade) => ConverteListaparaDataTable(new List<T> { entidade });

        /// <summary>A task already complete: the list is built at once, on the caller's thread.</summary>
        public Task<List<TEntidade>> ConverteDatatableparaLista<TEntidade>(DataTable dataTable)
        {
            var lista = new List<TEntidade>();
            if (dataTable == null)
                return Task.FromResult(lista);

            var propriedades = typeof(TEntidade).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite).ToList();
            // Columns are matched to writable properties by name without case; columns with no
            // property are ignored.
            var mapa = dataTable.Columns.Cast<DataColumn>()
                .Select(c => new { Coluna = c, Propriedade = propriedades.FirstOrDefault(p => string.Equals(p.Name, c.ColumnName, StringComparison.OrdinalIgnoreCase)) })
                .Where(m => m.Propriedade != null).ToList();

            foreach (DataRow row in dataTable.Rows)
            {
                var obj = InstanciaObjeto<TEntidade>();
                // DBNull cells leave the property at its initial value; other cells go through
                // ConverteValor, whose exceptions reach the caller.
                foreach (var m in mapa)
                    if (row[m.Coluna] != DBNull.Value)
                        m.Propriedade.SetValue(obj, ConverteValor(row[m.Coluna], m.Propriedade.PropertyType), null);
                lista.Add(obj);
            }
            return Task.FromResult(lista);
        }

        #endregion

        #region Arquivos e Diretórios

        /// <summary>
        /// Padroniza o diretório com o separador do sistema e termina com separador.
        /// </summary>
        public string AjustaPath(string caminho_)
        {
            if (string.IsNullOrWhiteSpace(caminho_))
                return string.Empty;
            // Both slash kinds become the system separator and one is added at the end, e.g.
            // "C:/dados" gives "C:\dados\" on Windows; blank gives "".
            var caminho = caminho_.Trim().Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
            return caminho.EndsWith(Path.DirectorySeparatorChar.ToString()) ? caminho : caminho + Path.DirectorySeparatorChar;
        }

        public string RecuperaChaveIni(string arquivo_, string nomeChaveRetorno_, string local_ = "Settings")
        {
            try
            {
                // Errors are shown through TrataErro and give an empty string, the same result as
                // a missing key.
                using (var ini = new InternalArquivoIni(arquivo_))
                    return ini.Read(nomeChaveRetorno_, local_);
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"Arquivo: {arquivo_}|Chave: {nomeChaveRetorno_}");
                return string.Empty;
            }
        }

        public void GravarChaveIni(string arquivo_, string nomeChave_, string valorChave_, string local_ = "Settings")
        {
            try
            {
                // The folder is created first so that Write can create the file.
                var pasta = Path.GetDirectoryName(Path.GetFullPath(arquivo_));
                if (!string.IsNullOrEmpty(pasta))
                    CriarDiretorio(pasta);
                using (var ini = new InternalArquivoIni(arquivo_))
                    ini.Write(nomeChave_, valorChave_, local_);
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"Arquivo: {arquivo_}|Chave: {nomeChave_}");
            }
        }

        public void AcessarArquivoIni()
        {
            try
            {
                if (!File.Exists(Repositorio.ArquivoIni))
                {
                    MsgBox($"Arquivo de configuração não localizado: {Repositorio.ArquivoIni}", Enums.TipoMensagem.Exclamacao);
                    return;
                }
                // Opens the file with the program the shell associates with it.
                Process.Start(new ProcessStartInfo(Repositorio.ArquivoIni) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod());
            }
        }

        public string RecuperaPathIni(string path_ = null) => InternalStartSistema.RecuperaPathIni(path_);

        public LibraryVelriVelIni RecuperaConfiguracoesVelriVelIni => PellaRexNet.Me.VelriVelIni;

        public bool CriarDiretorio(string path_)
        {
            try
            {
                if (!Directory.Exists(path_))
                    Directory.CreateDirectory(path_);
                // Returns whether the folder exists afterwards.
                return Directory.Exists(path_);
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"Diretório: {path_}");
                return false;
            }
        }

        public void AbrirDiretorio(string diretorio)
        {
            try
            {
                if (!Directory.Exists(diretorio))
                {
                    MsgBox($"Diretório não localizado: {diretorio}", Enums.TipoMensagem.Exclamacao);
                    return;
                }
                Process.Start(new ProcessStartInfo(diretorio) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"Diretório: {diretorio}");
            }
        }

        public void AcessarSite(string site)
        {
            try
            {
                Process.Start(new ProcessStartInfo(site) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"Site: {site}");
            }
        }

        public string RecuperaDiretorioEmpresa(Enums.LocalMapeamentoGeracaoArquivos localMapeamento_, int empresa_ = -1)
        {
            // -1 uses the login company.
            if (empresa_ == -1)
                empresa_ = Repositorio.CodigoEmpresaLogin;
            // Builds AppPath\Empresas\<company in three digits>\<enum name>\, e.g. company 5 goes
            // under Empresas\005, and creates it when missing.
            var diretorio = AjustaPath(Path.Combine(AjustaPath(Repositorio.AppPath), "Empresas", ZeroEsquerda(empresa_, 3), localMapeamento_.ToString()));
            CriarDiretorio(diretorio);
            return diretorio;
        }

        public string RecuperaTempPath() => Path.GetTempPath();

        public string RecuperaFileTemp(string diretorio = null, string extensao = null)
        {
            var pasta = string.IsNullOrWhiteSpace(diretorio) ? RecuperaTempPath() : diretorio;
            CriarDiretorio(pasta);
            // A GUID in N format gives a unique name, and a leading dot on the extension is
            // dropped, e.g. ".csv" gives <guid>.csv; only the path is returned, no file is
            // created.
            return Path.Combine(pasta, $"{Guid.NewGuid():N}.{(string.IsNullOrWhiteSpace(extensao) ? "tmp" : extensao.TrimStart('.'))}");
        }

        public IList<string> RecuperaNomeLogTefPeriodo(DateTime dataInicio, DateTime dataFim)
        {
            var lista = new List<string>();
            // One name per day with both ends included; an end date before the start gives an
            // empty list.
            for (var dia = dataInicio.Date; dia <= dataFim.Date; dia = dia.AddDays(1))
                lista.Add(string.Format(PadraoNomeLogTef, dia));
            return lista;
        }

        public byte[] ArquivoparaByte(string fileName)
        {
            try
            {
                return File.ReadAllBytes(fileName);
            }
            catch (Exception ex)
            {
                // Read errors are shown and give null, which ConverteArquivoBase64 turns into an
                // empty string.
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"Arquivo: {fileName}");
                return null;
            }
        }

        public string ByteArrayparaArquivo(string fileName, byte[] byteArray)
        {
            try
            {
                // Overwrites an existing file; returns the path on success or "" on error.
                File.WriteAllBytes(fileName, byteArray);
                return fileName;
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"Arquivo: {fileName}");
                return string.Empty;
            }
        }

        public string ConverteArquivoBase64(string path)
        {
            var bytes = ArquivoparaByte(path);
            return bytes == null ? string.Empty : Convert.ToBase64String(bytes);
        }

        public string RecuperaBase64paraArquivo(string base64, string arquivo) => IsBase64(base64) ? ByteArrayparaArquivo(arquivo, Convert.FromBase64String(base64)) : string.Empty;

        public bool IsBase64(string base64String)
        {
            // Blanks and lengths not a multiple of 4 are rejected before decoding is attempted,
            // e.g. a 3-character text fails at once.
            if (string.IsNullOrWhiteSpace(base64String) || base64String.Trim().Length % 4 != 0)
                return false;
            try
            {
                Convert.FromBase64String(base64String.Trim());
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        public string RecuperaHash256Arquivo(string arquivo)
        {
            try
            {
                // Lower-case hex SHA-256, 64 characters, which callers compare without case; an
                // unreadable file is shown as an error and gives "".
                using (var sha = SHA256.Create())
                using (var stream = File.OpenRead(arquivo))
                    return string.Concat(sha.ComputeHash(stream).Select(b => b.ToString("x2")));
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"Arquivo: {arquivo}");
                return string.Empty;
            }
        }

        public bool CompactaArquivo(string arquivo, string arquivoDestino) => CompactaArquivosListaZip(new List<string> { arquivo }, arquivoDestino);

        public bool CompactaArquivosListaZip(List<string> arquivos, string ArquivoDestino)
        {
            try
            {
                // An existing target is deleted first, so the zip holds only these files.
                if (File.Exists(ArquivoDestino))
                    File.Delete(ArquivoDestino);
                // Each entry is named by the file name alone, so two files with the same name from
                // different folders are both added under that name.
                using (var zip = ZipFile.Open(ArquivoDestino, ZipArchiveMode.Create))
                    foreach (var arquivo in arquivos)
                        zip.CreateEntryFromFile(arquivo, Path.GetFileName(arquivo), CompressionLevel.Optimal);
                return File.Exists(ArquivoDestino);
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"Destino: {ArquivoDestino}");
                return false;
            }
        }

        public void DescompactaArquivoListaZip(string localizacaoArquivoZip, string destino)
        {
            try
            {
                var pasta = AjustaPath(Path.GetFullPath(destino));
                using (var zip = ZipFile.OpenRead(localizacaoArquivoZip))
                {
                    foreach (var entrada in zip.Entries)
                    {
                        // Every entry path is resolved and must stay inside the target folder, so
                        // a name such as ..\x.txt stops the whole extraction with an error.
                        var caminho = Path.GetFullPath(Path.Combine(pasta, entrada.FullName));
                        if (!caminho.StartsWith(pasta, StringComparison.OrdinalIgnoreCase))
                            throw new PellaRexNetExeption($"Entrada inválida no arquivo compactado: {entrada.FullName}");
                        Directory.CreateDirectory(Path.GetDirectoryName(caminho));
                        // Entries with an empty Name are folders, for which only the directory is
                        // created.
                        if (!string.IsNullOrEmpty(entrada.Name))
                            entrada.ExtractToFile(caminho, true);
                    }
                }
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"Arquivo: {localizacaoArquivoZip}|Destino: {destino}");
            }
        }

        public void SalvarJsonConfiguracao<TEntidade>(TEntidade obj_, string pathArquivo)
        {
            try
            {
                var pasta = Path.GetDirectoryName(Path.GetFullPath(pathArquivo));
                if (!string.IsNullOrEmpty(pasta))
                    CriarDiretorio(pasta);
                // Indented JSON, overwriting the file.
                File.WriteAllText(pathArquivo, JsonConvert.SerializeObject(obj_, Formatting.Indented));
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"Arquivo: {pathArquivo}");
            }
        }

        /// <summary>
        /// Arquivo ausente ou vazio retorna default. Com isList o arquivo guarda uma lista e é
        /// retornado o primeiro item (quando TEntidade não é uma coleção).
        /// </summary>
        public TEntidade RecuperaJsonConfiguracao<TEntidade>(string pathArquivo, bool isList = false)
        {
            try
            {
                var json = File.Exists(pathArquivo) ? File.ReadAllText(pathArquivo) : null;
                if (string.IsNullOrWhiteSpace(json))
                    return default(TEntidade);
                // Applies only when T is not itself a collection; an empty list gives default.
                if (isList && !typeof(IEnumerable).IsAssignableFrom(typeof(TEntidade)))
                {
                    var lista = JsonConvert.DeserializeObject<List<TEntidade>>(json);
                    return lista == null ? default(TEntidade) : lista.FirstOrDefault();
                }
                // Otherwise the whole file is deserialized as TEntidade.
                return JsonConvert.DeserializeObject<TEntidade>(json);
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"Arquivo: {pathArquivo}");
                return default(TEntidade);
            }
        }

        #endregion

        #region Sistema, Processos e Rede

        /// <summary>
        /// The OS version string followed by 64 or 32 bits.
        /// </summary>
        public string RecuperaSistemaOperacional() => $"{Environment.OSVersion.VersionString} ({(Is64Bit() ? "64" : "32")} bits)";

        public bool Is64Bit() => Environment.Is64BitOperatingSystem;

        public string RecuperaNomeComputador() => Environment.MachineName;

        public bool LinearMonitorAtivado()
        {
            var processos = Process.GetProcessesByName(Enums.Aplicacao.LinearMonitor.ToString());
            // The process objects are disposed at once, since only their count is used.
            foreach (var p in processos) p.Dispose();
            return processos.Length > 0;
        }

        public bool VerificaSistemaEmExecucao(Process processoAtual, bool permiteemDiretoriosDiferentes = false)
        {
            try
            {
                // Folder of the current process; other copies count only when started from the
                // same folder, unless permiteemDiretoriosDiferentes is true.
                string pasta = DiretorioProcesso(processoAtual);
                foreach (var processo in Process.GetProcessesByName(processoAtual.ProcessName))
                {
                    using (processo)
                    {
                        // Another process counts when folders are ignored or its folder equals
                        // this one, compared without case.
                        if (processo.Id != processoAtual.Id && (permiteemDiretoriosDiferentes || string.Equals(DiretorioProcesso(processo), pasta, StringComparison.OrdinalIgnoreCase)))
                            return true;
                    }
                }
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod());
            }
            return false;
        }

        private string DiretorioProcesso(Process processo)
        {
            try
            {
                return AjustaPath(Path.GetDirectoryName(processo.MainModule.FileName));
            }
            catch (Exception)
            {
                // Processo sem acesso (outro usuário) ou já encerrado.
                return null;
            }
        }

        public bool PingIp(string ip, int timeout = 1000)
        {
            try
            {
                // Only a Success status counts, so a timeout or an unreachable host gives false.
                using (var ping = new Ping())
                    return ping.Send(ip, timeout).Status == IPStatus.Success;
            }
            catch (Exception ex)
            {
                // Errors such as an unknown host are only logged as Atencao, without a box.
                EscreverLog(MethodBase.GetCurrentMethod().Name, $"{ip}: {ex.GetBaseException().Message}", Enums.TipoLog.Atencao);
                return false;
            }
        }

        /// <summary>
        /// Checks for any available network interface first, then pings with a 3-second timeout.
        /// </summary>
        public bool ConectadoInternet(string host_ = null) => NetworkInterface.GetIsNetworkAvailable() && PingIp(string.IsNullOrWhiteSpace(host_) ? HostInternetPadrao : host_, 3000);

        public bool EnviarEmail(string email_, string assunto_, string textoEmail_)
        {
            try
            {
                var helper = PellaRexNet.Me.Helper;
                // SMTP settings come from SIS_EMAIL_* parameters, read without the
                // missing-parameter message; the user is both the sender and the login.
                string usuario = helper.RecuperaParametro<string>("SIS_EMAIL_USUARIO", -1, false);
                int porta = helper.RecuperaParametro<int>("SIS_EMAIL_PORTA", -1, false);
                // Port 587 when SIS_EMAIL_PORTA is 0 or less.
                using (var smtp = new SmtpClient(helper.RecuperaParametro<string>("SIS_EMAIL_SMTP", -1, false), porta > 0 ? porta : 587))
                using (var mensagem = new MailMessage(usuario, email_, assunto_, textoEmail_))
                {
                    // SSL is on for texts such as S, SIM, 1 or TRUE; a blank value gives false.
                    smtp.EnableSsl = (bool)ConvertVariavel<bool>(helper.RecuperaParametro<string>("SIS_EMAIL_SSL", -1, false));
                    smtp.Credentials = new NetworkCredential(usuario, helper.RecuperaParametro<string>("SIS_EMAIL_SENHA", -1, false));
                    smtp.Send(mensagem);
                }
                return true;
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"E-mail: {email_}");
                return false;
            }
        }

        public bool RecuperaSenhaEmail(string email_, string nomeUsuario_, string senha_)
        {
            // The address is checked before any SMTP setting is read.
            if (!ValidaEmail(email_))
            {
                MsgBox($"E-mail inválido: {email_}", Enums.TipoMensagem.Exclamacao);
                return false;
            }
            return EnviarEmail(email_, "Recuperação de senha", $"Olá {nomeUsuario_},\n\nConforme solicitado, segue a sua senha de acesso ao sistema: {senha_}\n\nMensagem automática, não responda.");
        }

        public void TimerStart(ref System.Timers.Timer timer, int intervalo, ElapsedEventHandler eventHander)
        {
            // Any existing timer is stopped and disposed before a new one replaces it in the
            // caller's variable; intervalo is in milliseconds.
            TimerStop(ref timer);
            timer = new System.Timers.Timer { Interval = intervalo, Enabled = true };
            timer.Elapsed += eventHander;
        }

        public void TimerStop(ref System.Timers.Timer timer)
        {
            // Null is ignored; otherwise the caller's variable is set to null through ref.
            if (timer == null)
                return;
            timer.Enabled = false;
            timer.Dispose();
            timer = null;
        }

        public System.Threading.Tasks.Task<bool> VerificaAtualizacaoLinearLiveUpdate(string rotaApi, int idSolucao, string versaoAtual)
        {
            // Runs the check on a thread-pool thread.
            return Task.Run(() => ExisteNovaVersao(rotaApi, idSolucao, versaoAtual));
        }

        public bool VerificaAtualizacaoLinearLiveUpdateExibeForm(string rotaApi, int idSolucao, string versaoAtual)
        {
            // Asks only when a newer version exists, and returns true when the user answers Yes.
            if (!ExisteNovaVersao(rotaApi, idSolucao, versaoAtual))
                return false;
            return MsgBox($"Existe uma nova versão do sistema disponível.\nVersão atual: {versaoAtual}\n\nDeseja atualizar agora?", Enums.TipoMensagem.SimNao);
        }

        /// <summary>
        /// Pergunta ao serviço (WsLinearApi) se existe versão da solução mais nova que a atual.
        /// </summary>
        private bool ExisteNovaVersao(string rotaApi, int idSolucao, string versaoAtual)
        {
            try
            {
                return PellaRexNet.Me.HttpController.GetAsync<bool>($"{RotaVersaoLiveUpdate}{idSolucao}/{versaoAtual}", rotaApi);
            }
            catch (Exception ex)
            {
                // Errors are logged without a box and count as no new version.
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"Rota: {rotaApi}|Solução: {idSolucao}", false);
                return false;
            }
        }

        public MLogin LoginSistema(string nomeApp = null, string pathExe = null)
        {
            var login = new MLogin();
            try
            {
                // The security library is called late-bound; the defaults are the current process
                // name and executable path.
                dynamic retorno = Repositorio.LinearSegurancaNet.Funcoes.LoginSistema(nomeApp ?? Process.GetCurrentProcess().ProcessName, pathExe ?? Application.ExecutablePath);
                login.LoginOk = retorno.LoginOk;
                if (login.LoginOk)
                {
                    login.CodigoEmpresa = retorno.CodigoEmpresa;
                    login.CodigoUsuario = retorno.CodigoUsuario;
                    // A successful login also sets the company and user in VelriVelIni.
                    PellaRexNet.Me.VelriVelIni.CodigoEmpresaLogin = login.CodigoEmpresa;
                    PellaRexNet.Me.VelriVelIni.CodigoUsuario = login.CodigoUsuario;
                    login.NomeUsuario = Repositorio.NomeUsuario;
                }
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod());
            }
            // LoginOk stays false when the call throws.
            return login;
        }

        public MLogin LoginSistema(Process processoAtual)
        {
            string pasta = DiretorioProcesso(processoAtual);
            // Uses the running process's folder with this executable's file name; an unreadable
            // folder passes null, which falls back to Application.ExecutablePath.
            return LoginSistema(processoAtual.ProcessName, pasta == null ? null : Path.Combine(pasta, Path.GetFileName(Application.ExecutablePath)));
        }

        public bool LoginDominioLinearMicrosoft()
        {
            try
            {
                return (bool)Repositorio.LinearSegurancaNet.Funcoes.LoginDominioLinearMicrosoft();
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod());
                return false;
            }
        }

        #endregion

        #region Impressoras

        public string RecuperaImpressoraPadrao()
        {
            var configuracao = new PrinterSettings();
            // Empty when the default printer settings are not valid.
            return configuracao.IsValid ? configuracao.PrinterName : string.Empty;
        }

        /// <summary>
        /// Com uma única impressora instalada ela é usada direto, salvo se forçada a caixa de seleção.
        /// Com setaImpressoraPadrao_ a escolhida passa a ser a padrão do sistema até UseImpressoraFim.
        /// </summary>
        public string UseImpressora(bool setaImpressoraPadrao_ = false, bool forcarAberturaCaixaSelecao = false)
        {
            try
            {
                var instaladas = PrinterSettings.InstalledPrinters;
                if (instaladas.Count == 0)
                {
                    MsgBox("Nenhuma impressora instalada.", Enums.TipoMensagem.Exclamacao);
                    return string.Empty;
                }

                string impressora;
                // With a single installed printer no dialog is shown.
                if (instaladas.Count == 1 && !forcarAberturaCaixaSelecao)
                    impressora = instaladas[0];
                else
                {
                    using (var dialogo = new PrintDialog { UseEXDialog = true, AllowSomePages = false })
                    {
                        // The dialog opens on the current Repositorio.ImpressoraPadrao when one is
                        // set.
                        if (!string.IsNullOrEmpty(Repositorio.ImpressoraPadrao))
                            dialogo.PrinterSettings.PrinterName = Repositorio.ImpressoraPadrao;
                        // Cancel returns "" and leaves the default as it was.
                        if (dialogo.ShowDialog() != DialogResult.OK)
                            return string.Empty;
                        impressora = dialogo.PrinterSettings.PrinterName;
                    }
                }

                if (setaImpressoraPadrao_)
                {
                    // Keeps the previous value for UseImpressoraFim; only
                    // Repositorio.ImpressoraPadrao is set here.
                    _impressoraAnterior = Repositorio.ImpressoraPadrao;
                    Repositorio.ImpressoraPadrao = impressora;
                }
                return impressora;
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod());
                return string.Empty;
            }
        }

        public void UseImpressoraFim()
        {
            // Restores the saved printer and clears the slot, so a second call in a row sets the
            // default to null.
            Repositorio.ImpressoraPadrao = _impressoraAnterior;
            _impressoraAnterior = null;
        }

        #endregion

        #region Crystal

        public void AjustaLimiteExportacaoImpressaoCrystal()
        {
            try
            {
                // CreateSubKey opens or creates the key under HKEY_LOCAL_MACHINE, and the value is
                // written only when it differs.
                using (var chave = Registry.LocalMachine.CreateSubKey(ChaveCrystalInprocServer))
                    if (chave != null && Convert.ToString(chave.GetValue("PrintJobLimit")) != LimiteImpressaoCrystal)
                        chave.SetValue("PrintJobLimit", LimiteImpressaoCrystal);
            }
            catch (Exception ex)
            {
                // Errors are logged without a box.
                TrataErro(ex, MethodBase.GetCurrentMethod(), "", false);
            }
        }

        public string RecuperaIdsCrystal(string nomeCampo, string texto) => PellaRexNet.Me.CrystalReport.RecuperaIdsCrystal(nomeCampo, texto);

        /// <summary>
        /// Lista as tabelas temporárias (tabtemp*) existentes no banco corrente.
        /// </summary>
        public List<mCrystal> listax(ref string mensagem)
        {
            var lista = new List<mCrystal>();
            IDbConnection conn = null;
            try
            {
                conn = PellaRexNet.Me.Helper.InstanciaConexao();
                // Lists tables of the current database whose names start with tabtemp, with schema
                // and pattern passed as parameters and TransacaoController.Transacao as the
                // command transaction.
                using (var cmd = new MySqlCommand("select table_name from information_schema.tables where table_schema = @banco and table_name like @prefixo order by table_name", (MySqlConnection)conn))
                {
                    cmd.Transaction = (MySqlTransaction)TransacaoController.Transacao;
                    cmd.Parameters.AddWithValue("@banco", RecuperaNomeBancoCorrente(Enums.BancoConexao.velrivel));
                    cmd.Parameters.AddWithValue("@prefixo", "tabtemp%");
                    using (var dr = cmd.ExecuteReader())
                        while (dr.Read())
                            lista.Add(new mCrystal { NomeTabelaTemp = dr.GetString(0), TabelaCriada = true });
                }
                // mensagem carries the count on success or the error text on failure.
                mensagem = $"{lista.Count} tabela(s) temporária(s) localizada(s).";
            }
            catch (Exception ex)
            {
                mensagem = ex.Message;
                TrataErro(ex, MethodBase.GetCurrentMethod());
            }
            finally
            {
                // The connection is closed in finally on every path.
                PellaRexNet.Me.Helper.FecharConexao(ref conn);
            }
            return lista;
        }

        #endregion

        #region Banco de Dados, Parâmetros e Configurações

        public string RecuperaNomeBancoCorrente(Enums.BancoConexao bancoConexao_)
        {
            switch (bancoConexao_)
            {
                case Enums.BancoConexao.velrivel: return Repositorio.NomeBanco;
                case Enums.BancoConexao.repositorio: return Repositorio.BancoRepositorio;
                // Any other value gives the text mysql.
                default: return Enums.BancoConexao.mysql.ToString();
            }
        }

        public string RecuperaDataHoraServidor(Enums.TipoData tipoRetornoData_ = Enums.TipoData.SomenteData, bool retornoFormatoMySQL_ = false, int empresa_ = -1) => InternalMySQL.RecuperaDataHoraServidor(tipoRetornoData_, retornoFormatoMySQL_, empresa_);

        public string RecuperaVariaveisMySQL(string nomeVariavel_) => InternalMySQL.RecuperaVariaveisMySQL(nomeVariavel_);

        public T RecuperaParametro<T>(string parametro_, int empresa_ = -1, bool exibeMensagemNaoExiste_ = true, bool forcarRecuperacao = false) => PellaRexNet.Me.Helper.RecuperaParametro<T>(parametro_, empresa_, exibeMensagemNaoExiste_, forcarRecuperacao);

        public bool ChecarAcesso(int codigoTransacao, Enums.EnuTipoPermissoes tipoPermissao, bool exibeMensagem = true) => PellaRexNet.Me.Helper.ChecarAcesso(codigoTransacao, tipoPermissao, exibeMensagem);

        public bool ChecarAcessoEspecial(int codigoTransacao, bool exibeMensagem = true) => PellaRexNet.Me.Helper.ChecarAcessoEspecial(codigoTransacao, exibeMensagem);

        public void GeraAuditoria(string modulo_, string operacao_, string historico_, string csql_ = null, int empresa_ = -1, int usuario_ = -1) => Auditoria.AuditoriaMap.GeraAuditoria(modulo_, operacao_, historico_, csql_, empresa_, usuario_);

        /// <summary>
        /// Cache key of upper-case key, branch and user joined by '|', e.g. Cor, 2 and -1 give
        /// COR|2|-1.
        /// </summary>
        private static string ChaveConfiguracao(string chave, int filial, int usuario) => $"{chave?.ToUpper()}|{filial}|{usuario}";

        public void SalvarConfiguracao(string chave, string valor, int filial = -1, int usuario = -1)
        {
            // Saves to the database first; a save that throws never reaches the cache line, so the
            // cache keeps its old value.
            new ConfigSistemaMap().Salvar(new MConfigSistema { Chave = chave, Valor = valor, Filial = filial, Usuario = usuario });
            _cacheConfiguracao[ChaveConfiguracao(chave, filial, usuario)] = valor;
        }

        public T RecuperaConfiguracao<T>(string chave, int filial = -1, bool forcarRecuperacao_ = false, int usuario = -1)
        {
            string chaveCache = ChaveConfiguracao(chave, filial, usuario);
            // Queries only on a cache miss or when forced; a missing row caches "", so later calls
            // return the type default without querying.
            if (forcarRecuperacao_ || !_cacheConfiguracao.TryGetValue(chaveCache, out string valor))
            {
                IDbConnection conn = null;
                try
                {
                    conn = PellaRexNet.Me.Helper.InstanciaConexao();
                    using (var cmd = new MySqlCommand("select valor from config_sistema where chave = @chave and filial = @filial and usuario = @usuario limit 1", (MySqlConnection)conn))
                    {
                        cmd.Transaction = (MySqlTransaction)TransacaoController.Transacao;
                        cmd.Parameters.AddWithValue("@chave", chave);
                        cmd.Parameters.AddWithValue("@filial", filial);
                        cmd.Parameters.AddWithValue("@usuario", usuario);
                        valor = Convert.ToString(cmd.ExecuteScalar());
                    }
                    _cacheConfiguracao[chaveCache] = valor;
                }
                catch (Exception ex)
                {
                    TrataErro(ex, MethodBase.GetCurrentMethod(), $"Chave: {chave}");
                    // A query error is not cached, so the next call queries again.
                    return RetornoDefaultVariavel<T>();
                }
                finally
                {
                    PellaRexNet.Me.Helper.FecharConexao(ref conn);
                }
            }
            // The cached text is converted again on every call.
            return (T)ConvertVariavel<T>(valor);
        }

        /// <summary>
        /// Ajusta a data para o dia útil anterior (Antecipa) ou seguinte (Posterga), pulando fins de
        /// semana e feriados da tabela calendario (permanentes valem todo ano).
        /// </summary>
        public DateTime RecuperaDiaVencimentoCalendario(DateTime data_, Enums.TipoVencimentoAntecipaPosterga tipoVencimento_)
        {
            // Antecipa steps one day back; any other value steps forward.
            int passo = tipoVencimento_ == Enums.TipoVencimentoAntecipaPosterga.Antecipa ? -1 : 1;
            IDbConnection conn = null;
            try
            {
                // Without a calendario table only weekends are skipped and no connection is
                // opened.
                bool usaCalendario = PellaRexNet.Me.Helper.ExisteTabela("calendario");
                if (usaCalendario)
                    conn = PellaRexNet.Me.Helper.InstanciaConexao();
                // A day is a holiday when its exact date is listed, or when a permanent event
                // falls on the same day and month in any year.
                using (var cmd = new MySqlCommand("select count(*) from calendario where cal_data = @data or (cal_evento_permanente = 1 and month(cal_data) = month(@data) and day(cal_data) = day(@data))", conn as MySqlConnection))
                {
                    cmd.Transaction = (MySqlTransaction)TransacaoController.Transacao;
                    var parametroData = cmd.Parameters.Add("@data", MySqlDbType.Date);
                    bool Feriado(DateTime dia)
                    {
                        parametroData.Value = dia.Date;
                        return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
                    }
                    // E.g. a Saturday with Posterga moves to Monday, or further when Monday is a
                    // holiday.
                    while (data_.DayOfWeek == DayOfWeek.Saturday || data_.DayOfWeek == DayOfWeek.Sunday || (usaCalendario && Feriado(data_)))
                        data_ = data_.AddDays(passo);
                }
            }
            catch (Exception ex)
            {
                // On error, the date reached so far is returned.
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"Data: {data_:dd/MM/yyyy}");
            }
            finally
            {
                PellaRexNet.Me.Helper.FecharConexao(ref conn);
            }
            return data_;
        }

        public bool MySQLCriarUsuario(string usuario_, string senha_, string privilegios = null, string hosts_ = null, string tabelaEspecifica_ = null, string bancoDadosEspecifico = null)
        {
            try
            {
                // Exceptions from InternalLinearSeguranca are shown and give false.
                return InternalLinearSeguranca.CriarUsuario(usuario_, senha_, privilegios, hosts_, tabelaEspecifica_, bancoDadosEspecifico);
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"Usuário: {usuario_}");
                return false;
            }
        }

        public bool MySQLConcederPrivilegio(string usuario_, string hosts_ = null, string tipoPrivilegio_ = null, string tabelaEspecifica_ = null, bool retornaErro = true, string bancoDadosEspecifico = null)
        {
            try
            {
                return InternalLinearSeguranca.ConcederPrivilegio(usuario_, hosts_, tipoPrivilegio_, tabelaEspecifica_, bancoDadosEspecifico);
            }
            catch (Exception ex)
            {
                // retornaErro false logs the failure without a box.
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"Usuário: {usuario_}", retornaErro);
                return false;
            }
        }

        public bool MySQLExisteUsuario(string usuario_, string host_ = null)
        {
            try
            {
                return InternalLinearSeguranca.ExisteUsuario(usuario_, host_);
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"Usuário: {usuario_}");
                return false;
            }
        }

        public void MySQLExcluirUsuario(string usuario_, string hosts_ = null)
        {
            try
            {
                InternalLinearSeguranca.ExcluirUsuario(usuario_, hosts_);
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"Usuário: {usuario_}");
            }
        }

        public void MySQLAtualizarSenha(string usuario_, string novaSenha_)
        {
            try
            {
                InternalLinearSeguranca.AtualizarSenha(usuario_, novaSenha_);
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"Usuário: {usuario_}");
            }
        }

        public bool VerificaAppInstalado(string nomeAppProgramasRecursos_)
        {
            try
            {
                return InternalLinearSeguranca.VerificaAppInstalado(nomeAppProgramasRecursos_);
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"App: {nomeAppProgramasRecursos_}");
                return false;
            }
        }

        public mGlobal RecuperaKeysApp(Enums.Aplicacao app_ = Enums.Aplicacao.Null) => InternalLinearSeguranca.RecuperaKeysApp(app_);

        #endregion

        #region DSN, ODBC, Registro e COM

        public string DSNUsuario
        {
            get
            {
                // A chave dsn do ini tem prioridade; sem ela o DSN é nomeado pelo CNPJ padrão.
                if (!string.IsNullOrWhiteSpace(Repositorio.JetProvider))
                    return Repositorio.JetProvider;
                // Without a dsn key the name is Linear_ followed by the default CNPJ; no CNPJ
                // gives "".
                string cnpj = Repositorio.RecuperaCnpjPadrao;
                return string.IsNullOrEmpty(cnpj) ? string.Empty : $"Linear_{cnpj}";
            }
        }

        public string RecuperaNomeDsn
        {
            get
            {
                string nome = DSNUsuario;
                if (string.IsNullOrEmpty(nome))
                    return string.Empty;
                // A DSN that does not exist is created from the CNPJ, and the name returned by
                // creation is used.
                if (!ExisteDSN(nome))
                    nome = CriarDSNporCNPJ();
                // The text "null" from creation becomes "".
                return nome == "null" ? string.Empty : nome;
            }
        }

        public string CriarDSN(string chaveDSN_) => InternalODBCManager.CriarDSNPadrao(chaveDSN_);

        public string CriarDSNporCNPJ() => InternalODBCManager.CriarDSNporCNPJ();

        public bool CriarDSNParametros(string nomeDSN_, string server_, string dataBase_, string porta_, string usuario_, string senha_) => InternalODBCManager.CriarDSN(nomeDSN_, server_, dataBase_, porta_, usuario_, senha_);

        public bool RemoverDSN(string nomeDSN_) => InternalODBCManager.RemoverDSN(nomeDSN_);

        public bool ExisteDSN(string nomeDSN_) => InternalODBCManager.ExisteDSNPadrao(nomeDSN_);

        public void AtualizaPoolingOdbc(string pathRegistro_)
        {
            try
            {
                InternalLinearSeguranca.AtualizaPoolingOdbc(pathRegistro_);
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"Registro: {pathRegistro_}");
            }
        }

        public mGlobal RecuperaDriverOdbc() => InternalLinearSeguranca.RecuperaDriverOdbc();

        public void ExecutaMetodoDllVB6(string enderecoClasse_, string nomeMetodo_)
        {
            try
            {
                InternalUtil.ExecutaMetodoDllVB6(enderecoClasse_, nomeMetodo_);
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"Classe: {enderecoClasse_}|Método: {nomeMetodo_}");
            }
        }

        public bool RegistrarComponente(string arquivo_, Enums.TipoRegistroDLL operacao_ = Enums.TipoRegistroDLL.Registrar, bool arquiteturaDotNet_ = false)
        {
            try
            {
                // /u switches either tool to unregistering.
                string desregistrar = operacao_ == Enums.TipoRegistroDLL.Desregistrar ? "/u " : string.Empty;
                // .NET assemblies use RegAsm from the running runtime folder with /codebase; other
                // DLLs use regsvr32 in silent mode.
                var info = arquiteturaDotNet_
                    ? new ProcessStartInfo(Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "RegAsm.exe"), $"{desregistrar}\"{arquivo_}\" /codebase /silent")
                    : new ProcessStartInfo("regsvr32", $"/s {desregistrar}\"{arquivo_}\"");
                info.UseShellExecute = false;
                info.CreateNoWindow = true;
                using (var processo = Process.Start(info))
                {
                    // Waits for the tool to finish; exit code 0 means success.
                    processo.WaitForExit();
                    return processo.ExitCode == 0;
                }
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"Arquivo: {arquivo_}");
                return false;
            }
        }

        public bool ComponenteRegistrado(string path_arquivo_)
        {
            try
            {
                // Scans every CLSID for an InprocServer32 default value equal to the path,
                // ignoring case.
                using (var clsid = Registry.ClassesRoot.OpenSubKey("CLSID"))
                {
                    if (clsid == null)
                        return false;
                    foreach (var nome in clsid.GetSubKeyNames())
                        using (var servidor = clsid.OpenSubKey(nome + @"\InprocServer32"))
                            if (servidor != null && string.Equals(Convert.ToString(servidor.GetValue(string.Empty)), path_arquivo_, StringComparison.OrdinalIgnoreCase))
                                return true;
                }
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"Arquivo: {path_arquivo_}", false);
            }
            return false;
        }

        public void AddRegistro(string componente_, bool arquiteturaDotNet_ = false)
        {
            // Only queues the component; nothing is registered until StartRegistro.
            lock (_registrosPendentes)
                _registrosPendentes.Add(new KeyValuePair<string, bool>(componente_, arquiteturaDotNet_));
        }

        /// <summary>
        /// Registra os componentes adicionados por AddRegistro que ainda não estão registrados.
        /// </summary>
        public bool StartRegistro()
        {
            List<KeyValuePair<string, bool>> pendentes;
            lock (_registrosPendentes)
            {
                // Copies and clears under the lock, then registers outside it, so AddRegistro
                // calls made meanwhile wait for the next StartRegistro.
                pendentes = _registrosPendentes.ToList();
                _registrosPendentes.Clear();
            }
            // Each result is ANDed without short-circuit, so one failure makes the result false
            // while the rest are still tried; components already registered are skipped.
            bool sucesso = true;
            foreach (var item in pendentes.Where(p => !ComponenteRegistrado(p.Key)))
                sucesso &= RegistrarComponente(item.Key, Enums.TipoRegistroDLL.Registrar, item.Value);
            return sucesso;
        }

        #endregion

        #region Controles de Tela

        /// <summary>
        /// Parsed from the hex constant on every read.
        /// </summary>
        public System.Drawing.Color CorHexa => ColorTranslator.FromHtml(CorHexaPadrao);

        public IGridController Grid(DataGridView grid)
        {
            var controller = new GridController();
            controller.Setup(ref grid);
            return controller;
        }

        public void Fontes(Form form_, string versao = null)
        {
            try
            {
                // Changes the font only when its name differs, to Tahoma 8.25 pt.
                if (form_.Font.Name != FonteTela)
                    form_.Font = new Font(FonteTela, 8.25F, FontStyle.Regular, GraphicsUnit.Point);
                // Appends the version to the title only once; a title that already contains it is
                // left as it is.
                if (!string.IsNullOrWhiteSpace(versao) && !form_.Text.Contains(versao.Trim()))
                    form_.Text = $"{form_.Text} - Versão: {versao.Trim()}";
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod());
            }
        }

        public void ComboAutoComplete(ComboBox combo)
        {
            // Suggests and completes from the combo's own items.
            combo.AutoCompleteSource = AutoCompleteSource.ListItems;
            combo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        }

        private static ComboboxItem ItemCombo(string codigo, string descricao, Enums.EnuExibeCombo exibir)
        {
            var item = new ComboboxItem { Value = codigo };
            // Value always keeps the code, while Text follows exibir, e.g. 5 and Loja give 5-Loja
            // with CodigoDescricao; any unlisted value shows only the description.
            switch (exibir)
            {
                case Enums.EnuExibeCombo.SomenteCodigo: item.Text = codigo; break;
                case Enums.EnuExibeCombo.CodigoDescricao: item.Text = $"{codigo}-{descricao}"; break;
                case Enums.EnuExibeCombo.DescricaoCodigo: item.Text = $"{descricao}-{codigo}"; break;
                default: item.Text = descricao; break;
            }
            return item;
        }

        public void PreencheComboId(ComboBox control, string tabela, string campoCodigo, string campoDescricao, string criterioQuery = null, Enums.EnuExibeCombo exibirInformacoes = Enums.EnuExibeCombo.SomenteDescricao, bool adicionaTodos = false)
        {
            try
            {
                // Table, field and criterion texts are joined into the SQL as given; order by 2
                // sorts by the description.
                var query = new StringBuilder($"select {campoCodigo} as codigo, {campoDescricao} as descricao from {tabela} ");
                if (!string.IsNullOrWhiteSpace(criterioQuery))
                    query.Append($"where {criterioQuery} ");
                query.Append("order by 2");

                // Paired with EndUpdate in finally, so the combo redraws even after an error.
                control.BeginUpdate();
                control.Items.Clear();
                if (adicionaTodos)
                    control.Items.Add(new ComboboxItem { Value = "0", Text = "Todos" });
                using (var dados = PellaRexNet.Me.Helper.RecuperaDataTable(query.ToString(), null))
                    foreach (DataRow row in dados.Rows)
                        control.Items.Add(ItemCombo(Convert.ToString(row["codigo"]), Convert.ToString(row["descricao"]), exibirInformacoes));
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"Tabela: {tabela}|Critério: {criterioQuery}");
            }
            finally
            {
                control.EndUpdate();
            }
        }

        public void PreencheComboEnum<T>(ComboBox control, bool adicionaTodos = false)
        {
            control.Items.Clear();
            if (adicionaTodos)
                control.Items.Add(new ComboboxItem { Value = "-1", Text = "Todos" });
            // Distinct drops aliases with the same value; each item's Value is the numeric value
            // and its Text the description.
            foreach (Enum valor in Enum.GetValues(typeof(T)).Cast<Enum>().Distinct())
                control.Items.Add(ItemCombo(Convert.ToInt64(valor).ToString(), GetDescricaoEnum(valor), Enums.EnuExibeCombo.SomenteDescricao));
        }

        public object RecuperaComboId(ComboBox control, Enums.EnuRecuperaCombo tipoRetorno = Enums.EnuRecuperaCombo.Codigo)
        {
            // A selection that is not a ComboboxItem gives -1 for Codigo and the combo text for
            // Descricao.
            var item = control.SelectedItem as ComboboxItem;
            if (tipoRetorno == Enums.EnuRecuperaCombo.Descricao)
                return item?.Text ?? control.Text;
            // A Value that is not a whole number also gives -1, as a long.
            return item != null && long.TryParse(Convert.ToString(item.Value), out long codigo) ? codigo : -1L;
        }

        public void PosicionaCombo(ComboBox combo, string chave)
        {
            // Tries the exact display text first, then the Value ignoring case; no match clears
            // the selection.
            int indice = combo.FindStringExact(chave);
            for (int i = 0; indice < 0 && i < combo.Items.Count; i++)
                if (combo.Items[i] is ComboboxItem item && string.Equals(Convert.ToString(item.Value), chave, StringComparison.OrdinalIgnoreCase))
                    indice = i;
            combo.SelectedIndex = indice;
        }

        public void PosicionaComboPorId(ComboBox control, long id)
        {
            for (int i = 0; i < control.Items.Count; i++)
            {
                // Compares the Value text with the id text, so a Value of "05" does not match 5.
                if (control.Items[i] is ComboboxItem item && Convert.ToString(item.Value) == id.ToString())
                {
                    control.SelectedIndex = i;
                    return;
                }
            }
            control.SelectedIndex = -1;
        }

        /// <summary>
        /// Habilita=true (navegação): os botões listados ficam desabilitados e os demais habilitados;
        /// Habilita=false (edição): o inverso.
        /// </summary>
        public void OperacaoBarraToolStrip(ToolStrip NomeBarra, bool Habilita, string BotoesOperacao = "TbsGravar,TbsCancelar")
        {
            var botoes = (BotoesOperacao ?? string.Empty).Split(',').Select(b => b.Trim()).ToList();
            foreach (ToolStripItem item in NomeBarra.Items)
            {
                // Separators and labels are left as they are.
                if (item is ToolStripSeparator || item is ToolStripLabel)
                    continue;
                // E.g. with Habilita true, TbsGravar and TbsCancelar are disabled and every other
                // item is enabled.
                item.Enabled = botoes.Contains(item.Name, StringComparer.OrdinalIgnoreCase) ? !Habilita : Habilita;
            }
        }

        /// <summary>
        /// operacao_=true bloqueia os controles do form, exceto os listados (separados por vírgula).
        /// </summary>
        public void BloquearComponentesTela(Form nForm, string NomeControlesHabilitados_, bool operacao_)
        {
            var habilitados = (NomeControlesHabilitados_ ?? string.Empty).Split(',').Select(n => n.Trim()).ToList();
            BloquearControles(nForm.Controls, habilitados, operacao_);
        }

        private static void BloquearControles(Control.ControlCollection controles, List<string> habilitados, bool bloquear)
        {
            foreach (Control controle in controles)
            {
                // ToolStrip items are switched one by one, panels, group boxes, tab controls and
                // split containers are walked into, and any other control is switched as a whole,
                // children included.
                if (controle is ToolStrip barra)
                    foreach (ToolStripItem item in barra.Items)
                        item.Enabled = !bloquear || habilitados.Contains(item.Name, StringComparer.OrdinalIgnoreCase);
                else if (controle is Panel || controle is GroupBox || controle is TabControl || controle is SplitContainer)
                    BloquearControles(controle.Controls, habilitados, bloquear);
                else
                    controle.Enabled = !bloquear || habilitados.Contains(controle.Name, StringComparer.OrdinalIgnoreCase);
            }
        }

        public void LimparArea(List<Control> parent)
        {
            foreach (var controle in parent ?? new List<Control>())
                LimparControle(controle);
        }

        private static void LimparControle(Control controle)
        {
            switch (controle)
            {
                case TextBoxBase texto: texto.Clear(); break;
                case ComboBox combo: combo.SelectedIndex = -1; break;
                case CheckBox marcacao: marcacao.Checked = false; break;
                case RadioButton opcao: opcao.Checked = false; break;
                // NumericUpDown goes back to its minimum, not to zero.
                case NumericUpDown numero: numero.Value = numero.Minimum; break;
                // DateTimePicker goes to the current date and time.
                case DateTimePicker data: data.Value = DateTime.Now; break;
                // A bound grid is unbound; an unbound grid has its rows cleared.
                case DataGridView grid: if (grid.DataSource == null) grid.Rows.Clear(); else grid.DataSource = null; break;
                default:
                    // Containers and any other control type are walked into for their children.
                    foreach (Control filho in controle.Controls)
                        LimparControle(filho);
                    break;
            }
        }

        public void SetFocus(Form form_, Control controle_)
        {
            // ActiveControl is set before Focus, so the form keeps this control active.
            form_.ActiveControl = controle_;
            controle_.Focus();
        }

        public void Focus(TextBox controle)
        {
            controle.Focus();
            controle.SelectAll();
        }

        public void Focus(MaskedTextBox controle)
        {
            controle.Focus();
            controle.SelectAll();
        }

        public void Focus(DateTimePicker controle) => controle.Focus();

        public void SelecionaCampo(MaskedTextBox controle_) => controle_.SelectAll();

        public void SelecionaCampo(TextBox controle_) => controle_.SelectAll();

        public void SelecionaCampo(ToolStripTextBox controle_) => controle_.SelectAll();

        /// <summary>
        /// Control keys such as Backspace pass; any other non-digit is blocked.
        /// </summary>
        public void ObrigaNumero(KeyPressEventArgs e) => e.Handled = !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar);

        public void ObrigaTeclas(KeyPressEventArgs e, Control Controle_, string teclasAceitas_)
        {
            if (char.IsControl(e.KeyChar))
                return;
            // A key passes only when it is in teclasAceitas_, e.g. with "0123456789," a second ','
            // is blocked once the text already has one.
            bool aceita = (teclasAceitas_ ?? string.Empty).IndexOf(e.KeyChar) >= 0;
            // Separador decimal e sinal só uma vez no controle.
            if (aceita && (e.KeyChar == ',' || e.KeyChar == '.' || e.KeyChar == '-') && (Controle_?.Text ?? string.Empty).IndexOf(e.KeyChar) >= 0)
                aceita = false;
            e.Handled = !aceita;
        }

        public void ObrigaAlpha(KeyPressEventArgs e, bool letrasMaiusculas_ = false)
        {
            if (char.IsControl(e.KeyChar))
                return;
            // Letters and whitespace pass; with letrasMaiusculas_ the typed letter is upper-cased
            // before it reaches the control.
            e.Handled = !char.IsLetter(e.KeyChar) && !char.IsWhiteSpace(e.KeyChar);
            if (!e.Handled && letrasMaiusculas_)
                e.KeyChar = char.ToUpper(e.KeyChar);
        }

        public MSelecaoDados TelaPesquisaDados(string tabela, string campoId, string campoDescricao, string criterioQuery = null, string itensSelecionados = null, bool somenteLeitura = false, bool multiSelecao = true)
        {
            // The same model object is returned after the dialog closes, also when opening it
            // failed.
            var modelo = new MSelecaoDados
            {
                Tabela = tabela,
                CampoCodigo = campoId,
                CampoDescricao = campoDescricao,
                CriterioQuery = criterioQuery,
                ItensSelecionados = itensSelecionados,
                SomenteLeitura = somenteLeitura,
                MultiSelecao = multiSelecao
            };
            try
            {
                using (var frm = new SelecaoDados(modelo))
                    frm.ShowDialog();
            }
            catch (Exception ex)
            {
                TrataErro(ex, MethodBase.GetCurrentMethod(), $"Tabela: {tabela}");
            }
            return modelo;
        }

        #endregion
    }
}
