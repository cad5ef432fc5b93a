namespace PellaRex.Net
{
    using System;
    using System.IO;
    using PellaRex.Net.Modelos;
    using PellaRex.Net.ClassesInternas;
    using System.Runtime.InteropServices;

    public class Utilitarios
    {
        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error report why a false result occurred.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool SetDefaultPrinter(string Name);


        /// <summary>
        /// Padroniza o tamanho de um campo string ao inserir em um INSERT e no UPDATE de um banco de dados
        /// Exemplo: 
        ///     ncmd.CommandText = (string.Format(" Insert into RelatorioTmp (rel_status, rel_linha, rel_ordemImpressao) values ('I', '{0}', '{1}') ", Library.AjustaCampo(linha,redef.Value), contador));
        /// </summary>
        /// <param name="campo_">Valor string que será utilizado no banco de dados</param>
        /// <param name="tamanho_">Tamanho que a string deverá ter</param>
        /// <returns>String com o tamanho padronizado</returns>
        public static string AjustaCampo(string campo_, int tamanho_)
        {
            // Null input returns an empty string, never null.
            var resultado = "";

            if (campo_ == null)
                return resultado;

            // Apostrophes are removed before the length cut, so the limit counts what remains,
            // e.g. ("O'Brien", 5) gives "OBrie". A negative tamanho_ with non-empty text throws
            // from Substring.
            resultado = campo_.Replace("'", ""); // remove apóstrofes
            if (resultado.Length > tamanho_)
                resultado = resultado.Substring(0, tamanho_);

            return resultado;
        }

        /// <summary>
        /// Grava o objeto de configuração no arquivo LinearConfig.json do diretorio do executavel
        /// </summary>
        /// <param name="obj_">Objeto de configuração</param>
        public static void SalvarConfiguracao(Object obj_)
        {
            // Overwrites the file with a single JSON line, the form Repositorio.Config reads back.
            string config = Newtonsoft.Json.JsonConvert.SerializeObject(obj_);

            System.IO.File.WriteAllText(Repositorio.AppPathDiretorioExe + "LinearConfig.json", config);
        }

        /// <summary>
        /// Retorna se tem conexão com banco de dados online, caso não tenha 0 retorno sera false
        /// </summary>
        public static bool ConectadoBancoDados
        {
            get
            {
                // Only a false status is retested. Once true it stays true for the process, while
                // false retests on every read.
                if (!_statusConexaoMysql)
                    _statusConexaoMysql = PellaRexNet.Me.Helper.TestarConexaoBanco();

                return _statusConexaoMysql;
            }
        }

        /// <summary>
        /// Controlar a cada time out do mysql, sujar o status quando tiver timeout
        /// </summary>
        private static bool _statusConexaoMysql;

        /// <summary>
        /// Guarda hora da variavel @_datahoraShema
        /// </summary>
        private static DateTime _datahoraShema;
    }
}
