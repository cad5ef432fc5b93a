/*
 * Locates the application's INI settings file at startup, validates it and loads its keys into the
 * shared static Repositorio state. RecuperaPathIni and RetornaAppPath resolve the folder the same
 * way, walking up from the exe folder with FindArquivoIni. The first returns the folder; the
 * second stores it in Repositorio.AppPath, which both ValidaVelriVelIni and Start use to build
 * ArquivoIni. ValidaVelriVelIni clears the state and checks that the required keys and the
 * security DLL exist, offering the INI editing form on failure. In cloud mode it also checks MySQL
 * server variables through ValidaVariaveisMySQL. Start reads the full key set and writes defaults
 * back for missing keys.
 */
using PellaRex.Net.Forms;
using PellaRex.Net.Modelos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using PellaRex.Net.Extensions;

namespace PellaRex.Net.ClassesInternas
{
    internal class InternalStartSistema
    {
        /// <summary>
        /// Resolved through PellaRexNet.Me on every access, so it reflects whatever controller is
        /// set at call time.
        /// </summary>
        private static Interface.IFuncoesController Library => PellaRexNet.Me.Library;

        /// <summary>
        /// Exists only while ValidaVariaveisMySQL runs; it is created at its start and set back to
        /// null before it returns, and AddListaVariaveisMySQL relies on it being non-null.
        /// </summary>
        private static List<mGlobal> _listaVariaveisMySQLValidacao;

        /// <summary>
        /// Resets what ValidaVelriVelIni fills, so a failed or repeated check never keeps values
        /// from an earlier run.
        /// </summary>
        private static void LimparVariaveis()
        {
            Repositorio.RepositorioDLL = string.Empty;
            Repositorio.NomeBanco = string.Empty;
            Repositorio.LinearCloud = false;
            Repositorio.Servidor = string.Empty;
            Repositorio.NomeBanco = string.Empty;
            Repositorio.PortaBanco = string.Empty;
            Repositorio.JetProvider = string.Empty;

            Repositorio.AmbienteValidacao = false;
            Repositorio.AmbienteLinearOS = false;
            Repositorio.AmbienteValidacao = false;

            Repositorio.NomeUsuario = string.Empty;
            Repositorio.SiglaUsuario = string.Empty;

            mShema.ListaShema.Clear();
            mMySQL.ListaVariaveisMySQL.Clear();
            mParametros.ListaParametros = null;
            Repositorio.LinearSegurancaNet = null;
            Repositorio.RecuperaCnpjPadrao = null;
        }

        /// <summary>
        /// Walks up from pathTemp_ one folder at a time and returns the first folder that holds
        /// nomeArquivo, ending with the directory separator, or null when none does. Example:
        /// C:\A\B splits into C:, A and B, so it checks C:\A\B\, then C:\A\, then C:\, and returns
        /// null once the list is empty.
        /// </summary>
        public static string FindArquivoIni(string pathTemp_, string nomeArquivo= "VelriVel.ini")
        {
            // Splitting on both the backslash and the platform separator lets paths with either
            // separator be walked.
            var listaPaths = pathTemp_.Split('\\', Path.DirectorySeparatorChar).ToList();
            while (true)
            {
                string novoPathTemp = null;
                // Reset on each pass, so removing the last part without a match leaves null as the
                // result.
                pathTemp_ = null;
                foreach (var item in listaPaths)
                {
                    novoPathTemp += item;
                    // Each part gets a separator; an empty part from a trailing backslash adds
                    // nothing, so that folder is just checked twice.
                    if (!novoPathTemp.EndsWith(Path.DirectorySeparatorChar.ToString())) novoPathTemp += Path.DirectorySeparatorChar;
                }
                // A match keeps the rebuilt path and falls through to the break; a miss drops the
                // deepest folder and tries again while any parts remain.
                if (File.Exists(Path.Combine(novoPathTemp, nomeArquivo))) pathTemp_ = novoPathTemp;
                else
                {
                    listaPaths.RemoveAt(listaPaths.Count - 1);
                    if (listaPaths.Count > 0) continue;
                }
                break;
            }
            return pathTemp_;
        }

