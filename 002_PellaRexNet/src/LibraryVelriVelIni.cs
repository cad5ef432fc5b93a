/*
 * Exposes program settings as instance properties that read and write static members of
 * Repositorio, so every instance, whether the shared Plugin one or one built with new, sees and
 * changes the same values. Most properties pass straight through; Engine, CaminhoRel,
 * BancoRepositorio, CaminhoMonitor, CaminhoPainelWs, GerarArquivosLog and CaminhoRelCustomizado
 * only read, and atSG returns a fixed text. Setting CodigoUsuario also fills SiglaUsuario and
 * NomeUsuario, by a database lookup through PellaRexNet.Me.Helper.LerNome or by fixed defaults.
 */
using System.Collections.Generic;
using static PellaRex.Net.Enums;

namespace PellaRex.Net
{
    public class LibraryVelriVelIni
    {
        /// <summary>
        /// Stays null until Plugin is first read or is set.
        /// </summary>
        private static LibraryVelriVelIni _plugin;

        // Construtor default. Inclusive, poderia ser omitido, pois nao esta efetuando nenhuma acao
        public LibraryVelriVelIni()
        {
        }

        // Singleton
        public static LibraryVelriVelIni Plugin
        {
            get
            {
                // Created on first read; after Plugin is set to null, the next read builds a fresh
                // instance.
                if (_plugin == null)
                    _plugin = new LibraryVelriVelIni();
                return _plugin;
            }
            // Replacing the shared instance changes no setting, since the values live in
            // Repositorio rather than in the instance.
            set { _plugin = value; }
        }

        #region Engine

        public string Engine
        {
            // No setter here, so this class can only read Engine.
            get { return Repositorio.Engine; }
        }

        #endregion

        #region CaminhoRel

        public string CaminhoRel
        {
            get { return Repositorio.CaminhoRel; }
        }

        #endregion

        #region ArquivoIni

        public string ArquivoIni
        {
            get { return Repositorio.ArquivoIni; }
            set { Repositorio.ArquivoIni = value; }
        }

        #endregion

        #region CONSTANTES

        public string atSG
        {
            // A constant caption built on each read; it is not stored in Repositorio.
            get { return "Orvalho Software - Atenção"; }
        }

        #endregion

        #region AppPath

        public string AppPath
        {
            get { return Repositorio.AppPath; }
            set { Repositorio.AppPath = value; }
        }

        #endregion

        #region VersaoSistema

        public string VersaoSistema
        {
            get { return Repositorio.VersaoSistema; }
            set { Repositorio.VersaoSistema = value; }
        }

        #endregion

        #region PathCaminhoSQLite

        public string PathCaminhoSQLite
        {
            get { return Repositorio.PathCaminhoSQLite; }
            set { Repositorio.PathCaminhoSQLite = value; }
        }

        #endregion

        #region CodigoUsuario

        public int CodigoUsuario
        {
            get { return Repositorio.CodigoUsuario; }
            set
            {
                // Codes 0 and 9999 clear the cached abbreviation and name without a lookup, so the
                // defaults below apply. Another user's code, or none cached yet, is looked up.
                if (value == 0 || value == 9999)
                {
                    Repositorio.SiglaUsuario = null;
                    Repositorio.NomeUsuario = null;
                }
                else if (string.IsNullOrEmpty(Repositorio.NomeUsuario) || value != Repositorio.CodigoUsuario)
                {
                    // Requests us_sigla then us_nome, so the result is read by position: index 0
                    // is the abbreviation and index 1 the name. The filter is the numeric code,
                    // e.g. 12 gives "us_cod = 12".
                    List<Modelos.mLerNome> retorno = PellaRexNet.Me.Helper.LerNome("usuario", "us_sigla," + "us_nome", "C,C", string.Format("us_cod = {0}", value), BancoConexao.velrivel);
                    // A null value leaves the cached field as it was, so a lookup that finds
                    // nothing can keep the previous user's values until the defaults below fill
                    // empty ones.
                    if (retorno[0].Value != null)
                        Repositorio.SiglaUsuario = retorno[0].Value;

                    if (retorno[1].Value != null)
                        Repositorio.NomeUsuario = retorno[1].Value;
                }

                // Runs after either branch, so the abbreviation and name are never left null or
                // empty: codes 0 and 9999 always end with the defaults.
                if (string.IsNullOrEmpty(Repositorio.SiglaUsuario)) Repositorio.SiglaUsuario = "ORV";
                if (string.IsNullOrEmpty(Repositorio.NomeUsuario)) Repositorio.NomeUsuario = "Orvalho";

                // Stored last because the lookup test above compares the new value with the code
                // still held; setting 12 twice with a name cached does the lookup only the first
                // time.
                Repositorio.CodigoUsuario = value;
            }
        }

