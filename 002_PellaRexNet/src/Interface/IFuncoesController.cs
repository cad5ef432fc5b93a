/*
 * Declares the general utility surface the program calls: error handling and logging, message
 * boxes and wait screens, DSN and MySQL user administration, INI, JSON and stored configuration,
 * WinForms input helpers, file, Base64 and zip conversion, and checks for dates, CPF, CNPJ and
 * e-mail. It also hands out other controllers: Grid wraps a DataGridView in an IGridController,
 * and InstanciaFiltros returns a new IFiltrosController. Many members take an empresa_, filial or
 * usuario argument that defaults to -1, and many take a flag that decides whether an error or
 * message is shown.
 */
using PellaRex.Net.Controller;
using PellaRex.Net.Forms;
using PellaRex.Net.Modelos;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;
using System.Timers;
using System.Windows.Forms;

namespace PellaRex.Net.Interface
{
    public interface IFuncoesController
    {
        /// <summary>
        /// Returns an untyped object, so callers must cast it to the type they expect; retornaErro_
        /// defaults to true.
        /// </summary>
        object RecuperaAssembly(string pathDll, string nameSpace_, bool retornaErro_ = true);
        /// <summary>
        /// The failing method is passed as a MethodBase next to the exception; showing the error
        /// and writing the log are both on by default.
        /// </summary>
        void TrataErro(Exception exception_, System.Reflection.MethodBase method_, string observacoes_ = "", bool exibeErro_ = true, bool geraLogErro_ = true, string versao = null);
        /// <summary>
        /// Counterpart of TrataErro for errors described by plain values instead of an Exception:
        /// number, description, module, routine, line and stack trace; linha_ defaults to 0.
        /// </summary>
        void TrataErroExterno(string numeroErro_, string descricao_, string modulo_, string rotina_, bool exibeErro_ = true, string versao_ = "", int linha_ = 0, string observacoes_ = "", string stackTrace_ = "", bool geraLogErro_ = true, string projeto = "");

        string TrocaCaracterString(string texto);
        /// <summary>
        /// The string overload chooses the type by name and returns object, while the generic
        /// RetornoDefaultVariavel&lt;T&gt; declared later returns T directly.
        /// </summary>
        object RetornoDefaultVariavel(string tipoVariavel_);
        /// <summary>
        /// Converts the value to T; the result is dynamic, so callers use it as T without a cast.
        /// </summary>
        dynamic ConvertVariavel<T>(object valor_);
        object AjustaValorDefaultCampo(Modelos.mShema mdl_);
        /// <summary>
        /// Returns bool rather than void, so a caller can read a result from the message;
        /// segundosFechaMensagemAutomatico defaults to 0.
        /// </summary>
        bool MsgBox(string mensagem_, Enums.TipoMensagem tipo_ = Enums.TipoMensagem.Informacao, string titulo_ = null, int segundosFechaMensagemAutomatico = 0);
        /// <summary>
        /// AguardeIniciar returns the InternalAguarde it opens for parent, but AguardeFinalizar and
        /// AguardeEmExecucao take no such handle, so they act on wait state kept by the
        /// implementation.
        /// </summary>
        InternalAguarde AguardeIniciar(Form parent, Enums.TipoMensagemAguarde tipo_ = Enums.TipoMensagemAguarde.preparandoExecutando, string mensagemCustomizada = null);
        void AguardeFinalizar();
        bool AguardeEmExecucao();
        string RecuperaSistemaOperacional();
        bool Is64Bit();
        void ComboAutoComplete(ComboBox combo);
        bool ExisteTextoString(string texto_, string valor_);
        bool IsNumeric(string valor_);
        void Mensagem(string mensagem_, Enums.TipoExibicaoMensagem tipoExibicao_ = Enums.TipoExibicaoMensagem.Information, string tituloMensagem_ = null);
        string AjustaPath(string caminho_);
        void StatusVariaveis();
        void Fontes(Form form_, string versao = null);
        string RecuperaImpressoraPadrao();
        /// <summary>
        /// Paired by name with UseImpressoraFim below, which a caller uses to end the printer use
        /// begun here.
        /// </summary>
        string UseImpressora(bool setaImpressoraPadrao_ = false, bool forcarAberturaCaixaSelecao = false);
        void UseImpressoraFim();
        /// <summary>
        /// One method covers both directions: operacao_ picks the Enums.OperacaoCriptografia
        /// operation applied to texto_.
        /// </summary>
        string Criptografia(Enums.OperacaoCriptografia operacao_, string texto_);
        string DataNullMySQL(Enums.TipoData tipo_ = Enums.TipoData.SomenteData, bool retornarAspas_ = true);
        bool LinearMonitorAtivado();
        /// <summary>
        /// csql_ is optional, and empresa_ and usuario_ default to -1.
        /// </summary>
        void GeraAuditoria(string modulo_, string operacao_, string historico_, string csql_ = null, int empresa_ = -1, int usuario_ = -1);
        void EscreverLog(string localRotina_, string mensagem_, Enums.TipoLog tipoLog_ = Enums.TipoLog.Normal, string localArquivo_ = null, bool excluirDiariamente = false);
        /// <summary>
        /// The DSN members create a DSN from a key, from the CNPJ or from explicit server,
        /// database, port and credential values, and can also check for and remove one by name.
        /// </summary>
        string CriarDSN(string chaveDSN_);
        string CriarDSNporCNPJ();
        bool CriarDSNParametros(string nomeDSN_, string server_, string dataBase_, string porta_, string usuario_, string senha_);
        void AcessarArquivoIni();
        bool RemoverDSN(string nomeDSN_);
        bool ExisteDSN(string nomeDSN_);


