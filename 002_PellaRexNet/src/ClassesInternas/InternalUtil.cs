/*
 * Shared helpers for startup and reporting: picking the INI file name per application, building
 * the MySQL placeholder date literal, calling a COM method by ProgID, appending entries to text
 * log files, reading an entity's table name by reflection, pruning the cached schema list and
 * sending a report to the print form after checking the pending queue. The methods do not depend
 * on one another except that RecuperaArquivoLog uses RecuperaTamanhoArquivo. Most of them read the
 * static Repositorio settings or go through PellaRexNet.Me for dialogs and database lookups.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Linq;
using PellaRex.Net.Forms;
using static PellaRex.Net.Modelos.FilaImpressao;

namespace PellaRex.Net.ClassesInternas
{
    public class InternalUtil
    {
        private static Interface.IFuncoesController Library => PellaRexNet.Me.Library;

        /// <summary>
        /// Linearbkp and BackuDump share one file. Every other application, not only VelriVel,
        /// uses VelriVel.ini.
        /// </summary>
        public static string NomeArquivoIni(Enums.Aplicacao app_)
        {
            switch (app_)
            {
                case Enums.Aplicacao.linearbkp:
                case Enums.Aplicacao.BackuDump:
                    return "Linearbkp.ini";
                case Enums.Aplicacao.SGRLinear:
                    return "SGRLinear.ini";
                default:
                    return "VelriVel.ini";
            }
        }

        /// <summary>
        /// Returns the fixed date the code uses in place of a null date. Example: the defaults give
        /// '1899-12-31', DataHora gives '1899-12-31 00:00:00', and SomenteHora gives '00:00:00';
        /// retornarAspas_ false drops the quotes. Any other TipoData keeps the date alone.
        /// </summary>
        public static string DataNullMySQL(Enums.TipoData tipo_ = Enums.TipoData.SomenteData, bool retornarAspas_ = true)
        {
            string retorno = "1899-12-31";
            switch (tipo_)
            {
                case Enums.TipoData.DataHora: retorno = string.Format("{0} 00:00:00", retorno); break;
                case Enums.TipoData.SomenteHora: retorno = "00:00:00"; break;
            }
            if (retornarAspas_) retorno = $"'{retorno}'";
            return retorno;
        }

        /// <summary>
        /// Creates the COM object registered under the ProgID and calls the named method
        /// late-bound, with no arguments; any error from lookup, creation or the call reaches the
        /// caller.
        /// </summary>
        public static void ExecutaMetodoDllVB6(string enderecoClasse_, string nomeMetodo_)
        {
            Type type = Type.GetTypeFromProgID(enderecoClasse_);
            object obInstance = Activator.CreateInstance(type);
            obInstance.GetType().InvokeMember(nomeMetodo_, BindingFlags.InvokeMethod, null, obInstance, null);
        }

        /// <summary>
        /// Returns the first numbered log in the application's folder that is missing or at most
        /// 10,000,000 bytes. Example: logVelriVel_1.log at 12 MB makes it try logVelriVel_2.log.
        /// </summary>
        private static string RecuperaArquivoLog()
        {
            string arquivo = "";
            long numeroModulo = 1;

            while (true)
            {
                // Only LinearMonitor and VelriVel have a log folder, created on demand under
                // AppPath\Logs.
                switch (Repositorio.AppCorrente)
                {
                    case Enums.Aplicacao.LinearMonitor:
                    {
                        if (!Directory.Exists(Repositorio.AppPath + "Logs\\Monitor")) Directory.CreateDirectory(Repositorio.AppPath + @"Logs\Monitor");
                        arquivo = Repositorio.AppPath + $@"Logs\Monitor\logMonitor_{numeroModulo}.log";
                    }
                        break;
                    case Enums.Aplicacao.VelriVel:
                    {
                        if (!Directory.Exists(Repositorio.AppPath + "Logs\\VelriVel")) Directory.CreateDirectory(Repositorio.AppPath + @"Logs\VelriVel");
                        arquivo = Repositorio.AppPath + $@"Logs\VelriVel\logVelriVel_{numeroModulo}.log";
                    }
                        break;
                }

                if (File.Exists(arquivo))  //Valida se arquivo > 10MB.
                    if (RecuperaTamanhoArquivo(arquivo) > 10000000) arquivo = null;

                // A null name means the current numbered file is full, so the next number is
                // tried.
                if (string.IsNullOrWhiteSpace(arquivo))
                {
                    numeroModulo++;
                }
                else break;
            }

            return arquivo;
        }

        /// <summary>
        /// Quando solicitado a inserção de log Normal, Erro ou Atenção é inserido em um arquivo .Log,
        /// caso informado localArquivo_ o Log é criado no local informado, caso contrário é criado na pasta do velriVel
        /// </summary>
        /// <param name="mensagem_"> Mensagem a Logar.</param>
        /// <param name="localRotina_">Rotina onde está sendo logado.</param>
        public static void EscreverLog(string localRotina_, string mensagem_, Enums.TipoLog tipoLog_, string localArquivo_ = null, bool excluirDiariamente = false)
        {
            try
            {
                // With no localArquivo_, the log goes to LogSistema.Log in the exe folder.
                string arquivo = Repositorio.AppPathDiretorioExe;
                if (!string.IsNullOrEmpty(localArquivo_)) arquivo = localArquivo_;
                else arquivo = $@"{arquivo}\LogSistema.Log";

                FileInfo f = new FileInfo(arquivo);
                if (f.Exists & excluirDiariamente)
                {
                    // With excluirDiariamente, a file created on an earlier day is deleted so the
                    // log restarts; a failed delete is ignored and writing goes on.
                    if (f.CreationTime.Date != DateTime.Now.Date)
                    {
                        try
                        {
                            f.Delete();
                        }
                        catch {}
                    }
                }

                // A leading line break is only added when the file already existed, so each entry
                // starts on its own line.
                string quebraLinha = (f.Exists) ? "\r\n" + "Data/Hora: " : "Data/Hora: ";

                using (var escritor = File.AppendText(arquivo))
                {
                    // Each entry holds the timestamp, the routine and the message, prefixed by its
                    // type, and ends with a dashed separator line.
                    escritor.Write("{0}{1}", quebraLinha, DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
                    escritor.Write("\nLocal/Rotina: {0}", localRotina_);
                    switch (tipoLog_)
                    {
                        case Enums.TipoLog.Normal: escritor.Write("\n{0}", mensagem_); break;
                        case Enums.TipoLog.Erro: escritor.Write("\n[ERRO]: {0}", mensagem_); break;
                        case Enums.TipoLog.Atencao: escritor.Write("\n[ATENCAO]: {0}", mensagem_); break;
                    }
                    escritor.Write("\n*------------------------------------------------------------------------------*");
                }
            }
            catch {}
        }

        /// <summary>
        /// Returns 0 for a missing file, which RecuperaArquivoLog treats as room to write.
        /// </summary>
        private static long RecuperaTamanhoArquivo(string arquivo)
        {
            if (File.Exists(arquivo)) return new System.IO.FileInfo(arquivo).Length;
            return 0;
        }

        /// <summary>
        /// Needs a parameterless constructor and a public NomeEntidade property holding a string.
        /// Example: NomeEntidade Cliente gives cliente; a null value gives an empty string.
        /// </summary>
        public static string RecuperaTabeladeEntidade<TEntidade>()
        {
            TEntidade model = (TEntidade)Activator.CreateInstance(typeof(TEntidade));
            string nomeTabela = (string)model.GetType().GetProperty("NomeEntidade").GetValue(model, null);

            if (nomeTabela == null) nomeTabela = string.Empty;
            return nomeTabela.ToLower();
        }

        public static void RemoverEntidadeMapeadaShema(string nomeTabela_)
        {
            // Matches by substring on the lowercased argument. Example: item also removes
            // pedido_item; table names holding uppercase letters are not matched.
            Modelos.mShema.ListaShema.RemoveAll(p => p.Table_Name.Contains(nomeTabela_.ToLower()));
        }

        public void EnviarImpressaoLinearPrint(string nomeHost, string nomeImpressora, string nomeRpt, int copias = 1)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(nomeImpressora))
                {
                    Library.MsgBox("Não foi selecionado a impressora, não será possível enviar o relatório para impressão.", Enums.TipoMensagem.Exclamacao);
                    return;
                }
                // Backslashes and single quotes are escaped because both values are placed inside
                // quoted SQL literals; a null host formats as an empty string.
                var hostSql = nomeHost?.Replace("\\", "\\\\").Replace("'", "''");
                var impressoraSql = nomeImpressora.Replace("\\", "\\\\").Replace("'", "''");
                var filtro = string.Format("nomemaquina = '{0}' and impressora = '{1}' and statusimpressao = {2}", hostSql, impressoraSql, (int)Enums.enumStatusImpressaoRelatorio.pendente);
                var quantidadePendente = PellaRexNet.Me.Helper.RecuperaQuantidadeRegistroTabela("filarelatorios", filtro);
                // With 100 or more pending reports on that printer, answering yes aborts so
                // another printer can be chosen; answering no continues.
                if (quantidadePendente >= 100) if (Library.MsgBox($"Existem {quantidadePendente} relatórios que não foram impressos na impressora selecionada.\nDeseja escolher outra impressora?")) return;

                var resultado = PellaRexNet.Me.Helper.LerNome("impressora_de_relatorio", "id", "N", "hostnamemaquina = '" + hostSql + "' and nomeimpressora = '" + impressoraSql + "' and ativo = 1", Enums.BancoConexao.velrivel).FirstOrDefault();
                // LerNome answers a missing row with the default value 0.
                if (resultado == null || resultado.Value == 0)
                {
                    Library.MsgBox("Id de impressora não encontrado, selecione outra impressora.", Enums.TipoMensagem.Exclamacao);
                    return;
                }

                var objImpressao = new MImpressaoRelatorio
                {
                    Id_Impressora = resultado.Value,
                    Impressora = nomeImpressora,
                    NomeMaquina = nomeHost,
                    Rpt = nomeRpt,
                    QuantidadeImpressao = copias
                };

                // The print form receives the resolved printer id together with the names, report
                // and copy count.
                using (var frm = new frmImprimirRelatorio(objImpressao)) frm.ShowDialog();
            }
            catch
            {
                throw;
            }
        }
    }

}