        #endregion

        #region NomeUsuario

        public string NomeUsuario
        {
            // Also written by the CodigoUsuario setter, so setting the code afterwards may
            // overwrite a name set here.
            get { return Repositorio.NomeUsuario; }
            set { Repositorio.NomeUsuario = value; }
        }

        #endregion

        #region SiglaUsuario

        public string SiglaUsuario
        {
            get { return Repositorio.SiglaUsuario; }
            // Like NomeUsuario, this can be overwritten by a later CodigoUsuario set, or replaced
            // by the default when empty.
            set { Repositorio.SiglaUsuario = value; }
        }

        #endregion

        #region AmbienteValidacao

        /// <summary>
        ///     Chave para verificar se está em ambiente de Validação.
        ///     True -> É o ambiente de validação.
        ///     False -> O sistema está em produção.
        /// </summary>
        public bool AmbienteValidacao
        {
            get { return Repositorio.AmbienteValidacao; }
            set { Repositorio.AmbienteValidacao = value; }
        }

        #endregion

        #region AppCorrente

        /// <summary>
        ///     Chave que guarda o número da aplicação corrente.
        /// </summary>
        public Aplicacao AppCorrente
        {
            get { return Repositorio.AppCorrente; }
            set { Repositorio.AppCorrente = value; }
        }

        #endregion

        #region Servidor

        public string Servidor
        {
            get { return Repositorio.Servidor; }
            set { Repositorio.Servidor = value; }
        }

        #endregion

        #region NomeBanco

        public string NomeBanco
        {
            get { return Repositorio.NomeBanco; }
            set { Repositorio.NomeBanco = value; }
        }

        #endregion

        #region PortaBanco

        public string PortaBanco
        {
            get { return Repositorio.PortaBanco; }
            set { Repositorio.PortaBanco = value; }
        }

        #endregion

        #region JetProvider

        public string JetProvider
        {
            get { return Repositorio.JetProvider; }
            set { Repositorio.JetProvider = value; }
        }

        #endregion

        #region LinearCloud

        public bool LinearCloud
        {
            get { return Repositorio.LinearCloud; }
            set { Repositorio.LinearCloud = value; }
        }

        #endregion

        #region AmbienteDesenvolvimento

        public bool AmbienteDesenvolvimento
        {
            get { return Repositorio.AmbienteDesenvolvimento; }
            set { Repositorio.AmbienteDesenvolvimento = value; }
        }

        #endregion

        #region AmbienteLinearOS

        public bool AmbienteLinearOS
        {
            get { return Repositorio.AmbienteLinearOS; }
            set { Repositorio.AmbienteLinearOS = value; }
        }

        #endregion

        #region CodigoEmpresaLogin

        public int CodigoEmpresaLogin
        {
            get { return Repositorio.CodigoEmpresaLogin; }
            set { Repositorio.CodigoEmpresaLogin = value; }
        }

        #endregion

        #region RepositorioDLL

        public string RepositorioDLL
        {
            get { return Repositorio.RepositorioDLL; }
            set { Repositorio.RepositorioDLL = value; }
        }

        #endregion

        #region Banco de Repositorio

        public string BancoRepositorio
        {
            // Read-only here, like the other path properties below it.
            get { return Repositorio.BancoRepositorio; }
        }

        #endregion

        #region CaminhoMonitor

        public string CaminhoMonitor
        {
            get { return Repositorio.CaminhoMonitor; }
        }

        #endregion

        #region CaminhoPainelWs

        public string CaminhoPainelWs
        {
            get { return Repositorio.CaminhoPainelWs; }
        }

        #endregion

        #region GerarArquivosLog

        public bool GerarArquivosLog
        {
            // The public name differs from the Repositorio member it reads, GeraArquivosLog.
            get { return Repositorio.GeraArquivosLog; }
        }

        #endregion

        #region CaminhoRelCustomizado

        public string CaminhoRelCustomizado
        {
            get { return Repositorio.CaminhoRelCustomizado; }
        }

        #endregion
    }
}
