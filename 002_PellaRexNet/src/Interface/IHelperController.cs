/*
 * Declares the database helper surface, mostly over MySQL: opening connections by
 * Enums.BancoConexao or by explicit parameters, running SQL to an hExecucao, reading through
 * MySqlDataReader or DataTable, schema and existence checks, parameters and access checks, error
 * logging, blob storage and time zone. Most members default their connection to
 * Enums.BancoConexao.velrivel or accept a nullable IDbConnection. Two members return
 * ADODB.Connection instead of IDbConnection.
 */
using PellaRex.Net.Modelos;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace PellaRex.Net.Interface
{
    public interface IHelperController
    {
        /// <summary>
        /// setConexao defaults to null, so the caller may or may not provide its own connection.
        /// </summary>
        void ExecutaCommand(MySqlCommand cmd, IDbConnection setConexao = null);
        /// <summary>
        /// The connection is passed by ref, so the implementation can reset the caller's variable.
        /// </summary>
        void FecharConexao(ref IDbConnection conexao_);
        /// <summary>
        /// Returns an hExecucao instead of throwing a typed result. retornaErroExecucao_ defaults
        /// to true, forcarExecucao_ and recuperaLastId_ to false, and timeout_ to -1.
        /// </summary>
        hExecucao ExecutaInstrucaoSQL(string query_, IDbConnection setConexao_ = null, bool retornaErroExecucao_ = true, bool forcarExecucao_ = false, bool recuperaLastId_ = false, int timeout_ = -1);
        /// <summary>
        /// Unlike ExecutaInstrucaoSQL, which takes a connection object, this form selects the
        /// database through an Enums.BancoConexao value.
        /// </summary>
        hExecucao ExecutaInstrucaoSQLParametro(string query_, Enums.BancoConexao conexao_ = Enums.BancoConexao.velrivel, bool exibeErroExecucao_ = true, bool forcarExecucao_ = false);

        /// <summary>
        /// The criterion is optional, and the connection defaults to velrivel.
        /// </summary>
        long ProximoCodigo(string tabela_, string nomeCampo_, string criterio_ = null, Enums.BancoConexao conexao_ = Enums.BancoConexao.velrivel);
        /// <summary>
        /// criterio_ has no default here, unlike ProximoCodigo.
        /// </summary>
        long RecuperaQuantidadeRegistroTabela(string tabela_, string criterio_, IDbConnection setConexao_ = null);

        /// <summary>
        /// Both arguments have defaults, so a call with no arguments gets the velrivel connection
        /// with Enums.Aplicacao.Null.
        /// </summary>
        IDbConnection InstanciaConexao(Enums.BancoConexao bancoConexao_ = Enums.BancoConexao.velrivel, Enums.Aplicacao app_ = Enums.Aplicacao.Null);
        List<mLerNome> LerNome(string tabela_, string campos_, string tipagemRetorno, string criterio_ = null, Enums.BancoConexao bancoConexao_ = Enums.BancoConexao.velrivel);

        /// <summary>
        /// The reader is tied to conexao_, which the caller passes in and must keep open while
        /// reading; timeOut_ defaults to -1.
        /// </summary>
        MySqlDataReader RecuperaReader(string query_, IDbConnection conexao_, int timeOut_ = -1);

        bool TestarConexaoBanco();
        string TabelaTemporaria(string tabela_ = null);


        /// <summary>
        /// Builds a connection from provider, database and port values instead of an
        /// Enums.BancoConexao; user and password default to null.
        /// </summary>
        IDbConnection InstanciaConexaoPorParametro(string provider_, string nomeBanco_, string portaBanco_, Enums.Aplicacao app_ = Enums.Aplicacao.InternoAdminLinear, string usuario_ = null, string senha_ = null);
        bool TestarConexaoPorParametro(string provider_, string nomeBanco_, string porta_, bool linearCloud_ = false, bool beltaroOs_ = false);


        void AtualizarUsuariosPadrao();

        /// <summary>
        /// Returns dynamic, so the field's value reaches the caller without a cast.
        /// </summary>
        dynamic RecuperaCampoDataReader(MySqlDataReader dr_, string nomeCampo_);
        DataTable RecuperaDataTable(string query_, IDbConnection conexao_, int timeOut_ = -1, string nomeDataTable = null);
        /// <summary>
        /// Same signature as RecuperaParametro&lt;T&gt; on IFuncoesController.
        /// </summary>
        T RecuperaParametro<T>(string parametro_, int empresa_ = -1, bool exibeMensagemNaoExiste_ = true, bool forcarRecuperacao = false);
        /// <summary>
        /// Unlike the generic form, returns a string and requires empresa_; retornaZero_ defaults
        /// to false.
        /// </summary>
        string RecuperaParametroVB6(string parametro_, int empresa_, bool exibeMensagemNaoExiste_ = true, bool retornaZero_ = false);

        bool ExisteTabela(string tabela_, Enums.BancoConexao bancoConexao_ = Enums.BancoConexao.velrivel);

        bool ExisteCampoTabela(string tabela_, string campoTabela_, Enums.BancoConexao bancoConexao_ = Enums.BancoConexao.velrivel);

        bool ExisteBancoDados(string provider_, string nomeBanco_, string portaBanco_, bool linearCloud_, bool linearOs_);


        bool ValidaVariaveisMySQL();


        /// <summary>
        /// app_ is an int whose default is the Enums.Aplicacao.Null value cast to int.
        /// </summary>
        void CriarUsuariosPadrao(int app_ = (int)Enums.Aplicacao.Null);


        bool XCustomizar(int codigo_, int empresa_);

        /// <summary>
        /// linha_ is required here, unlike in TrataErroExterno where it defaults to 0.
        /// </summary>
        void SalvarLogErro(string numeroErro_, string descricao_, string modulo_, string rotina_, int linha_, string versao_ = null, string observacao_ = null, string starckTrace_ = null);

        /// <summary>
        /// Both of these members return ADODB.Connection rather than IDbConnection.
        /// </summary>
        ADODB.Connection InstanciaConexaoVB6App(string servidor_, string nomeBanco_, string portaBanco_, Enums.Aplicacao aplicacao_ = Enums.Aplicacao.VelriVel);

        ADODB.Connection InstanciaConexaoJetProvider();

        List<mShema> RecuperaShemaTabela(string tabela_, Enums.BancoConexao bancoConexao_ = Enums.BancoConexao.velrivel);

        bool ChecarAcesso(int codigoTransacao, Enums.EnuTipoPermissoes tipoPermissao, bool exibeMensagem = true);

        bool ValidaExecucaoQuery(string query_);

        /// <summary>
        /// The save side writes a file at caminhoArquivo into a field chosen by table, field and
        /// criterio, and can store it compressed; the read side returns a string, with criterio and
        /// path optional.
        /// </summary>
        void SalvarArquivoBlobMySQL(string tabela, string nomeCampo, string criterio, string caminhoArquivo, bool salvarCompactado);

        string RecuperaBlobMySQL(string tabela, string nomeCampo, string criterio = null, string caminhoArquivo = null);

        /// <summary>
        /// RecuperaTimeZone is a method and TimeZone a read-only property, both of type int.
        /// </summary>
        int RecuperaTimeZone();
        int TimeZone { get; }

        void LimparParametro(string nomeParametro = null);

        bool ChecarAcessoEspecial(int codigoTransacao, bool exibeMensagem = true);

        List<EngineMySQL> InfoEngine(Enums.EnuMySQL engine = Enums.EnuMySQL.Todas);


    }
}
