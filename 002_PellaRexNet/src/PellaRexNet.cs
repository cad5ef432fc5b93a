using System;
using System.IO;
using System.Windows.Forms;
using PellaRex.Net;
using PellaRex.Net.ClassesInternas;
using PellaRex.Net.Controller;
using static PellaRex.Net.Enums;
using PellaRex.Net.Interface;

namespace PellaRex.Net
{
    /// <summary>
    /// Entry point holding the Me singleton and the lazily created controllers. All backing fields
    /// are static, so any instance, not only Me, returns the same controllers.
    /// </summary>
    public class PellaRexNet
    {
        private static PellaRexNet _pellaRexNet;

        private static IHelperController _libraryHelper;

        private static IFuncoesController _library;

        private static IFiltrosController _filtrosController;

        private static IDalController _dalController;

        private static ITableController _tableController;

        private static ICrystalReportController _crystal;

        private static IHelperSqLiteController _helperSqlite;

        private static InternalUtil _util;

        private static IMigrationController _migrationController;

        private static IShowProcessController _showProgress;

        private static ITransacaoController _transacao;
        /// <summary>
        /// Passes through to Repositorio. Start stops early if this is still null after
        /// InternalStartSistema.Start.
        /// </summary>
        public object LinearSegurancaNet { get => Repositorio.LinearSegurancaNet ; set => Repositorio.LinearSegurancaNet = value ; }

        private static IHttpCoreNetController _httpController { get; set; }
        public IHttpCoreNetController HttpController
        {
            get
            {
                // Creates the default controller on first read. Assigning null makes the next read
                // build a new one.
                return _httpController ?? (_httpController = new HttpCoreNetController());
            }
            set => _httpController = value;
        }

        /// <summary>
        ///     Singleton
        /// </summary>
        public static PellaRexNet Me
        {
            get
            {
                // Created on first read. Assigning null makes the next read create a new instance.
                if (_pellaRexNet == null)
                    _pellaRexNet = new PellaRexNet();
                return _pellaRexNet;
            }
            set { _pellaRexNet = value; }
        }

        /// <summary>
        /// Resolution order: first the starting folder itself if it holds the ini file. Next, a
        /// fixed project folder at the drive root when the machine name or path matches a
        /// development marker. Otherwise the search is delegated to FindArquivoIni. The fixed
        /// folder is returned without checking that the file exists there.
        /// </summary>
        public string RecuperaDiretorioArquivoIni(string pathInicial, string arquivoIni="VelriVel.ini")
        {
            // Each marker test uses IndexOf > 0, so a marker at position 0 does not count. A
            // rooted path still matches: "C:\Work\bin\Debug" contains \DEBUG and returns "C:\" +
            // "Projetos\Velrivel\" = "C:\Projetos\Velrivel\".
            if (File.Exists(Path.Combine(pathInicial, arquivoIni)))
                return pathInicial;
            else if (Environment.MachineName.IndexOf("-DESENV", StringComparison.OrdinalIgnoreCase) > 0
                    || pathInicial.IndexOf(@"\DEBUG", StringComparison.OrdinalIgnoreCase) > 0
                    || pathInicial.IndexOf(@"\RELEASE", StringComparison.OrdinalIgnoreCase) > 0
                    || pathInicial.IndexOf(@"\PROJETOS", StringComparison.OrdinalIgnoreCase) > 0
                    || pathInicial.IndexOf(@"\VB98", StringComparison.OrdinalIgnoreCase) > 0
                    || pathInicial.IndexOf("LinearInfra", StringComparison.OrdinalIgnoreCase) > 0)
            {
                string localCompila = Path.GetPathRoot(pathInicial);
                return localCompila + @"Projetos\Velrivel\";
            }
            else
            {
                return InternalStartSistema.FindArquivoIni(pathInicial, arquivoIni);
            }
        }

        /// <summary>
        ///     Start inicial para instanciar os objetos base do sistema.
        /// </summary>
        /// <param name="app_">Passar o valor do app que está trabalhando.</param>
        public void Start(Aplicacao app_, string path_=null, bool criarUsuariosPadrao_=true)
        {
            // A new facade is cheap because its values live in Repositorio, so earlier settings
            // survive. The app is set before the system start runs.
            _libraryIni = new LibraryVelriVelIni();
            _libraryIni.AppCorrente = app_;

            // path_ may be null, which is its default.
            InternalStartSistema.Start(path_);

            // Without the security library, the message is shown and Start stops. No database
            // check runs and no default users are created.
            if (Repositorio.LinearSegurancaNet == null)
            {
                Library.MsgBox("Atenção!!!" + Environment.NewLine + "A Linear.Seguranca.Net.dll não foi encontrado no local: " + Repositorio.RepositorioDLL + ", verifique a chave: RepositorioDLL do arquivo VelriVel.ini", TipoMensagem.Informacao, null);
                return;
            }

            //VALIDAÇÃO SE EXISTE O BANCO. CASO NÃO EXISTA FINALIZA O SISTEMA.
            if (!InternalLinearSeguranca.ExisteBancoDados(Repositorio.Servidor, Repositorio.NomeBanco, Repositorio.PortaBanco, Repositorio.LinearCloud, Repositorio.AmbienteLinearOS))
                return;

            //VALIDAÇÃO SE CONSEGUE CONECTAR NO BANCO. CASO NÃO CONSIGA FINALIZA O SISTEMA.
            if (!InternalLinearSeguranca.TestarConexaoPorParametro(Repositorio.Servidor, Repositorio.NomeBanco, Repositorio.PortaBanco, Repositorio.LinearCloud, Repositorio.AmbienteLinearOS))
                return;

            // Once both checks pass, the default-user call always runs. The flag only picks its
            // argument: true passes Aplicacao.Null, false passes app_.
            var aplicacao = (int)(criarUsuariosPadrao_ ? Aplicacao.Null : app_);
            InternalLinearSeguranca.CriarUsuariosPadrao(aplicacao);

        }

