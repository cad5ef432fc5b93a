namespace PellaRex.Net
{
    using System;

    /// <summary>
    /// Holds the shared enums as nested types, so each is referenced as Enums.Name. The class
    /// itself carries no state.
    /// </summary>
    public class Enums
    {

        /// <summary>
        /// Enumerador para definir qual tipo utilizar para alinhar algum texto
        /// </summary>
        public enum Alinhamento
        {
            Left,       // Esquerda
            Center,     // Centro
            Right,       // Direita
            Esquerda = Left, Centro = Center, Centralizado = Center
        }


        /// <summary>
        /// Enum criado para contorlar as janelas que são abertas
        /// </summary>
        public enum Aplicacao
        {
            /// <summary>
            /// These members carry explicit numbers, so reordering them keeps their values.
            /// Changing a number changes what any stored or compared integer maps to.
            /// </summary>
            Null = -9999,
            /// <summary>
            /// Repositorio.AppCorrente starts with this member until a caller sets the running
            /// application.
            /// </summary>
            InternoAdminLinear = -99, //Desenvolvedores LS
            InternoRoot = -1, // Administrador em todos os sistemas
            /// <summary>
            /// Application codes run contiguously from 0. A new member needs a number not already
            /// used, since a duplicate would compile and make two names equal.
            /// </summary>
            VelriVel = 0,
            PDVBeltaro = 1,
            SGRLinear = 2,
            linearbkp = 3,
            BeltaroLive = 4,
            LinearColetor = 5,
            leitorcotacao = 6,
            BeltaroOS = 7,
            NFeLinear = 8,
            NFSeLinear = 9,
            LinearTools = 10,
            linearimportacao = 11,
            LinearMessage = 12,
            LinearIntegVipCommerce = 13,
            LinearDOTZ = 14,
            LinearIntegraVendas = 15,
            LinearMonitor = 16,
            CentralNegocios = 17,
            LinearUtilitarios = 18,
            Crystal = 19,
            Seguranca = 20,
            SGColetorRFwms = 21,
            SGCleanUP = 22,
            ConciliadorLinearWeb = 23,
            BackuDump = 24,
            AlterarCodigoEmpresa = 25,
            SGSupervisor = 26,
            WSLinear = 27,
            AdminDesenv = 28
        }

        /// <summary>
        /// Enumerador para definir qual tipo de banco de dados utilizar
        /// </summary>
        public enum BancoConexao
        {
            /// <summary>
            /// Member order defines the values here (mysql = 0). The names mysql and repositorio
            /// match the text Repositorio.BancoRepositorio returns.
            /// </summary>
            mysql,
            velrivel,
            repositorio
        }
        /// <summary>
        /// Enumerador para definir qual tipo utilizar na criptografia de dados
        /// </summary>
        public enum CryptProvider
        {
            /// <summary>
            /// The names match the System.Security.Cryptography algorithm classes of the same
            /// names.
            /// </summary>
            Rijndael,
            RC2,
            DES,
            TripleDES
        }

        /// <summary>
        /// Enumerador para setar a engine do banco de dados
        /// </summary>
        public enum EnginesDB
        {
            /// <summary>
            /// The lowercase names match the text Repositorio.Engine returns. That getter's own
            /// detection only yields innodb or myisam, never memory.
            /// </summary>
            innodb,
            myisam,
            memory
        }

        /// <summary>
        /// Enumerador para definir como deverá ser exibido o componente ComboBoxPadrao
        /// </summary>
        public enum EnuExibeCombo
        {
            SomenteCodigo,
            SomenteDescricao,
            CodigoDescricao,
            DescricaoCodigo,
            TEnuExibeCodigo = SomenteCodigo, TEnuExibeDescricao = SomenteDescricao, TEnuExibeCodigoeDescricao = CodigoDescricao, TEnuExibeDescricaoeCodigo = DescricaoCodigo
        }

        /// <summary>
        /// Enumerador para definir qual tipo utilizar ao realizar a conversão de objetos de SqlDataRecord ou SQLiteDataReader para MySQLDataReader
        /// </summary>
        public enum EnuMySQL
        {
            InnoDB,
            MyIsam,
            Memory,
            Csv,
            Archive,
            Mrg_MyIsam,
            Federated,
            Todas
        }


        public enum EnuRecuperaCombo
        {
            Codigo,
            Descricao
        }

        /// <summary>
        /// Enumerador para definir o tipo de permissão que será realizada o teste
        /// </summary>
        public enum EnuTipoPermissoes
        {
            Acesso,
            Inclusao,
            Edicao,
            Exclusao
        }

        /// <summary>
        /// Define o caminho onde será processado o arquivo com o mapeamento da geração de arquivos criptografados
        /// </summary>
        public enum LocalMapeamentoGeracaoArquivos
        {
            cadastroEmpresas,
            cadastroContasBancarias
        }

        /// <summary>
        /// Operacao a ser usada na criptografia
        /// </summary>
        public enum OperacaoCriptografia
        {
            criptografa,
            descriptografa
        }

        /// <summary>
        /// Enumerador para definir o banco de dados que deverá ser realizado a consulta, gride ou combo
        /// </summary>
        public enum TipoBancoDados
        {
            /// <summary>
            /// MySQL is 0, so an unset TipoBancoDados means MySQL.
            /// </summary>
            MySQL,
            SQLite
        }

        /// <summary>
        /// Colección de formatos de data
        /// </summary>
        public enum TipoDado
        {
            /// <summary>
            /// The trailing underscore allows names such as string, bool, decimal, int and null,
            /// which as bare keywords cannot be enum members.
            /// </summary>
            string_,
            bool_,
            decimal_,
            int_,
            datetime_,
            null_,
            auto_,
            blobArrayBytes_,
            blobLoadFile_,
            blobArrayBytesPath_,
            dateAuto_,
            timeAuto_,
            timeStamp_,
            incrementaMaisUmRegistro_
        }

        /// <summary>
        /// Colección de formatos de data para uso das tabelas temporarias
        /// </summary>
        public enum TipoDadoTemp
        {
            /// <summary>
            /// Same underscore suffix as TipoDado, for the same keyword reason.
            /// </summary>
            varchar_,
            bool_,
            decimal_,
            int_,
            datetime_,
            date_,
            time_,
            text_
        }

        /// <summary>
        /// Enumerador para definir qual tipo utilizar ao formatar a data para o banco de dados
        /// </summary>
        public enum TipoData
        {
            SomenteData,
            SomenteHora,
            DataHora
        }
        /// <summary>
        /// Auxiliar no processo de execução padrão para gerar alguma sintax que será utilizada sobre uma operação em um objeto
        /// </summary>
        public enum TipoExecucaoQuery
        {
            /// <summary>
            /// Null is first and so equals 0, which makes it the value of
            /// default(TipoExecucaoQuery) and of any unset field of this type.
            /// </summary>
            Null,
            Insert,
            Delete,
            Update,
            Replace,
            DropTable,
            DropDataBase,
            CreateTable,
            TruncateTable,
            RenameTable
        }
        /// <summary>
        /// Colecção de tipos para configurações
        /// </summary>
        public enum TipoExibicaoMensagem
        {
            Exclamation,	            // Erro
            Information,	            // Informação
            Chat,			                // Texto
            Critical,		                // Critico
            Check			                // Texto
        }

        /// <summary>
        /// Enumerador para definir como deverá ser armazenado um determinado campo em uma tabela em um determinado banco de dados
        /// </summary>
        public enum TipoIndice
        {
            /// <summary>
            /// nenhum_ is 0, so an unset TipoIndice means no index.
            /// </summary>
            nenhum_,
            autoIncrement_,
            index_,
            unique_
        }


        /// <summary>
        /// Utilizado para definir o tipo de demostrativo que deverá ser exibido ao preencher o parametro msg
        /// </summary>
        public enum TipoInfo
        {
            Texto,
            Marcacao,
            Imagem,
            Alfa = Texto, String = Texto, Boleano = Marcacao, Boolean = Marcacao, CheckBox = Marcacao,
        }


        public enum TipoKey
        {
            isNormal,
            isAutoIncrement,
            isKey,
            isKeyProxCod,
        }

        /// <summary>
        /// Enumerador para definir o tipo de log
        /// </summary>
        public enum TipoLog
        {
            Normal,
            Erro,
            Atencao,
            TipoInformativo = Normal, TipoAviso = Atencao
        }

        /// <summary>
        /// Utilizado para definir que tipo de mensagem deverá exibida ao utilizar o msg 
        /// </summary>
        public enum TipoMensagem
        {
            /// <summary>
            /// Members are numbered 0 to 4 by position. The numbers in the trailing comments are
            /// not the enum values.
            /// </summary>
            SimNao,		            // Sim ou Não (5)
            Exclamacao,		        // Erro  (2)
            Informacao,	            // Informação  (3)
            ConfirmarCancelar,      // OK / Cancelar (1)
            Critico,			    // Critico  (2)
            Info = Informacao, Alerta = Exclamacao, Erro = Exclamacao, Pergunta = SimNao, Question = SimNao
        }


        /// <summary>
        /// Enumerador para enviar informações em uma mashup
        /// </summary>
        public enum TipoMensagemAguarde
        {
            /// <summary>
            /// Exibe mensagem para o usuario de que a aplicacao esta em processo de conexao com o banco de dados local ou remoto
            /// </summary>
            [System.ComponentModel.Description("Conectando ao Servidor ...")]
            conexaoServidor,

            /// <summary>
            /// Exibe mensagem para o usuario de que a aplicacao esta em processo de carregamento de informacoes e montagem dos componentes do sistema
            /// </summary>
            [System.ComponentModel.Description("Carregando Informações ...")]
            carregandoInformacoes,

            /// <summary>
            /// Exibe mensagem para o usuario de que a aplicacao esta gerando arquivos. EX: Integração Contábil
            /// </summary>
            [System.ComponentModel.Description("Gerando Arquivo ...")]
            gerandoArquivo,

            /// <summary>
            /// Exibe mensagem para o usuario de que a aplicacao esta gravando dados em qualquer banco de dados do sistema
            /// </summary>
            [System.ComponentModel.Description("Gravando Dados ...")]
            gravandoDados,

            /// <summary>
            /// Exibe mensagem para o usuario de que a aplicacao esta preparando ou executando algum serviço. 
            /// EX: Evento em um botão, fazendo uma chamada externa para Crystal, Excel ou outro modulo Linear  
            /// </summary>
            [System.ComponentModel.Description("Preparando/executando o(s) serviço(s) ...")]
            preparandoExecutando,

            /// <summary>
            /// Exibe mensagem para o usuario de que a aplicacao esta gerando algum relatorio
            /// </summary>
            [System.ComponentModel.Description("Gerando relatório ...")]
            gerandRelatorio,

            /// <summary>
            /// Exibe mensagem para o usuario de que a aplicacao esta preparando alguma impressão
            /// </summary>
            [System.ComponentModel.Description("Preparando impressão ...")]
            preparandoImpressao,
            Consulta = carregandoInformacoes, Filtrando = carregandoInformacoes

        }

        /// <summary>
        /// Tipos de navegação ao utilizar o componentes [object sender] da assembly Linear.Componentes utilizando HScrollBar e VScrollBar
        /// </summary>
        public enum TipoNavegacao
        {
            /// <summary>
            /// Order defines the values, 0 for the first record through 3 for the last.
            /// </summary>
            Primeiro,
            Anterior,
            Proximo,
            Ultimo
        }


        /// <summary>
        /// Enumerador para identificar qual o tipo de operação que deverá ser realizada no report do Crystal
        /// </summary>
        public enum TipoOperacaoCrystalReport
        {
            visualizacao,
            exportacaoArquivo,
        }

        /// <summary>
        /// Enum utilizado para gerar o tipo da operação que esta sendo realizada no momento. 
        /// Utilização: Gerar log sem setar parametros além de enumerador TipoPersistencia
        /// </summary>
        public enum TipoPersistencia
        {
            /// <summary>
            /// Description holds the text shown for the operation. Null has no attribute and so no
            /// text.
            /// </summary>
            [System.ComponentModel.Description("Inclusão")]
            Insert,

            [System.ComponentModel.Description("Alteração")]
            Update,

            Null,
            Incluir = Insert, Inclusao = Insert, Alterar = Update, Alteracao = Update, Navegacao = Null
        }

        /// <summary>
        /// Enum auxiliar para torar publica a ação de utilizar register ou unregister nr DLLs
        /// </summary>
        public enum TipoRegistroDLL
        {
            Registrar,
            Desregistrar
        }

        /// <summary>
        /// Enum para identificar o inicio ou fim do processo de transação
        /// </summary>
        public enum TipoTransacao
        {
            Iniciar,
            Finalizar
        }

        /// <summary>
        /// Enumerador criado para Ajustar a data de vencimento para pagamento caso caia em um feriado ou final de semana
        /// </summary>
        public enum TipoVencimentoAntecipaPosterga
        {
            Antecipa,
            Posterga
        }

        /// <summary>
        /// Enumerador para informar status de impressão nas notificações do Linear
        /// </summary>
        public enum enumStatusImpressaoRelatorio
        {
            pendente,
            impresso
        }

    }

}