        /// <summary>
        /// The host, privilege, table and database arguments of the MySQL user members are optional
        /// strings defaulting to null.
        /// </summary>
        bool MySQLCriarUsuario(string usuario_, string senha_, string privilegios = null, string hosts_ = null, string tabelaEspecifica_ = null, string bancoDadosEspecifico = null);
        /// <summary>
        /// retornaErro defaults to true; passing false is the only way these user members offer to
        /// change error reporting.
        /// </summary>
        bool MySQLConcederPrivilegio(string usuario_, string hosts_ = null, string tipoPrivilegio_ = null, string tabelaEspecifica_ = null, bool retornaErro = true, string bancoDadosEspecifico = null);
        bool MySQLExisteUsuario(string usuario_, string host_ = null);
        void MySQLExcluirUsuario(string usuario_, string hosts_ = null);
        void MySQLAtualizarSenha(string usuario_, string novaSenha_);

        string RecuperaDataHoraServidor(Enums.TipoData tipoRetornoData_ = Enums.TipoData.SomenteData, bool retornoFormatoMySQL_ = false, int empresa_ = -1);
        bool VerificaAppInstalado(string nomeAppProgramasRecursos_);
        void PosicionaCombo(ComboBox combo, string chave);
        /// <summary>
        /// CodificaSenha and DecodificaSenha form a string-to-string pair.
        /// </summary>
        string CodificaSenha(string senha);
        string DecodificaSenha(string senha);
        string Moeda(decimal value_, int casasDecimais = 2);
        /// <summary>
        /// BotoesOperacao holds button names separated by commas, by default TbsGravar and
        /// TbsCancelar.
        /// </summary>
        void OperacaoBarraToolStrip(ToolStrip NomeBarra, bool Habilita, string BotoesOperacao = "TbsGravar,TbsCancelar");
        void BloquearComponentesTela(Form nForm, string NomeControlesHabilitados_, bool operacao_);
        void SetFocus(Form form_, Control controle_);
        /// <summary>
        /// ObrigaNumero, ObrigaTeclas and ObrigaAlpha all work on the KeyPressEventArgs of a key
        /// press handler; ObrigaTeclas also receives the control and the accepted keys as a string.
        /// </summary>
        void ObrigaNumero(KeyPressEventArgs e);
        void ObrigaTeclas(KeyPressEventArgs e, Control Controle_, string teclasAceitas_);
        /// <summary>
        /// Three overloads cover MaskedTextBox, TextBox and ToolStripTextBox.
        /// </summary>
        void SelecionaCampo(MaskedTextBox controle_);
        void SelecionaCampo(TextBox controle_);
        void SelecionaCampo(ToolStripTextBox controle_);
        void ObrigaAlpha(KeyPressEventArgs e, bool letrasMaiusculas_ = false);
        bool ContemLetras(string texto_);
        bool ContemNumeros(string texto_);
        bool IsCnpj(string cnpj_);
        bool IsCpf(string cpf_);
        string GetDescricaoEnum(System.Enum enumerationValue_);
        bool RecuperaSenhaEmail(string email_, string nomeUsuario_, string senha_);
        bool ConectadoInternet(string host_ = null);
        bool EnviarEmail(string email_, string assunto_, string textoEmail_);
        bool CriarDiretorio(string path_);
        bool RegistrarComponente(string arquivo_, Enums.TipoRegistroDLL operacao_ = Enums.TipoRegistroDLL.Registrar, bool arquiteturaDotNet_ = false);
        bool ComponenteRegistrado(string path_arquivo_);
        string DataMySQL(DateTime data_, bool dataHora_ = false);
        /// <summary>
        /// In both INI members local_ names the section and defaults to Settings.
        /// </summary>
        string RecuperaChaveIni(string arquivo_, string nomeChaveRetorno_, string local_ = "Settings");
        void GravarChaveIni(string arquivo_, string nomeChave_, string valorChave_, string local_ = "Settings");
        /// <summary>
        /// quantidadeZeros_ defaults to 6.
        /// </summary>
        string ZeroEsquerda(long numero_, int quantidadeZeros_ = 6);
        bool ValidaEmail(string email_);
        string RecuperaDiretorioEmpresa(Enums.LocalMapeamentoGeracaoArquivos localMapeamento_, int empresa_ = -1);
        string RemoverCaracteres(string texto, string caracteres);
        System.DateTime RecuperaDiaVencimentoCalendario(System.DateTime data_, Enums.TipoVencimentoAntecipaPosterga tipoVencimento_);
        /// <summary>
        /// Generic form of RetornoDefaultVariavel: T is fixed at compile time instead of being
        /// named by a string.
        /// </summary>
        T RetornoDefaultVariavel<T>();
        System.Drawing.Color CorHexa { get; }
        string RecuperaVariaveisMySQL(string nomeVariavel_);
        void ExecutaMetodoDllVB6(string enderecoClasse_, string nomeMetodo_);
        mGlobal RecuperaKeysApp(Enums.Aplicacao app_ = Enums.Aplicacao.Null);