        /// <summary>
        /// An explicit path_ is returned as given, through AjustaPath, with no search. Otherwise
        /// the search starts at the exe folder and falls back to it when no velrivel.ini is found
        /// above.
        /// </summary>
        public static string RecuperaPathIni(string path_ = null)
        {
            if (string.IsNullOrEmpty(path_))
            {
                path_ = Repositorio.AppPathDiretorioExe;
                // On machines whose name contains DESENV, runs from build or project folders start
                // the search at the drive's Projetos\Velrivel\ instead.
                if (Environment.MachineName.Contains("DESENV"))
                {
                    string rootDrive = System.IO.Path.GetPathRoot(path_);
                    // The double negation means: the path contains DEBUG, RELEASE, PROJETOS or
                    // VB98 in any case, or contains LINEARINFRA. Example: C:\Src\App\bin\Debug\
                    // becomes C:\Projetos\Velrivel\.
                    if (!(!path_.ToUpper().Contains("DEBUG") && !path_.ToUpper().Contains("RELEASE") && !path_.ToUpper().Contains("PROJETOS") && !path_.ToUpper().Contains("VB98")) || path_.ToUpper().Contains("LINEARINFRA")) path_ = rootDrive + @"Projetos\Velrivel\";
                }
                path_ = FindArquivoIni(path_, "VelriVel.ini");
                // If no folder up the tree holds the INI, the exe folder is used, so a missing
                // file is reported against it.
                if (string.IsNullOrEmpty(path_)) path_ = Repositorio.AppPathDiretorioExe;
            }
            return path_.AjustaPath();
        }

        /// <summary>
        /// Resolves the folder exactly as RecuperaPathIni does, but stores it in
        /// Repositorio.AppPath instead of returning it; a non-empty path_ skips the search.
        /// </summary>
        private static void RetornaAppPath(string path_)
        {
            if (string.IsNullOrEmpty(path_))
            {
                path_ = Repositorio.AppPathDiretorioExe;
                if (Environment.MachineName.Contains("DESENV"))
                {
                    string rootDrive = System.IO.Path.GetPathRoot(path_);
                    if (!(!path_.ToUpper().Contains("DEBUG") && !path_.ToUpper().Contains("RELEASE") && !path_.ToUpper().Contains("PROJETOS") && !path_.ToUpper().Contains("VB98")) || path_.ToUpper().Contains("LINEARINFRA")) path_ = rootDrive + @"Projetos\Velrivel\";
                }
                path_ = FindArquivoIni(path_, "VelriVel.ini");
                if (string.IsNullOrEmpty(path_)) path_ = Repositorio.AppPathDiretorioExe;
            }

            Repositorio.AppPath = path_.AjustaPath();
        }

