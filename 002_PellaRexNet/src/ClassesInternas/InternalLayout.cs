using System;
using System.Drawing;
using System.Windows.Forms;

namespace PellaRex.Net.ClassesInternas
{
    /// <summary>
    /// The layout shared by the dialogs built in code (frmCriarArquivoIni, frmExportacao,
    /// frmImprimirRelatorio, frmCadastrarImpressoras): a fixed centred dialog, labelled rows and
    /// 85 x 28 buttons.
    /// </summary>
    internal static class InternalLayout
    {
        public static void Dialogo(Form form, string titulo, int largura, int altura)
        {
            form.Text = titulo;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ClientSize = new Size(largura, altura);
        }

        /// <summary>
        /// A label from x = 12 with the given width, and the field right after it.
        /// </summary>
        public static void Campo(Form form, string descricao, int larguraRotulo, Control campo, int y, int larguraCampo)
        {
            form.Controls.Add(new Label { Text = descricao, Bounds = new Rectangle(12, y, larguraRotulo, 22), TextAlign = ContentAlignment.MiddleLeft });
            campo.SetBounds(15 + larguraRotulo, y, larguraCampo, 22);
            form.Controls.Add(campo);
        }

        /// <summary>
        /// A button that runs click, or without one closes the dialog as Cancel.
        /// </summary>
        public static void Botao(Form form, Button botao, string texto, int x, int y, EventHandler click = null)
        {
            botao.Text = texto;
            botao.SetBounds(x, y, 85, 28);
            if (click == null)
                botao.DialogResult = DialogResult.Cancel;
            else
                botao.Click += click;
            form.Controls.Add(botao);
        }

        /// <summary>
        /// The confirming button at (x, y) and Cancelar beside it, which Enter and Escape press.
        /// </summary>
        public static void Confirmacao(Form form, Button confirma, string texto, EventHandler click, Button cancela, int x, int y)
        {
            Botao(form, confirma, texto, x, y, click);
            Botao(form, cancela, "&Cancelar", x + 91, y);
            form.AcceptButton = confirma;
            form.CancelButton = cancela;
        }
    }
}