        void AtualizaPoolingOdbc(string pathRegistro_);
        Modelos.mGlobal RecuperaDriverOdbc();
        string RecuperaPathIni(string path_ = null);
        string RecuperaNomeComputador();
        /// <summary>
        /// Two overloads: this one takes an optional app name and executable path, and the later
        /// one takes the current Process.
        /// </summary>
        MLogin LoginSistema(string nomeApp = null, string pathExe = null);
        string RecuperaInformacaoProperty(object obj, string nomePropriedade);
        string RecuperaInformacaoProperty<TEntidade>(string nomePropriedade);
        object RecuperaValorProperty(object obj, string nomePropriedade);
        string RecuperaNomeBancoCorrente(Enums.BancoConexao bancoConexao_);
        void AddRegistro(string componente_, bool arquiteturaDotNet_ = false);
        bool StartRegistro();
        /// <summary>
        /// mensagem is passed by ref, so the implementation can hand a message back alongside the
        /// returned list.
        /// </summary>
        List<mCrystal> listax(ref string mensagem);
        string RecuperaIdsCrystal(string nomeCampo, string texto);
        string RecuperaNomeDsn { get; }
        string DSNUsuario { get; }
        /// <summary>
        /// Both timer members take the Timer by ref, so the implementation can replace or clear the
        /// caller's own variable.
        /// </summary>
        void TimerStart(ref System.Timers.Timer timer, int intervalo, ElapsedEventHandler eventHander);
        void TimerStop(ref System.Timers.Timer timer);
        /// <summary>
        /// SalvarConfiguracao and RecuperaConfiguracao&lt;T&gt; share the key, filial and usuario
        /// arguments (both default to -1); forcarRecuperacao_ is available only on the read side.
        /// </summary>
        void SalvarConfiguracao(string chave, string valor, int filial = -1, int usuario = -1);
        T RecuperaConfiguracao<T>(string chave, int filial = -1, bool forcarRecuperacao_ = false, int usuario = -1);

