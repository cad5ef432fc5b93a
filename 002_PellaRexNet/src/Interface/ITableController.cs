/*
 * Declares a table builder: Add and Salvar insert values, CreateAdd and CreateAddIndex describe
 * columns and indexes, and CreateFinaliza returns a string.
 */
using PellaRex.Net.Controller;
using PellaRex.Net.Modelos;

namespace PellaRex.Net.Interface
{
    public interface ITableController
    {
         void Add(string nomeCampo_, object valor_);
         Modelos.hExecucao Salvar();
         string RecuperaNomeTabela();
         void DroparTabela(string tabela = null);
         void CreateAddIndex(string nomeCampo_, Enums.TipoIndice tipoIndice_ = Enums.TipoIndice.index_, string nomeIndex_ = null, string nomeTabela_ = null);
         /// <summary>
         /// tamanhoCampo_ defaults to -1 and tipoIndice_ to nenhum_.
         /// </summary>
         void CreateAdd(string nomeCampo_, Enums.TipoDadoTemp tipoCampo_, decimal tamanhoCampo_ = -1, Enums.TipoIndice tipoIndice_ = Enums.TipoIndice.nenhum_);
         /// <summary>
         /// tabela_ is optional, as in DroparTabela and CreateAddIndex.
         /// </summary>
         string CreateFinaliza(string tabela_ = null);
         void Clear();
    }

}