        /// <summary>
        /// Returns true only when the INI exists, its required keys are set, the security DLL sits
        /// under RepositorioDLL in LinearNet and, in cloud mode, the MySQL checks pass. Declining
        /// to create a missing file returns false.
        /// </summary>
        public static bool ValidaVelriVelIni(string path_ = null)
        {
            // Clearing first means a false result never leaves values from an earlier successful
            // run in Repositorio.
            LimparVariaveis();
            RetornaAppPath(path_);

            // The loop repeats only after the user has edited the INI in the form, so each retry
            // rereads the file from scratch.
            while (true)
            {
                try
                {
                    Repositorio.ArquivoIni = string.Format("{0}{1}", Repositorio.AppPath, InternalUtil.NomeArquivoIni(Repositorio.AppCorrente));

                    if (!File.Exists(Repositorio.ArquivoIni))
                    {
                        if (Library.MsgBox(string.Format("Arquivo " + InternalUtil.NomeArquivoIni(Repositorio.AppCorrente) + " não localizado no diretório: ('{0}').\nDeseja criar agora?", Repositorio.AppPath)))
                        {
                            using (var frm = new frmCriarArquivoIni())
                            {
                                frm.ShowDialog();
                                // This message ends without a trailing space, so the catch only
                                // shows it and returns false, with no offer to retry.
                                if (!File.Exists(Repositorio.ArquivoIni)) throw new Exception(string.Format("Arquivo " + InternalUtil.NomeArquivoIni(Repositorio.AppCorrente) + " não localizado no diretório: ('{0}').\nO sistema não será iniciado.", Repositorio.AppPath));
                            }
                        }
                        else return false;
                    }

                    using (var arquivoIni = new InternalArquivoIni(Repositorio.ArquivoIni))
                    {
                        // Only the exact text SIM enables cloud mode; any other value, including
                        // sim, leaves it off.
                        Repositorio.LinearCloud = arquivoIni.Read("LINEARCLOUD", "Settings").Equals("SIM");
                        Repositorio.Servidor = arquivoIni.Read("provider", "Settings");
                        Repositorio.NomeBanco = arquivoIni.Read("nomebanco", "Settings");
                        Repositorio.PortaBanco = arquivoIni.Read("porta", "Settings");
                        Repositorio.RepositorioDLL = arquivoIni.Read("RepositorioDLL", "Settings").AjustaPath();

                        // Every validation message here ends with a space, which the catch uses to
                        // offer editing the INI and retrying.
                        if (string.IsNullOrEmpty(Repositorio.RepositorioDLL) || !Directory.Exists(Repositorio.RepositorioDLL)) throw new Exception("Caminho do repositório não definido ou inválido no arquivo de configuração (INI) Chave: RepositorioDLL. ");
                        if (string.IsNullOrEmpty(Repositorio.Servidor)) throw new Exception("Provider não definido no arquivo de configuração (INI). Chave: PROVIDER. ");
                        if (string.IsNullOrEmpty(Repositorio.NomeBanco)) throw new Exception("Banco de dados não definido no arquivo de configuração (INI). chave: NOMEBANCO. ");
                        if (string.IsNullOrEmpty(Repositorio.PortaBanco)) throw new Exception("Porta do banco de dados não definida no arquivo de configuração (INI). Chave: PORTA. ");
                        // In cloud mode the database may not be named velrivel, in any letter case.
                        if (Repositorio.LinearCloud && Repositorio.NomeBanco.ToLower().Equals("velrivel")) throw new Exception("Linear Cloud habilitado, não será possível informar o banco de dados com nome VelriVel, verifique o arquivo de configuração (INI). ");

                        string dllSeguranca = Repositorio.RepositorioDLL.AjustaPath() + Path.Combine("LinearNet", "Linear.Seguranca.Net.dll");
                        if (!File.Exists(dllSeguranca)) throw new Exception("No caminho informado para RepositorioDLL não existe o arquivo Linear.Seguranca.Net.dll, verifique o arquivo de configuração (INI). ");

                        // ValidaVariaveisMySQL shows its own message, so its false result returns
                        // directly without passing through the catch.
                        if (!ValidaVariaveisMySQL()) return false;
                    }
                    return true;
                }
                catch (Exception Err)
                {
                    // The last character tells two error kinds apart. A trailing space marks a
                    // configuration error the user can fix in frmCriarArquivoIni, after which the
                    // loop retries. Any other message, including ones raised by library calls, is
                    // shown as an exclamation and ends with false, as does declining the prompt.
                    string ultimoCaracter = Err.Message.Substring(Err.Message.Length - 1, 1);
                    if (ultimoCaracter.Equals(" "))
                    {
                        if (Library.MsgBox(Err.Message + "\nDeseja ajustar agora?"))
                        {
                            using (var frm = new frmCriarArquivoIni()) frm.ShowDialog();
                            continue;
                        }
                    }
                    else Library.MsgBox(Err.Message, Enums.TipoMensagem.Exclamacao);
                    return false;
                }
            }
        }