        bool CompactaArquivo(string arquivo, string arquivoDestino);
        bool CompactaArquivosListaZip(List<string> arquivos, string ArquivoDestino);
        void DescompactaArquivoListaZip(string localizacaoArquivoZip, string destino);

        /// <summary>
        /// SalvarJsonConfiguracao and RecuperaJsonConfiguracao work on a file path; on the read
        /// side, isList defaults to false.
        /// </summary>
        void SalvarJsonConfiguracao<TEntidade>(TEntidade obj_, string pathArquivo);
        TEntidade RecuperaJsonConfiguracao<TEntidade>(string pathArquivo, bool isList = false);

        TEntidade InstanciaObjeto<TEntidade>();

        void AjustaLimiteExportacaoImpressaoCrystal();
        /// <summary>
        /// PreencheComboId fills the combo from a table's code and description fields, and
        /// RecuperaComboId reads the selection back as chosen by tipoRetorno, by default the code.
        /// </summary>
        void PreencheComboId(ComboBox control, string tabela, string campoCodigo, string campoDescricao, string criterioQuery = null, Enums.EnuExibeCombo exibirInformacoes = Enums.EnuExibeCombo.SomenteDescricao, bool adicionaTodos = false);
        object RecuperaComboId(ComboBox control, Enums.EnuRecuperaCombo tipoRetorno = Enums.EnuRecuperaCombo.Codigo);
        LibraryVelriVelIni RecuperaConfiguracoesVelriVelIni { get; }
        string GvGpt(decimal valor);
        string RecuperaHash256Arquivo(string arquivo);
        /// <summary>
        /// Has the same signature as RecuperaParametro&lt;T&gt; on IHelperController.
        /// </summary>
        T RecuperaParametro<T>(string parametro_, int empresa_ = -1, bool exibeMensagemNaoExiste_ = true, bool forcarRecuperacao = false);
        string FormataCpfCnpj(string numero);
        void AbrirDiretorio(string diretorio);



        /// <summary>
        /// multiSelecao defaults to true and somenteLeitura to false; itensSelecionados is passed
        /// as a single string.
        /// </summary>
        MSelecaoDados TelaPesquisaDados(string tabela, string campoId, string campoDescricao, string criterioQuery = null, string itensSelecionados = null, bool somenteLeitura = false, bool multiSelecao = true);


        /// <summary>
        /// Two forms of the same check: this one returns bool directly, and the next one returns
        /// Task&lt;bool&gt;.
        /// </summary>
        bool VerificaAtualizacaoLinearLiveUpdateExibeForm(string rotaApi, int idSolucao, string versaoAtual);
        System.Threading.Tasks.Task<bool> VerificaAtualizacaoLinearLiveUpdate(string rotaApi, int idSolucao, string versaoAtual);
        bool VerificaSistemaEmExecucao(Process processoAtual, bool permiteemDiretoriosDiferentes = false);

