using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Program.Tests
{
    /// <summary>Acts on the next modal dialog of type TForm (and filter) from a timer, then closes it if still open; fails if none opened.</summary>
    internal sealed class Dialogo<TForm> : IDisposable where TForm : Form
    {
        private readonly Timer _timer = new Timer { Interval = 50 };
        private Exception _erro = new Exception("Nenhum diálogo " + typeof(TForm).Name + " foi aberto.");

        public Dialogo(Action<TForm> acao, Func<TForm, bool> filtro = null)
        {
            _timer.Tick += (s, e) =>
            {
                var tela = Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Visible && f.Modal && (filtro == null || filtro(f)));
                if (tela == null) return;
                _timer.Stop();
                _erro = null;
                try { acao(tela); } catch (Exception ex) { _erro = ex; }
                if (tela.Visible) tela.Close();
            };
            _timer.Start();
        }

        public void Dispose()
        {
            _timer.Dispose();
            if (_erro != null) throw _erro;
        }
    }

    /// <summary>A screen's private members, reached as the user's action would: a field, or an event handler run with EventArgs.Empty.</summary>
    internal static class Privado
    {
        public static T Campo<T>(object alvo, string nome) => (T)alvo.GetType().GetField(nome, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(alvo);

        public static void Invoca(object alvo, string metodo, EventArgs e = null) =>
            alvo.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(alvo, new object[] { alvo, e ?? EventArgs.Empty });
    }

    /// <summary>Answers a MessageBox (Mono's MessageBoxForm) with the button of the given result, handing its text to texto.</summary>
    internal static class MensagemBox
    {
        public static Dialogo<Form> Responde(DialogResult resposta, Action<string> texto = null, string contendo = "") => new Dialogo<Form>(f =>
        {
            texto?.Invoke(Privado.Campo<string>(f, "msgbox_text"));
            Privado.Campo<Button[]>(f, "buttons").First(b => b != null && b.Text == resposta.ToString()).PerformClick();
        }, f => f.GetType().Name == "MessageBoxForm" && Privado.Campo<string>(f, "msgbox_text").Contains(contendo));
    }

    /// <summary>Answers every MessageBox while alive: a question ("Deseja ...?") No (Yes when Sim), a notice its only button; keeps each text.</summary>
    internal sealed class RespostaAutomatica : IDisposable
    {
        private readonly Timer _timer = new Timer { Interval = 50 };
        public List<string> Mensagens { get; } = new List<string>();
        public bool Sim { get; set; }

        public RespostaAutomatica()
        {
            _timer.Tick += (s, e) =>
            {
                foreach (var caixa in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToList())
                {
                    Mensagens.Add(Privado.Campo<string>(caixa, "msgbox_text"));
                    var botoes = caixa.Controls.OfType<Button>().ToList();
                    (botoes.FirstOrDefault(b => b.Text == (Sim ? "Yes" : "No")) ?? botoes.First()).PerformClick();
                }
            };
            _timer.Start();
        }

        public void Dispose() => _timer.Dispose();
    }
}