        /// <summary>
        /// Loads the remaining settings and writes defaults back to the INI for missing keys.
        /// Unlike ValidaVelriVelIni it does not clear state first and never rethrows, so after an
        /// error Repositorio keeps whatever was set before it.
        /// </summary>
        public static void Start(string path_ = null)
        {
            RetornaAppPath(path_);

            // Holds each raw read so that an empty key can be told apart from the default later
            // put into Repositorio.
            string value = string.Empty;
            try
            {
                Repositorio.ArquivoIni = string.Format("{0}{1}", Repositorio.AppPath, InternalUtil.NomeArquivoIni(Repositorio.AppCorrente));
                using (var arquivoIni = new InternalArquivoIni(Repositorio.ArquivoIni))
                {
                    Repositorio.LinearCloud = arquivoIni.Read("LINEARCLOUD", "Settings") == "SIM";
                    Repositorio.Servidor = arquivoIni.Read("provider", "Settings");
                    Repositorio.NomeBanco = arquivoIni.Read("nomebanco", "Settings");
                    Repositorio.PortaBanco = arquivoIni.Read("porta", "Settings");
                    Repositorio.JetProvider = arquivoIni.Read("dsn", "Settings");
                    Repositorio.VersaoDriverODBC = arquivoIni.Read("VersaoDriverOdbc", "Settings");
                    // Example: with no VersaoDriverOdbc key, cloud mode gives 8 and non-cloud mode
                    // gives 3.
                    if (string.IsNullOrEmpty(Repositorio.VersaoDriverODBC)) Repositorio.VersaoDriverODBC = Repositorio.LinearCloud ? "8" : "3";

                    // Monitor and panel folders are only loaded for the VelriVel application;
                    // their defaults are written back, so later runs read them from the INI.
                    if (Repositorio.AppCorrente == Enums.Aplicacao.VelriVel)
                    {
                        value = arquivoIni.Read("CaminhoMonitor", "Settings");
                        Repositorio.CaminhoMonitor = value;

                        if (string.IsNullOrEmpty(value))
                        {
                            Repositorio.CaminhoMonitor = Repositorio.AppPath;
                            Repositorio.CaminhoMonitor = Repositorio.CaminhoMonitor.AjustaPath();
                            arquivoIni.Write("CaminhoMonitor", Repositorio.CaminhoMonitor, "Settings");
                        }

                        value = arquivoIni.Read("CaminhoPainelWs", "Settings");
                        Repositorio.CaminhoPainelWs = value;

                        if (string.IsNullOrEmpty(value))
                        {
                            // Example: AppPath D:\App\ gives D:\App\Painel WSLinear before
                            // AjustaPath.
                            Repositorio.CaminhoPainelWs = Repositorio.AppPath + "Painel WSLinear";
                            Repositorio.CaminhoPainelWs = Repositorio.CaminhoPainelWs.AjustaPath();
                            arquivoIni.Write("CaminhoPainelWs", Repositorio.CaminhoPainelWs, "Settings");
                        }
                    }

                    value = arquivoIni.Read("RepositorioDLL", "Settings");
                    Repositorio.RepositorioDLL = value;

                    if (string.IsNullOrEmpty(Repositorio.RepositorioDLL))
                    {
                        Repositorio.RepositorioDLL = Repositorio.AppPath;
                        // The default is written to the INI as the raw AppPath, before AjustaPath
                        // is applied below.
                        arquivoIni.Write("RepositorioDLL", Repositorio.RepositorioDLL, "Settings");
                    }

                    Repositorio.RepositorioDLL = Repositorio.RepositorioDLL.AjustaPath();

                    // AmbienteDesenvolvimento is reset on every call, but AmbienteValidacao is
                    // only set on DESENV machines; elsewhere it keeps whatever value it already
                    // had.
                    Repositorio.AmbienteDesenvolvimento = false;
                    if (Environment.MachineName.Contains("DESENV"))
                    {
                        Repositorio.AmbienteDesenvolvimento = (arquivoIni.Read("BDESENV", "Settings") == "SIM");
                        Repositorio.AmbienteValidacao = (arquivoIni.Read("BVALIDACAO", "Settings") == "SIM");
                    }

                    Repositorio.AmbienteLinearOS = false;
                    // HostBeltaroOS reads Servidor, so this must stay after the provider is read.
                    // A match also switches AppCorrente and forces driver version 5.
                    if (arquivoIni.Read("username", "Settings") == "LNROS" && HostBeltaroOS())
                    {
                        Repositorio.AmbienteLinearOS = true;
                        Repositorio.AppCorrente = Enums.Aplicacao.BeltaroOS;
                        Repositorio.VersaoDriverODBC = "5";
                    }

                    Repositorio.GeraArquivosLog = (arquivoIni.Read("GERARLOGS", "Settings") == "SIM");
                    // Writing back normalises the key: any value other than exact SIM, including a
                    // missing key, is stored as NAO.
                    arquivoIni.Write("GERARLOGS", (Repositorio.GeraArquivosLog ? "SIM" : "NAO"), "Settings");

                    value = arquivoIni.Read("Caminhorel", "Settings");
                    Repositorio.CaminhoRel = value;

                    if (string.IsNullOrEmpty(value))
                    {
                        // Example: RepositorioDLL "D:\Velrivel\" gives "D:\Velrivel\Relatorios" before
                        // AjustaPath.
                        Repositorio.CaminhoRel = Repositorio.RepositorioDLL + "Relatorios";
                        arquivoIni.Write("CaminhoRel", Repositorio.CaminhoRel, "Settings");
                    }

                    Repositorio.CaminhoRel = Repositorio.CaminhoRel.AjustaPath();
                    // Written on every run, so the INI records the version actually chosen,
                    // whether read, defaulted by cloud mode or forced to 5.
                    arquivoIni.Write("VersaoDriverOdbc", Repositorio.VersaoDriverODBC, "Settings");
                    Repositorio.LogORM = arquivoIni.Read("LogORM", "Settings") == "SIM";
                    Library.AjustaLimiteExportacaoImpressaoCrystal();
                }

            }
            catch (Exception Err)
            {
                Library.MsgBox(Err.Message, Enums.TipoMensagem.Exclamacao);
            }
        }