        MLogin LoginSistema(Process processoAtual);

        string RecuperaVersaoAssembly(Assembly assembly, bool recuperaSomenteVersao = false);

        bool PingIp(string ip, int timeout = 1000);



       /// <summary>
       /// ValidaDatas reports through its bool result and can show a message; ValidaDatasThrow
       /// returns void, so it has no result through which to report a failed check.
       /// </summary>
       bool ValidaDatas(DateTime dataInicial, DateTime dataFim, bool exibeMensagem = true, bool validaHora = false);


        
        void ValidaDatasThrow(DateTime dataInicial, DateTime dataFim, bool validaHora = false);

        bool IsDate(string data);

        bool LoginDominioLinearMicrosoft();

        /// <summary>
        /// Returns an IGridController bound to the given grid.
        /// </summary>
        IGridController Grid(DataGridView grid);

        void PosicionaComboPorId(ComboBox control, long id);
        IFiltrosController InstanciaFiltros();


        void LimparArea(List<Control> parent);


        DateTime ConvertTimeZone(DateTime dataHora_);


        byte[] ArquivoparaByte(string fileName);

        string ByteArrayparaArquivo(string fileName, byte[] byteArray);

        /// <summary>
        /// ConverteListaparaDataTable and ConverteEntidadeparaDataTable are synchronous, but the
        /// reverse conversion, ConverteDatatableparaLista, returns a Task.
        /// </summary>
        DataTable ConverteListaparaDataTable<T>(IList<T> listaItem);

        System.Threading.Tasks.Task<List<TEntidade>> ConverteDatatableparaLista<TEntidade>(DataTable dataTable);

        DataTable ConverteEntidadeparaDataTable<T>(T entidade);

        void PreencheComboEnum<T>(ComboBox control, bool adicionaTodos = false);

        /// <summary>
        /// ChecarAcessoEspecial and ChecarAcesso match members of the same names on
        /// IHelperController.
        /// </summary>
        bool ChecarAcessoEspecial(int codigoTransacao, bool exibeMensagem = true);

        string RecuperaParteString(string texto, string textoaRecuperar, bool caseSensitive = false);
        string RecuperaTempPath();


        void Focus(TextBox controle);

        void Focus(MaskedTextBox controle);


        void Focus(DateTimePicker controle);




        string RecuperaFileTemp(string diretorio = null, string extensao = null);


        /// <summary>
        /// The Base64 members go from file to string, from string back to a file, and test whether
        /// a string is Base64.
        /// </summary>
        string ConverteArquivoBase64(string path);

        string RecuperaBase64paraArquivo(string base64, string arquivo);

        bool IsBase64(string base64String);

        bool ChecarAcesso(int codigoTransacao, Enums.EnuTipoPermissoes tipoPermissao, bool exibeMensagem = true);


        /// <summary>
        /// ShowProgress and ShowAguarde show progress or wait text, and ShowFinaliza takes no
        /// argument, so it ends whatever the implementation is showing.
        /// </summary>
        void ShowProgress(string mensagem1, bool mensagem1Negrito = false, string mensagem2 = "", bool mensagem2Negrito = false);

        void ShowAguarde(Enums.TipoMensagemAguarde tipoMensagemAguarde = Enums.TipoMensagemAguarde.preparandoExecutando, string mensagemCustomizada = null);

        void ShowFinaliza();

        void AcessarSite(string site);

        /// <summary>
        /// arredondaValor defaults to true.
        /// </summary>
        decimal AplicarTaxa(decimal valor, decimal valorTaxa, bool arredondaValor = true);

        decimal FormatABNT(decimal valor);

        void VisualizaTextosLinguagem(string texto, TipoLinguagem tipoLinguagem);

        string RemoveAcentosString(string texto);

        IList<string> RecuperaNomeLogTefPeriodo(DateTime dataInicio, DateTime dataFim);

        bool ExisteRegistroLista<T>(IList<T> lista);
    }
}
