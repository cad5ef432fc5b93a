/*
 * Builds a selection model from a table name, id and description columns and options, shows the
 * data selection form modally over it, and returns that model once the dialog closes.
 */
using Linear.Controles.Net.Forms;
using Linear.Controles.Net.Models;
using System;

namespace Linear.Controles.Net
{
  public class Funcoes
  {
    public static MSelecaoDados PesquisaDadosForm(string tabela, string campoId, string campoDescricao, string criterioQuery = null, string itensSelecionados = null, Boolean somenteLeitura = false, Boolean multiSelecao = true)
    {
      MSelecaoDados modelo = new MSelecaoDados()
      {
        Tabela = tabela,
        CampoCodigo = campoId,
        CampoDescricao = campoDescricao,
        CriterioQuery = criterioQuery,
        ItensSelecionados = itensSelecionados,
        SomenteLeitura = somenteLeitura,
        Checado = false,
        MultiSelecao = multiSelecao
      };

      using (var tela = new FrmSelecaodeDados(modelo))
      {
        tela.ShowDialog();
        // The model is returned after ShowDialog ends and before the form is disposed. It is the
        // same instance given to the form, so whatever the form set on it reaches the caller.
        // Checado starts as false.
        return modelo;
      }
    }
  }
}
