/*
 * Shows a block of text read-only in a syntax-coloured editor with copy, word-wrap and close
 * actions. The constructor stores the language, loads the raw text, then CarregaTexto sets the
 * editor language and replaces the text with an indented version for XML or JSON. Each text
 * assignment raises TextChanged, and for JSON only that handler adds the colours and the folding
 * markers. Escape and the Sair button both close the form.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using FastColoredTextBoxNS;
using static PellaRex.Net.Enums;
using PellaRex.Net.Interface;
using TaldaRo;
using Newtonsoft.Json;

namespace PellaRex.Net.Forms
{
    public partial class FrmVisualizaTexto : Form
    {
        #region Declarações das Variáveis
        private TipoLinguagem _linguagem;
        private readonly IFuncoesController _funcoesController;

        /// <summary>
        /// Holds the word-wrap state that TbsQuebraLinha_Click keeps in step with the button's
        /// check mark and the editor.
        /// </summary>
        private bool IsQuebraLinha = false;
        //create text styles
        TextStyle BlackStyle { get; set; } = new TextStyle(System.Drawing.Brushes.Black, null, System.Drawing.FontStyle.Regular);
        /// <summary>
        /// Colour for JSON keys; BlackStyle is applied to colons after it.
        /// </summary>
        TextStyle OrangeStyle { get; set; } = new TextStyle(System.Drawing.Brushes.Orange, null, System.Drawing.FontStyle.Regular);

        #endregion

        #region Métodos e Funções

        public FrmVisualizaTexto(string texto, TipoLinguagem tipoLinguagem = TipoLinguagem.Json)
        {
            InitializeComponent();
            _funcoesController = Setup.RecuperaServico<IFuncoesController>();

            // The language must be set before the text, because assigning the text fires
            // txtTexto_TextChanged, which reads _linguagem to decide whether to colour.
            _linguagem = tipoLinguagem;
            txtTexto.Text = texto;

            // Runs after the raw text is in place, since the formatters read txtTexto.Text and
            // write the result back.
            CarregaTexto();
        }
        #endregion

        #region Eventos
        private void FrmVisualizaTexto_Load(object sender, EventArgs e)
        {
            _funcoesController.Fontes(this, null);
        }

        private void TbsSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void TbsCopiar_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty editor shows a warning instead of touching the clipboard.
                if (!string.IsNullOrEmpty(txtTexto.Text))
                {
                    Clipboard.SetText(txtTexto.Text);
                    _funcoesController.MsgBox("Texto Copiado com Sucesso!", TipoMensagem.Informacao, null, 0);
                }
                else
                    _funcoesController.MsgBox("Não existe texto para ser Copiado!", TipoMensagem.Exclamacao, null, 0);
            }
            catch (Exception ex)
            {
                _funcoesController.TrataErro(ex, MethodBase.GetCurrentMethod(), "", true, true, null);
            }
        }
        private void TbsQuebraLinha_Click(object sender, EventArgs e)
        {
            try
            {
                // Each click flips the state, so two clicks bring wrapping back to off.
                IsQuebraLinha = !IsQuebraLinha;
                TbsQuebraLinha.Checked = IsQuebraLinha;
                txtTexto.WordWrap = IsQuebraLinha;
            }
            catch (Exception ex)
            {
                _funcoesController.TrataErro(ex, MethodBase.GetCurrentMethod(), "", true, true, null);
            }
        }

        private void txtTexto_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_linguagem != TipoLinguagem.Json)
                return;

            //change highlighting of the range of text
            e.ChangedRange.ClearStyle(OrangeStyle, BlackStyle);
            // Matches a quoted key and its colon, such as "nome": in {"nome": "x"}; a quoted value
            // with no colon after it stays uncoloured.
            e.ChangedRange.SetStyle(OrangeStyle, "\"[^\"]+\":");
            e.ChangedRange.SetStyle(BlackStyle, ":");

            //set folding markers
            e.ChangedRange.SetFoldingMarkers("{", "}");//allow to collapse brackets block
            // Square brackets are escaped inside character classes because the markers are regex
            // patterns.
            e.ChangedRange.SetFoldingMarkers(@"[\[]", @"[\]]");//allow to collapse brackets block
        }

        private void CarregaTexto()
        {
            try
            {
                switch (_linguagem)
                {
                    case TipoLinguagem.XML:
                        txtTexto.Language = FastColoredTextBoxNS.Language.XML;
                        txtTexto.Text = FormatXml(txtTexto.Text);
                        break;
                    case TipoLinguagem.Json:
                        txtTexto.Language = FastColoredTextBoxNS.Language.Custom;
                        txtTexto.Text = FormatJson(txtTexto.Text);
                        break;
                    default:
                        txtTexto.Language = FastColoredTextBoxNS.Language.Custom;
                        // Plain text gets no highlighting from TextChanged, so the fore colour
                        // alone sets its look.
                        txtTexto.ForeColor = System.Drawing.Color.Black;
                        break;
                }

            }
            catch (Exception ex)
            {
                _funcoesController.TrataErro(ex, MethodBase.GetCurrentMethod(), "", true, true, null);
            }
        }

        private string FormatXml(string xml)
        {
            try
            {
                var doc = XDocument.Parse(xml);
                return doc.ToString();
            }
            catch (Exception)
            {
                // Text that is not well-formed XML is shown exactly as given.
                return xml;
            }
        }

        public string FormatJson(string json)
        {
            try
            {
                var parsedJson = Newtonsoft.Json.Linq.JToken.Parse(json);
                // For example {"a":1} becomes a multi-line block with "a": 1 indented; invalid
                // JSON falls through to return the input unchanged.
                return parsedJson.ToString(Newtonsoft.Json.Formatting.Indented);
            }
            catch (Exception)
            {
                return json;
            }
        }

        private void FrmVisualizaTexto_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview on the form lets Escape reach this handler even while the editor has
            // focus.
            if (e.KeyCode == Keys.Escape)
                TbsSair_Click(sender, e);
        }
        #endregion
    }
}
