using System.Windows.Forms;
using PellaRex.Net.ClassesInternas;
using static PellaRex.Net.Enums;

namespace PellaRex.Net
{
    /// <summary>
    /// Wraps one DataGridView so each call reaches the static InternalGrid helpers without the
    /// caller passing the grid again.
    /// </summary>
    public class LibraryGrid
    {
        private readonly DataGridView _grid;

        public LibraryGrid(DataGridView grid_)
        {
            _grid = grid_;
        }

        /// <summary>
        ///     Faz a adição das linhas para o Grid. Não é necessário usar o Grid.Rows.Add.
        /// </summary>
        /// <param name="coluna_">Índice da coluna, 0 é o primeiro item da coluna</param>
        /// <param name="valor_">Valor que vai ser preenchido dentro da coluna. Não é necessário conversão de tipos.</param>
        public void AddRow(int coluna_, object valor_)
        {
            // The cast to dynamic makes the InternalGrid.AddRow overload be chosen at run time
            // from the value's real type, not from object. That is why callers need no conversion.
            InternalGrid.AddRow(_grid, coluna_, (dynamic)valor_);
        }

        public bool GridEmPreenchimento()
        {
            return InternalGrid.GridEmPreenchimento(_grid);
        }

        public int AddTotalCount(int totalRegistros_)
        {
            return InternalGrid.AddTotalCount(totalRegistros_);
        }

        /// <summary>
        ///     Preparar as colunas e também adicionar os cabeçalhos.
        /// </summary>
        public void AddHeader(TipoInfo tipoColuna_, string descricao_, int tamanhoColuna_,
            Alinhamento alinhamento_ = Alinhamento.Left, bool somenteLeitura_ = true)
        {
            InternalGrid.AddHeader(_grid, tipoColuna_, descricao_, tamanhoColuna_, alinhamento_, somenteLeitura_);
        }


        /// <summary>
        ///     Navegar pelo Grid. Deve passar um toolstrip que tenha os seguintes nomes,
        ///     t_cont, t_pri, t_ant, t_prox, t_ultimo
        ///     Ou apenas passar null, neste caso só será navegado, sem alteração de nada no Label
        /// </summary>
        /// <param name="operacao">Operação que se deve executar</param>
        /// <param name="nToolbar">ToolsSrip que contem os parametros da label para link</param>
        public void NavegarGrid(TipoNavegacao operacao, ToolStripLabel nToolbar = null)
        {
            InternalGrid.NavegarGrid(_grid, operacao, nToolbar);
        }


        /// <summary>
        ///     Contar os registros do Grid.
        ///     OBS: Por favor, utilizar na toolstrip que faz a navegação. Pois ele faz a navegação dela com base neste valor.
        /// </summary>
        /// <param name="nToolbar">ToolStrip que contem o campo totalizador</param>
        public string ContarRegistroGrid(ToolStripLabel nToolbar = null)
        {
            return InternalGrid.ContarRegistroGrid(_grid, nToolbar);
        }

        /// <summary>
        ///     Recupera o index do grid correspondente a linha que está selecionada.
        /// </summary>
        public int RecuperaIndexSelecionado()
        {
            return InternalGrid.RecuperaIndexSelecionado(_grid);
        }

        /// <summary>
        ///     faz a checkagem da coluna que está como somenteLeitura false/true
        /// </summary>
        public void ChecarColunaGrid(int coluna_)
        {
            InternalGrid.ChecarColunaGrid(_grid, coluna_);
        }

        public T RecuperaInformacaoGrid<T>(int numeroColuna_)
        {
            return InternalGrid.RecuperaInformacaoGrid<T>(_grid, numeroColuna_);
        }

        public bool PossuiColunaChecada(int numeroColuna_)
        {
            return InternalGrid.PossuiColunaChecada(_grid, numeroColuna_);
        }

        public void AddTag(object obj_)
        {
            InternalGrid.AddTag(obj_);
        }

        /// <summary>
        ///     Adiciona a todos os registros a flag de selecionado.
        /// </summary>
        public void ChecarTodosRegistrosColuna(int coluna_, bool valor_)
        {
            InternalGrid.ChecarTodosRegistrosColuna(_grid, coluna_, valor_);
        }

        public void OrganizaColunaDecimal(int coluna, DataGridViewSortCompareEventArgs e)
        {
            InternalGrid.OrganizaColunaDecimal(coluna, e);
        }

        /// <summary>
        /// This works on the grid passed in, not on the grid held by this wrapper. The id column
        /// defaults to the first column, index 0.
        /// </summary>
        public void PosicionaGridPorId(DataGridView grid_, long id_, int colunaId_ = 0)
        {
            InternalGrid.PosicionaGridPorId(grid_, id_, colunaId_);
        }
    }
}
