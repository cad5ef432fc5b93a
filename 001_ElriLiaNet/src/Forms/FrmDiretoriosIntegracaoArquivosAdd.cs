/*
 * Dialog for adding or editing one file-integration directory entry, made of a path and a
 * reception or transmission type. The caller passes the entry model and the list of entries
 * already registered. On load, the form fills the type combo and picks a starting type. Saving
 * checks that the path is filled in, that the folder exists, that a type is chosen and that the
 * path is not a duplicate. It then writes the adjusted path and type into the model and sets
 * OperacaoConfirmada before closing. Cancelling closes the form without writing to the model.
 */
using PellaRex.Net.Controller;
using static PellaRex.Net.Enums;
using PellaRex.Net.Interface;
using ElriLia.Net.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TaldaRo;

namespace ElriLia.Net.Forms
{
    public partial class FrmDiretoriosIntegracaoArquivosAdd : Form
    {
        /// <summary>
        /// Entries already registered; used only to choose the default type on load and for the
        /// duplicate check on save.
        /// </summary>
        private IList<MIntegracaoArquivoDiretorio> _listaDiretorios;

        //CLASSE MODELO.
        private MIntegracaoArquivoDiretorio _modelo;

        private readonly IFuncoesController _funcoesController;

        public FrmDiretoriosIntegracaoArquivosAdd(ref MIntegracaoArquivoDiretorio modelo,
            IList<MIntegracaoArquivoDiretorio> listaDiretorios)
        {
            InitializeComponent();
            _funcoesController = TaldaRo.Setup.RecuperaServico<IFuncoesController>();

            _modelo = modelo;
            _listaDiretorios = listaDiretorios;

            _funcoesController.Fontes(this, Util.RecuperaVersaoSistema());
        }

        private void FrmDiretoriosIntegracaoArquivosAdd_Load(object sender, EventArgs e)
        {
            // Item positions matter: SelectedIndex is cast to and from EnumTipoDiretorio, so
            // Recepcao and Transmissao must equal indices 0 and 1.
            cboTipoDiretorio.Items.Clear();
            cboTipoDiretorio.Items.Add("Recepção");
            cboTipoDiretorio.Items.Add("Transmissão");
            txtDiretorio.Text = _modelo.Diretorio;

            // A new entry beside a single one starts on the other type; an entry being altered shows its own.
            if (_listaDiretorios.Count == 1 && _modelo.TipoDiretorio == EnumTipoDiretorio.Null)
            {
                var item = _listaDiretorios.FirstOrDefault();
                // Example: if the only existing entry is Transmissao, the new entry is preselected
                // as Recepcao.
                cboTipoDiretorio.SelectedIndex = item.TipoDiretorio == EnumTipoDiretorio.Transmissao ? (int)EnumTipoDiretorio.Recepcao : (int)EnumTipoDiretorio.Transmissao;
            }
            else if (_modelo.TipoDiretorio == EnumTipoDiretorio.Null)
            {
                // Reached when the model has no type and the list is empty or has two or more
                // entries.
                cboTipoDiretorio.SelectedIndex = 0;
            }
            else
            {
                cboTipoDiretorio.SelectedIndex = (int)_modelo.TipoDiretorio;
            }

            txtDiretorio.Select();
            txtDiretorio.Focus();

            // Called after the items are added, so it works on the final list.
            _funcoesController.ComboAutoComplete(this.cboTipoDiretorio);
        }

        private void TbsGravar_Click(object sender, EventArgs e)
        {
            try
            {
                // The label text ("Informe o diretório") doubles as the error message.
                if (String.IsNullOrWhiteSpace(txtDiretorio.Text))
                {
                    txtDiretorio.Select();
                    txtDiretorio.Focus();
                    throw new PellaRexNetExeption(lblDescricao.Text);
                }

                // Exists also returns false for a folder that cannot be accessed, so the message
                // names both cases.
                if (System.IO.Directory.Exists(txtDiretorio.Text) == false)
                {
                    txtDiretorio.Select();
                    txtDiretorio.Focus();
                    throw new PellaRexNetExeption("O diretório informado não existe ou não está disponível, verifique.");
                }

                if (cboTipoDiretorio.SelectedIndex == -1)
                {
                    cboTipoDiretorio.Select();
                    cboTipoDiretorio.Focus();
                    throw new PellaRexNetExeption("Informe o tipo de diretório, verifique.");
                }

                bool diretorioIgual = false;

                // Both paths go through AjustaPath and are compared ignoring case, so two
                // spellings of one folder that adjust to the same text count as equal.
                foreach (var item in _listaDiretorios.Where(p => string.Equals(_funcoesController.AjustaPath(p.Diretorio), _funcoesController.AjustaPath(txtDiretorio.Text), StringComparison.OrdinalIgnoreCase)))
                {
                    // For a new entry (Id 0), any match is a duplicate.
                    if (_modelo.Id == 0)
                    {
                        diretorioIgual = true;
                        break;
                    }
                    else if (item.Id != _modelo.Id)
                    {
                        diretorioIgual = true;
                        break;
                    }
                }

                if (diretorioIgual)
                {
                    txtDiretorio.Select();
                    txtDiretorio.Focus();
                    throw new PellaRexNetExeption("O diretório informado já está cadastrado, verifique.");
                }

                // The path is stored in adjusted form, so later duplicate checks compare like with
                // like.
                _modelo.Diretorio = _funcoesController.AjustaPath(txtDiretorio.Text);
                _modelo.TipoDiretorio = (EnumTipoDiretorio)cboTipoDiretorio.SelectedIndex;

                // Set only on this path; validation errors and cancelling leave the flag
                // untouched.
                _modelo.OperacaoConfirmada = true;
                Close();
            }
            catch (Exception ex)
            {
                // Every validation failure lands here and is shown, and the form stays open for
                // correction.
                PellaRexNetExeption.ShowException(ex, MethodBase.GetCurrentMethod());
            }
        }

        private void btnSeleciona_Click(object sender, EventArgs e)
        {
            using (var folderBrowserDialog = new FolderBrowserDialog())
            {
                // Opens the picker at the typed path when one exists.
                if (!String.IsNullOrWhiteSpace(txtDiretorio.Text))
                {
                    folderBrowserDialog.SelectedPath = txtDiretorio.Text;
                }

                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    if (!String.IsNullOrWhiteSpace(folderBrowserDialog.SelectedPath))
                    {
                        txtDiretorio.Text = _funcoesController.AjustaPath(folderBrowserDialog.SelectedPath);
                    }
                }
            }
        }

        private void TbsCancelar_Click(object sender, EventArgs e)
        {
            // Id 0 means a new entry, so the prompt says inclusion; otherwise it says alteration.
            string acao = _modelo.Id == 0 ? "inclusão" : "alteração";
            if (_funcoesController.MsgBox($"Deseja cancelar a {acao}?", TipoMensagem.Pergunta))
            {
                Close();
            }
        }

        private void FrmDiretoriosIntegracaoArquivosAdd_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    TbsCancelar_Click(sender, e);
                    break;

                case Keys.Return:
                    // Enter moves focus to the next control instead of submitting.
                    SendKeys.Send("{TAB}");
                    break;
            }

            // Ctrl+G saves and Ctrl+C cancels, matching the underlined letters of the toolbar
            // buttons.
            if (e.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.G:
                        TbsGravar_Click(sender, e);
                        break;
                    case Keys.C:
                        TbsCancelar_Click(sender, e);
                        break;
                }
            }
        }
    }
}
