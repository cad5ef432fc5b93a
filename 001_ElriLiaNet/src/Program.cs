/*
 * Starts the desktop application. It registers dependencies, then exits with code 1 if another
 * instance is running or startup validation fails. Otherwise it shows the API status dialog and
 * opens the main menu only if that dialog did not end the application.
 */
using ElriLia.Net.Forms;
using System;
using System.Windows.Forms;

namespace ElriLia.Net
{
    static class Program
    {
        /// <summary>
        /// Ponto de entrada principal para o aplicativo.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            //Registra as dependencias.
            Setup.RegistrarDependencias();

            //verifica se o sistema já está em execução!
            if (!Util.Me.VerificaSistemaExecucao())
                Environment.Exit(1);

            if (!Util.Me.ValidaInicializacaoSistema())
            {
                PellaRex.Net.PellaRexNet.Me.Library.MsgBox("Existe(m) inconsistência(s) ou falta do arquivo de configuração: ConfigEtiquetas.ini, verifique.", PellaRex.Net.Enums.TipoMensagem.Alerta);
                Environment.Exit(1);
            }

            FrmStatusApi frm = new FrmStatusApi();
            frm.ShowDialog();
            // ShowDialog blocks until the status form closes, so this check sees the form's final
            // state.
            if (frm.AppFinalizado) return;
            Application.Run(new FrmMenu());
        }
    }
}
