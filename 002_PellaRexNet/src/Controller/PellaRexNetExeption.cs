/*
 * Defines an exception that carries a severity, plus a static routine that reports any exception
 * according to that severity. Alerta and Info exceptions become a message box showing only their
 * text. Every other exception, including a PellaRexNetExeption marked Erro, goes to TrataErro
 * together with the method, the notes and the system version.
 */
using System;
using System.Reflection;

namespace PellaRex.Net.Controller
{
    public class PellaRexNetExeption : Exception
    {
        private ExceptionEnum _tipoException;
        private string _message;
        public PellaRexNetExeption(string message) : base(message)
        {
            _tipoException = ExceptionEnum.Alerta;
            _message = message;
        }

        /// <summary>
        /// Both constructors set Alerta first, then this one overrides it with Type. A call passing
        /// only a message binds to the one-argument constructor.
        /// </summary>
        public PellaRexNetExeption(string message, ExceptionEnum Type = ExceptionEnum.Alerta) : this(message)
        {
            _tipoException = Type;
            _message = message;
        }

        public static void ShowException(Exception exception = null, MethodBase metodo = null, string observacoes = null, bool exibeErro = true, bool gravaLog = false)
        {
            // Waiting and progress indicators are finished before any message is shown.
            PellaRexNet.Me.Library.AguardeFinalizar();
            PellaRexNet.Me.Progress.Finaliza();
            var aviso = exception as PellaRexNetExeption;
            // A null exception, or one of any other type, is treated as Erro.
            switch (aviso?._tipoException ?? ExceptionEnum.Erro)
            {
                case ExceptionEnum.Alerta:
                case ExceptionEnum.Info:
                    Enums.TipoMensagem tipoMsg = aviso._tipoException == ExceptionEnum.Info ? Enums.TipoMensagem.Info : Enums.TipoMensagem.Alerta;

                    PellaRexNet.Me.Library.MsgBox(aviso._message, tipoMsg, null, 0);
                    break;
                default:
                    PellaRexNet.Me.Library.TrataErro(exception, metodo, observacoes, exibeErro, gravaLog, PellaRexNet.Me.VelriVelIni.VersaoSistema);
                    break;
            }
        }

        public enum ExceptionEnum
        {
            Erro = 0,
            Info = 1,
            Alerta = 2
        }
    }
}