        /// <summary>
        /// Compares the provider, lowercased, against three fixed host names; any other provider
        /// returns false.
        /// </summary>
        private static bool HostBeltaroOS()
        {
            switch (Repositorio.Servidor.ToLower())
            {
                case "db1.vendor.example":
                case "db-cloud.vendor.example":
                case "db2.vendor.example":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Name and default are uppercased for display while the current value is kept as read;
        /// each call appends one entry to the shared list.
        /// </summary>
        private static void AddListaVariaveisMySQL(string variavel_, string valorPadrao_, string operacao_, string valorVariavel_)
        {
            var variavel = new mGlobal
            {
                Variavel = variavel_.ToUpper(),
                VariavelValorPadrao = valorPadrao_.ToUpper(),
                VariavelOperacao = operacao_,
                ValorVariavel = valorVariavel_
            };
            _listaVariaveisMySQLValidacao.Add(variavel);
        }

        /// <summary>
        /// Only runs in cloud mode; otherwise it returns true at once. Lists every nonconforming
        /// item in one message and returns true only when none were found. NomeBanco must be
        /// non-empty, which ValidaVelriVelIni checks first.
        /// </summary>
        public static bool ValidaVariaveisMySQL()
        {
            if (!Repositorio.LinearCloud) return true;

            bool buscaLetraAlfabeto = false;
            string mySqlVariable = string.Empty;
            // A fresh list per call, so entries never carry over from an earlier check.
            _listaVariaveisMySQLValidacao = new List<mGlobal>();

            // Only the letters A to Z count, in either case. Example: a name starting with 1 or _
            // adds a single entry and skips every server check.
            for (var i = 'A'; i <= 'Z'; i++)
            {
                if (Repositorio.NomeBanco.Substring(0, 1).ToLower().Equals(i.ToString().ToLower())) buscaLetraAlfabeto = true;
                if (buscaLetraAlfabeto) break;
            }

            if (!buscaLetraAlfabeto)
            {
                AddListaVariaveisMySQL("Nome do Banco de dados: " + Repositorio.NomeBanco, "Deve iniciar com uma letra do alfabeto.", "Ajustar nome do Banco de Dados", "");
            }
            else
            {
                // When the connection test fails no server variable is checked, so with a valid
                // name the method still returns true.
                if(PellaRexNet.Me.Helper.TestarConexaoBanco())
                {
                    // The helper's text null marks a variable it could not read, which is skipped
                    // rather than reported.
                    mySqlVariable = InternalMySQL.RecuperaVariaveisMySQL("lower_case_table_names");
                    if (mySqlVariable != "null") if (mySqlVariable != "1") AddListaVariaveisMySQL("lower_case_table_names", "1", "Alterar valor de variável", mySqlVariable);

                    mySqlVariable = InternalMySQL.RecuperaVariaveisMySQL("sql_mode");
                    if (mySqlVariable != "null")
                    {
                        // Each listed flag found is reported separately, matched by exact
                        // spelling. Example: STRICT_TRANS_TABLES,NO_ZERO_DATE adds one entry, for
                        // NO_ZERO_DATE.
                        var arrayParametrosMySql = mySqlVariable.Split(',');
                        for (int i = 0; i < arrayParametrosMySql.Count(); i++)
                        {
                            switch (arrayParametrosMySql[i])
                            {
                                case "ONLY_FULL_GROUP_BY":
                                case "NO_ZERO_DATE":
                                case "NO_ZERO_IN_DATE":
                                case "ERROR_FOR_DIVISION_BY_ZERO":
                                    AddListaVariaveisMySQL("sql_mode => " + arrayParametrosMySql[i], "", "Remover parâmetro", arrayParametrosMySql[i]);
                                    break;
                            }
                        }
                    }

                    mySqlVariable = InternalMySQL.RecuperaVariaveisMySQL("read_only");
                    // Compared case-insensitively, so OFF, off and Off all pass.
                    if (mySqlVariable != "null") if (mySqlVariable.ToLower() != "off") AddListaVariaveisMySQL("read_only", "OFF", "Alterar valor de variável", mySqlVariable);

                    mySqlVariable = InternalMySQL.RecuperaVariaveisMySQL("innodb_read_only");
                    if (mySqlVariable != "null") if (mySqlVariable.ToLower() != "off") AddListaVariaveisMySQL("innodb_read_only", "OFF", "Alterar valor de variável", mySqlVariable);

                    mySqlVariable = InternalMySQL.RecuperaVariaveisMySQL("innodb_read_only");
                    if (mySqlVariable != "null") if (mySqlVariable.ToLower() != "off") AddListaVariaveisMySQL("innodb_read_only", "OFF", "Alterar valor de variável", mySqlVariable);

                    mySqlVariable = InternalMySQL.RecuperaVariaveisMySQL("super_read_only");
                    if (mySqlVariable != "null") if (mySqlVariable.ToLower() != "off") AddListaVariaveisMySQL("super_read_only", "OFF", "Alterar valor de variável", mySqlVariable);
                }
            }

            if (_listaVariaveisMySQLValidacao.Any())
            {
                var sb = new StringBuilder();
                sb.Append("Existe(m) variáveis do MySQL que estão com valores não homologados pelo sistema, verifique a situação junto ao setor de TI.\n\n");
                int i = 1;
                foreach (var variavel in _listaVariaveisMySQLValidacao)
                {
                    // Entries are numbered from 1 in the order they were added.
                    sb.Append("ERRO: " + i + ")" + $"\nVariável: {variavel.Variavel}\nValor Atual: {variavel.ValorVariavel}\nValor Padrão: {variavel.VariavelValorPadrao}\nOperação: {variavel.VariavelOperacao}" + "\n\n");
                    i++;
                }
                Library.Mensagem(sb.ToString(), Enums.TipoExibicaoMensagem.Exclamation, "ATENÇÃO!!!");
            }
            bool retorno = _listaVariaveisMySQLValidacao.Count.Equals(0);
            // Cleared before returning so the list only lives for one call.
            _listaVariaveisMySQLValidacao = null;
            return retorno;
        }
    }
}