        /// <summary>
        ///     Verifica os parâmetros mínimos de existência do velriVel.ini
        /// </summary>
        /// <param name="path_">Passar o caminho do velriVel.ini</param>
        public bool ValidaVelriVelIni(string path_)
        {
            return InternalStartSistema.ValidaVelriVelIni(path_);
        }

        // mapear o arquivo velriVel.ini
        private static LibraryVelriVelIni _libraryIni { get; set; }

        /// <summary>
        ///     Controle de acesso ao arquivo ini.
        ///     Utilizar a chave Propriedade e escolher o que se necessita.
        /// </summary>
        public LibraryVelriVelIni VelriVelIni
        {
            get
            {
                // Start also assigns this field, replacing any instance created here earlier.
                if (_libraryIni == null)
                    _libraryIni = new LibraryVelriVelIni();
                return _libraryIni;
            }
            set { _libraryIni = value; }
        }

        /// <summary>
        ///     Controle que controla a parte de inserção de objetos. Utilizar para popular os componentes de seleção.
        ///     EX: ComboBox, List, ListView.
        /// </summary>
        public IHelperController Helper
        {
            get
            {
                if (_libraryHelper == null)
                    _libraryHelper = new HelperController();
                return _libraryHelper;
            }
            set { _libraryHelper = value; }
        }

        /// <summary>
        ///     Controle de acesso as funções genéricas do sistema.
        ///     Library
        /// </summary>
        public IFuncoesController Library
        {
            get
            {
                if (_library == null)
                    _library = new FuncoesController();
                return _library;
            }
            set { _library = value; }
        }

        /// <summary>
        ///     Controle de acesso as funções específicas de filtro para o sistema.
        /// </summary>
        public IFiltrosController Filtros
        {
            get
            {
                if (_filtrosController == null)
                    _filtrosController = new FiltrosController();
                return _filtrosController;
            }
            set { _filtrosController = value; }
        }

        /// <summary>
        ///     Controle de acesso que trabalha os dados no banco.
        /// </summary>
        public IDalController Dal
        {
            get
            {
                if (_dalController == null)
                    _dalController = new DalController();
                return _dalController;
            }
            set { _dalController = value; }
        }

        /// <summary>
        ///     Chave para controle das tabelas que possuem flags e atributos particulares utilizados no sistema.
        ///     Atributos como Email, Endereco, Cidade, etc...
        /// </summary>
        public ITableController Tables
        {
            get
            {
                if (_tableController == null)
                    _tableController = new TableController();
                return _tableController;
            }
            set { _tableController = value; }
        }

        /// <summary>
        ///     Controle de acesso para os relatórios em Crystal.
        /// </summary>
        public ICrystalReportController CrystalReport
        {
            get
            {
                if (_crystal == null)
                    _crystal = new CrystalReportController();
                return _crystal;
            }
            set { _crystal = value; }
        }

        /// <summary>
        ///     Controle para trabalhar com Banco de dados SQLite
        /// </summary>
        public IHelperSqLiteController HelperSQLite
        {
            get
            {
                if (_helperSqlite == null)
                    _helperSqlite = new HelperSQLiteController();
                return _helperSqlite;
            }
            set { _helperSqlite = value; }
        }

        public InternalUtil Util
        {
            get
            {
                if (_util == null)
                    _util = new InternalUtil();
                return _util;
            }
            set { _util = value; }
        }

        /// <summary>
        ///     Controle de validação ou alteração do banco de dados.
        /// </summary>
        public IMigrationController Migration
        {
            get
            {
                if (_migrationController == null)
                    _migrationController = new MigrationController();
                return _migrationController;
            }
            set { _migrationController = value; }
        }

        /// <summary>
        ///     Chave para exibir processos determinados.
        /// </summary>
        public IShowProcessController Progress
        {
            get
            {
                if (_showProgress == null)
                    _showProgress = new ShowProgressController();
                return _showProgress;
            }
            set { _showProgress = value; }
        }

        /// <summary>
        ///     Controle para gerenciar construções específicas de Inserção e Alteração de várias tabelas da base de dados.
        /// </summary>
        public ITransacaoController Transacao
        {
            get
            {
                if (_transacao == null)
                    _transacao = new TransacaoController();
                return _transacao;
            }
            set { _transacao = value; }
        }
    }
}
