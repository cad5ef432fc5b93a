using System.Threading;
using System.Windows.Forms;

namespace PellaRex.Net.ClassesInternas
{
    /// <summary>
    /// Runs a form's message loop on its own STA thread, so it keeps painting while the caller's
    /// thread works, and closes it from any thread.
    /// </summary>
    public class InternalFormCaller<T> where T : Form
    {
        private readonly T _form;
        private Thread _thread;
        private readonly ManualResetEvent _exibido = new ManualResetEvent(false);

        public InternalFormCaller(T form)
        {
            _form = form;
            _form.Shown += (s, e) => _exibido.Set();
        }

        public void ExibirEmThreadSeparada()
        {
            _thread = new Thread(() => Application.Run(_form)) { IsBackground = true };
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.Start();
            _exibido.WaitOne(5000);
        }

        public void Fechar()
        {
            if (_form.IsHandleCreated && !_form.IsDisposed)
                _form.Invoke(new MethodInvoker(_form.Close));
            _thread?.Join(5000);
        }
    }
}
