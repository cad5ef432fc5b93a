/*
 * Declares helpers that wrap one DataGridView: set-up, headers, rows and tags, navigation, reading
 * cells, positioning by id and checkbox columns. The grid is given through Setup and read back
 * through UseGrid.
 */
using System.Windows.Forms;

namespace PellaRex.Net.Interface
{
    public interface IGridController
    {
        /// <summary>
        /// The grid is passed by ref, so the implementation can replace the caller's variable.
        /// </summary>
        void Setup(ref DataGridView grid);
        void NavegarGrid(Enums.TipoNavegacao operacao, ToolStripLabel nToolbar = null);
        string ContarRegistroGrid(ToolStripLabel nToolbar = null);
        /// <summary>
        /// Generic readers return a cell as T: RecuperaCelulaGrid reads a given column of a given
        /// row, and RecuperaInformacaoGrid reads a column, by default 0.
        /// </summary>
        T RecuperaCelulaGrid<T>(int coluna, DataGridViewRow row);
        void AddHeader(Enums.TipoInfo Tipo, string Descricao, float Tamanho, Enums.Alinhamento alinhamento = Enums.Alinhamento.Left, bool somenteLeitura_ = true, bool deixarUsuarioRedimensionarColuna = true);
        T RecuperaInformacaoGrid<T>(int numeroColuna = 0);  //retorna a informação do primeiro campo ID
        int RecuperaIndexSelecionado();
        /// <summary>
        /// colunaId defaults to 0, the same column RecuperaInformacaoGrid reads by default.
        /// </summary>
        void PosicionaGridPorId(long id, int colunaId = 0);
        void ChecarColunaGrid(int coluna);
        void ChecarTodosRegistrosColuna(int coluna_, bool valor_);
        bool PossuiColunaChecada(int coluna_);
        void AddRow(int coluna_, object valor_);
        int AddTotalCount(int totalRegistros_);
        bool GridEmPreenchimento();
        void AddTag(object obj_);
        void OrganizaColunaDecimal(int coluna, DataGridViewSortCompareEventArgs e);
        DataGridView UseGrid { get; }
    }
}
