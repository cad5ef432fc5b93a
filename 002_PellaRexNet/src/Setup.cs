namespace PellaRex.Net
{
    using System;
    using System.Linq;
    using Microsoft.CSharp.RuntimeBinder;
    using PellaRex.Net.Modelos;
    using PellaRex.Net.ClassesInternas;
    using PellaRex.Net.Interface;
    using PellaRex.Net.Controller;

    /// <summary>
    /// Inicializador de informacoes essenciais para o Assembly PellaRex.Net
    /// </summary>
    public class Repositorio
    {
        /// <summary>
        /// Titulo padrao das mensagens de atencao
        /// </summary>
        public const string atSG = "Empresa Exemplo - Atenção";

        /// <summary>
        /// Chave padrao do sistema
        /// </summary>
        public const string Key = "CHAVE_PLACEHOLDER";

        /// <summary>
        /// Objeto definido como aplicacao corrente em execucao
        /// </summary>
        public static Enums.Aplicacao AppCorrente { get; set; } = Enums.Aplicacao.InternoAdminLinear;

        /// <summary>
        /// Objeto com a Library linear seguranca para tratar de validações em telas sem assinatura
        /// </summary>
        private static dynamic _linearSeguranca = null;
        /// <summary>
        /// Loaded on first read from RepositorioDLL + "LinearNet\Linear.Seguranca.Net.dll", so
        /// RepositorioDLL must end with a path separator. When the file is absent the getter
        /// returns null and caches nothing, so each later read tries again. Being dynamic, a
        /// missing member fails only at run time with a RuntimeBinderException.
        /// </summary>
        public static dynamic LinearSegurancaNet
        {
            get
            {
                if (_linearSeguranca == null)
                {
                    string dll = RepositorioDLL + System.IO.Path.Combine("LinearNet", "Linear.Seguranca.Net.dll");
                    if (!string.IsNullOrEmpty(dll) && System.IO.File.Exists(dll))
                    {
                        _linearSeguranca = PellaRexNet.Me.Library.RecuperaAssembly(dll, "Linear.Seguranca.Net.Library", true);

                        // StartVelriVelIni runs once, right after a successful load, with the
                        // current AppPath. AppPath must therefore be set before the first read.
                        if (_linearSeguranca != null)
                            _linearSeguranca.StartVelriVelIni(AppPath);
                    }
                }

                return _linearSeguranca;
            }

            set
            {
                // Assigning a non-null value here skips both the file load and the StartVelriVelIni
                // call.
                _linearSeguranca = value;
            }
        }

        /// <summary>
        /// Cnpj Padrão do Usuario
        /// </summary>
        private static string _cnpj;
        /// <summary>
        /// Reads emp_cgc of the empresa row with the lowest emp_codigo through the velrivel
        /// connection. The result is cached only once non-empty, so with no row every read queries
        /// again.
        /// </summary>
        public static string RecuperaCnpjPadrao
        {
            get
            {
                if (string.IsNullOrEmpty(_cnpj))
                {
                    var mLerNome = PellaRexNet.Me.Helper.LerNome("empresa", "emp_cgc", "C", @"1 = 1 order by emp_codigo asc", Enums.BancoConexao.velrivel).FirstOrDefault();
                    if (mLerNome != null)
                    {
                        // Strips the mask characters, e.g. "12.345.678/0001-90" becomes
                        // "12345678000190".
                        _cnpj = mLerNome.Value;
                        //Remover caracteres invalidos
                        _cnpj = PellaRexNet.Me.Library.RemoverCaracteres(_cnpj, ".");
                        _cnpj = PellaRexNet.Me.Library.RemoverCaracteres(_cnpj, "/");
                        _cnpj = PellaRexNet.Me.Library.RemoverCaracteres(_cnpj, "-");
                    }
                }

                return _cnpj;
            }
            set
            {
                // Assigning null or empty makes the next read query the database again.
                _cnpj = value;
            }
        }

        /// <summary>
        /// Codigo Usuario Corrente usado em toda a estrutura do sistema Linear
        /// </summary>
        public static int CodigoUsuario { get; set; } = 9999;

        /// <summary>
        /// Codigo da Empresa que esta logada no sistema
        /// </summary>
        public static int CodigoEmpresaLogin { get; set; } = 0;

        /// <summary>
        /// Sigla do Usuario Corrente usado em algumas telas do sistema para as rotinas que necessitam da variavel linear comum
        /// </summary>
        public static string SiglaUsuario { get; set; } = null;

        /// <summary>
        /// Nome do Usuario Corrente inicialmente definido com o nome Linear caso exista algum erro na aplicação para não criar nomes em branco no sistema e na prestação de serviço.
        /// </summary>
        private static string _nomeUsuario = null;
        /// <summary>
        /// Never returns null: an unset or null value reads as "Linear". An empty string is
        /// returned unchanged.
        /// </summary>
        public static string NomeUsuario
        {
            get
            {
                if (_nomeUsuario == null)
                    _nomeUsuario = "Linear";

                return _nomeUsuario;
            }
            set
            {
                _nomeUsuario = value;
            }
        }

        public static bool AmbienteDesenvolvimento { get; set; } = false;

        /// <summary>
        /// Define o modo de acesse do sistema como Validação
        /// Nota: Para configurar este parametro basta configurar no arquivo Velrivel.ini no seguinte padrão:
        ///       [Settings]
        ///       BVALIDACAO (SIM, NAO)
        /// </summary>
        public static bool AmbienteValidacao { get; set; } = false;

        /// <summary>
        /// Define o modo de acesse do sistema como LOCAL TESTES que permite o desenvolvedor realizar testes em qualquer HD utilizando a base do CLOUD Linear
        /// Nota: Para configurar este parametro basta configurar no arquivo Velrivel.ini no seguinte padrão:
        ///       [Settings]
        ///       BAMBIENTE_LOCAL_TESTES (SIM, NAO)
        /// </summary>
        public static bool AmbienteLocalTestes { get; set; } = false;

        /// <summary>
        /// Define o modo de acesso do sistema como LinearOS
        /// </summary>
        public static bool AmbienteLinearOS { get; set; } = false;

        /// <summary>
        /// Caminho padrao onde o BDE se encontra instalado
        /// </summary>
        public static string AppPath { get; set; } = "";

        /// <summary>
        /// Caminho do diretorio do executavel corrente.
        /// Em maquinas de desenvolvimento o caminho é lido do arquivo velrivel.ini da pasta de projetos
        /// </summary>
        private static string _appPathDiretorioExe;
        /// <summary>
        /// Recomputed on every read, with no caching. On a machine whose name contains "DESENV"
        /// (case-sensitive) and whose drive has Projetos\Velrivel\velrivel.ini at its root, the ini
        /// overrides the executable folder.
        /// </summary>
        public static string AppPathDiretorioExe
        {
            get
            {
                _appPathDiretorioExe = PellaRexNet.Me.Library.AjustaPath(System.IO.Directory.GetParent(System.Reflection.Assembly.GetExecutingAssembly().Location).ToString());

                if (Environment.MachineName.Contains("DESENV"))
                {
                    string raiz = System.IO.Path.GetPathRoot(_appPathDiretorioExe);
                    if (System.IO.File.Exists(raiz + @"Projetos\Velrivel\velrivel.ini"))
                    {
                        string arquivoIni = System.IO.Path.Combine(raiz + @"Projetos\Velrivel\", "velrivel.ini");
                        using (InternalArquivoIni ini = new InternalArquivoIni(arquivoIni))
                        {
                            // Only the exact text "SIM" counts. The project folder wins when
                            // BDESENV or BVALIDACAO is set; otherwise the ini's RepositorioDLL key
                            // gives the path.
                            if (ini.Read("BDESENV", "Settings") == "SIM" || ini.Read("BVALIDACAO", "Settings") == "SIM")
                                _appPathDiretorioExe = raiz + @"Projetos\Velrivel\";
                            else
                                _appPathDiretorioExe = ini.Read("RepositorioDLL", "Settings");
                        }
                    }
                }

                // AjustaPath runs again because the ini branch can replace the already adjusted
                // value.
                return PellaRexNet.Me.Library.AjustaPath(_appPathDiretorioExe);
            }
        }

        /// <summary>
        /// Caminho da pasta de Relatorios do sistema
        /// </summary>
        public static string CaminhoRel { get; set; }

        /// <summary>
        /// Caminho da pasta de Relatorios Customizados do sistema
        /// A pasta será criada caso não exista na instalação
        /// Obs.: A pasta RelatoriosCustomizados será utilizada quando o sistema estiver no cloud
        /// </summary>
        public static string CaminhoRelCustomizado
        {
            // Outside the cloud this is just CaminhoRel. In the cloud it is AppPath +
            // "RelatoriosCustomizados\", created on read if absent. AppPath needs a trailing
            // separator, e.g. "C:\Linear\" gives "C:\Linear\RelatoriosCustomizados\".
            get
            {
                var caminhoRelCustomizado = CaminhoRel;

                if (LinearCloud)
                {
                    caminhoRelCustomizado = string.Format("{0}RelatoriosCustomizados\\", AppPath);
                    if (!System.IO.Directory.Exists(caminhoRelCustomizado))
                        System.IO.Directory.CreateDirectory(caminhoRelCustomizado);
                }

                return caminhoRelCustomizado;
            }
        }

        /// <summary>
        /// Caminho da versão do sistema
        /// </summary>
        public static string VersaoSistema { get; set; }

        /// <summary>
        /// Entrada principal do assembly que recupera a string de conexão para o repositorio dos serviços do Linear
        /// </summary>
        public static string UriStandart { get; set; }

        /// <summary>
        /// Entrada de Usuário para o servidor de serviços
        /// </summary>
        public string Usr { get; set; } = "";

        /// <summary>
        /// Campo com o endereco do Servidor do Mysql
        /// </summary>
        public static string Servidor { get; set; }

        /// <summary>
        /// Entrada de Senha de Usuário para o servidor de serviços
        /// </summary>
        public string Pwd { get; set; } = "";

        /// <summary>
        /// Id do Banco Mysql configurado em localhost corrente
        /// </summary>
        public static string PortaBanco { get; set; } = "";

        /// <summary>
        /// Instância da Classe Config utilizado para recuperar informações diversar para a aplicação Linear
        /// </summary>
        private static mConfig _config = null;
        /// <summary>
        /// Read once from LinearConfig.json and cached. A missing file returns null, and the file
        /// is looked for again on the next read.
        /// </summary>
        public static mConfig Config
        {
            get
            {
                if (_config == null)
                {
                    var config = AppPathDiretorioExe + @"\LinearConfig.json";

                    if (System.IO.File.Exists(config))
                    {
                        using (System.IO.StreamReader sr = new System.IO.StreamReader(config))
                        {
                            // The whole file is one JSON value, on one line as SalvarConfiguracao
                            // writes it or indented over several. A one-element JSON array stands
                            // for its object.
                            var json = Newtonsoft.Json.JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JToken>(sr.ReadToEnd());
                            _config = (json is Newtonsoft.Json.Linq.JArray lista ? lista.First : json)?.ToObject<mConfig>();
                        }
                    }
                }

                return _config;
            }

            set
            {
                _config = value;
            }
        }

        /// <summary>
        /// Metodo criado para carregar informacoes no seu ORM
        /// </summary>
        public static hExecucao HExecucaoMap = null;

        /// <summary>
        /// Campo que recebe o nome do Banco de Dados conceitual. 
        /// Ou seja o banco que com o qual será usado para persitir os dados na base Mysql do LINEAR
        /// </summary>
        public static string NomeBanco { get; set; } = "";

        /// <summary>
        /// Campo que recebe o caminho do arquivo banco de dados SQLite que o Linear usará
        /// </summary>
        public static string PathCaminhoSQLite { get; set; }

        /// <summary>
        /// Usuario padrão do banco de dados Mysql do Linear 
        /// </summary>
        public static string UsuarioLinearDB { get { return "velrivel_2"; } }
        /// <summary>
        /// Senha do usuario padrão do banco de dados Mysql do Linear 
        /// </summary>
        public static string SenhaLinearDB { get { return "SENHA_PLACEHOLDER"; } }

        /// <summary>
        /// Objeto com o nome do Banco de Dados que hospeda conceitualmente as tabelas do Repositorio. 
        /// Ou seja o banco hospeda as tabelas do sistema LINEAR 
        /// </summary>
        public static string BancoRepositorio { get { return LinearCloud ? "repositorio" : "mysql"; } }

        public Repositorio()
        {
        }

        /// <summary>
        /// Impressora Padrão do Gerenciado pelo Windows
        /// </summary>
        public static string ImpressoraPadrao { get; set; }

        /// <summary>
        /// Parametro para mostra logs do ORM de SQL no Debug?
        /// </summary>
        public static bool LogORM { get; set; } = false;

        /// <summary>
        /// Parametro para gerar arquivos de log?
        /// </summary>
        public static bool GeraArquivosLog { get; set; } = false;

        /// <summary>
        /// Indica aplicacao que esta em execução
        /// </summary>
        public Enums.Aplicacao App { get; set; }

        /// <summary>
        /// Indica que o usuario tem a operacao restrita para nao assinar nenhuma aplicacao que seja diferente de SG LOJA
        /// </summary>
        public bool UsuarioOperacional { get; set; } = false;

        /// <summary>
        /// Indica aplicacao esta assinada
        /// </summary>
        public static bool AppAssinado { get; set; } = false;

        /// <summary>
        /// Caminho do Caminho do arquivo velrivel.ini padrão do Linear
        /// </summary>
        public static string ArquivoIni { get; set; }

        /// <summary>
        /// Campo que traz a versão do driver ODBC instalado para verificar se é 3 ou 5
        /// </summary>
        public static string JetProvider { get; set; } = "";

        /// <summary>
        /// Variavel que guarda a versao do Drver ODBC (3 ou 5) 
        /// </summary>
        public static string VersaoDriverODBC { get; set; } = "3";

        /// <summary>
        /// Variavel auxiliar para ser utilizada para utilizar no pp_valor_ordena e ppr_cadastba
        /// </summary>
        public static bool LinearCloud { get; set; } = false;

        /// <summary>
        /// Retorna a engine definida no arquivo do mycnf da linear
        /// </summary>
        private static string _engine = string.Empty;
        /// <summary>
        /// Detected once and cached, so LinearCloud and the MySQL connection must be ready before
        /// the first read. Assigning empty forces detection again. The cloud always uses innodb
        /// without querying.
        /// </summary>
        public static string Engine
        {
            get
            {
                if (string.IsNullOrEmpty(_engine))
                {
                    string defaultEngine = "myisam";

                    if (LinearCloud)
                    {
                        defaultEngine = "innodb";
                    }
                    else //Se a linear for local continua o processo normal da engine
                    {
                        // Falls back from default_storage_engine to storage_engine, then to the
                        // mysql_engine parameter of CodigoEmpresaLogin.
                        string cfg = InternalMySQL.RecuperaVariaveisMySQL("default_storage_engine");

                        // Compares with the text "null", not with a null reference.
                        if (cfg.Equals("null"))
                        {
                            cfg = InternalMySQL.RecuperaVariaveisMySQL("storage_engine");
                            if (cfg.Equals("null"))
                            {
                                cfg = InternalParametros.RecuperaParametro<string>("mysql_engine", CodigoEmpresaLogin);
                            }
                        }

                        defaultEngine = cfg.ToLower();

                        // Any other engine becomes myisam, e.g. "InnoDB" gives "innodb" while
                        // "MEMORY" gives "myisam".
                        if (defaultEngine != "myisam" && defaultEngine != "innodb")
                            defaultEngine = "myisam";
                    }

                    _engine = defaultEngine.ToLower();
                }

                return _engine;
            }
            set => _engine = value;
        }

        /// <summary>
        /// Define caminho pasta Monitor Linear
        /// </summary>
        public static string CaminhoMonitor { get; set; }

        /// <summary>
        /// Define o caminho de geração do arquivo de log
        /// </summary>
        public static string LocalGeracaoLog { get; set; }

        /// <summary>
        /// Caminho à partir da raiz para instalação dos componentes do LinearServices
        /// </summary>
        public static string CaminhoPainelWs { get; set; }

        /// <summary>
        /// Define o caminho das dlls do Linear
        /// </summary>
        public static string RepositorioDLL { get; set; }

        /// <summary>
        /// Versão do servidor MySQL
        /// </summary>
        public static string VersaoMySQL
        {
            get
            {
                // Cached once non-empty. An empty answer is queried again on the next read.
                if (!string.IsNullOrEmpty(_versaoMySQL))
                {
                    return _versaoMySQL;
                }

                _versaoMySQL = InternalMySQL.RecuperaVariaveisMySQL("version");

                return _versaoMySQL;
            }
        }
        private static string _versaoMySQL = null;
    }

    /// <summary>
    /// Inicializacao do sistema e injecao das dependencias do assembly
    /// </summary>
    public class Setup
    {
        /// <summary>
        /// Valida o arquivo velrivel.ini
        /// </summary>
        public static bool ValidaVelriVelIni(string pathArquivoIni = null) => InternalStartSistema.ValidaVelriVelIni(pathArquivoIni);

        /// <summary>
        /// Inicia o sistema e injeta as dependencias caso o container esteja instanciado
        /// </summary>
        public static void Start(string pathArquivoIni = null)
        {
            // Registration happens only when InstanciaContainer ran before Start; otherwise no
            // controller here is registered.
            InternalStartSistema.Start(pathArquivoIni);

            if (TaldaRo.Setup.ContainerInstanciado)
                InjetarDependencias();
        }

        /// <summary>
        /// Instancia o container de dependencias
        /// </summary>
        public static void InstanciaContainer() => TaldaRo.Setup.InstanciaContainer();

        /// <summary>
        /// Recupera um servico registrado no container
        /// </summary>
        public static TServico RecuperaServico<TServico>() where TServico : class => TaldaRo.Setup.RecuperaServico<TServico>();

        /// <summary>
        /// Registra os controllers do assembly no container de dependencias
        /// </summary>
        public static void InjetarDependencias()
        {
            // Open generic mapping: each IDalController<T> resolves to DalController<T> for any T.
            TaldaRo.Setup.Add(typeof(IDalController<>), typeof(DalController<>));
            TaldaRo.Setup.Add(typeof(IMapController<>), typeof(MapController<>));
            TaldaRo.Setup.Add<IDalController, DalController>();
            TaldaRo.Setup.Add<IHelperSqLiteController, HelperSQLiteController>();
            // Singleton: one FiltrosController is shared for the life of the container, as are
            // TransacaoController and ShowProgressController below. The rest are added without an
            // explicit lifestyle.
            TaldaRo.Setup.Add<IFiltrosController, FiltrosController>(SimpleInjector.Lifestyle.Singleton);
            TaldaRo.Setup.Add<IFuncoesController, FuncoesController>();
            TaldaRo.Setup.Add<ICrystalReportController, CrystalReportController>();
            TaldaRo.Setup.Add<IHelperController, HelperController>();
            TaldaRo.Setup.Add<ITableController, TableController>();
            TaldaRo.Setup.Add<IHttpCoreNetController, HttpCoreNetController>();
            TaldaRo.Setup.Add<IGridController, GridController>();
            TaldaRo.Setup.Add<ITransacaoController, TransacaoController>(SimpleInjector.Lifestyle.Singleton);
            TaldaRo.Setup.Add<IShowProcessController, ShowProgressController>(SimpleInjector.Lifestyle.Singleton);
            TaldaRo.Setup.Add(typeof(IDalControllerDT<>), typeof(DalControllerDT<>));
            TaldaRo.Setup.Add<IMigrationController, MigrationController>();
        }
    }
}
