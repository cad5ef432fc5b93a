/*
 * Wraps a WinForms DataGridView so a form can build its columns, fill rows cell by cell, move and
 * show the selection, and read or toggle cell values. Setup must run first, because every other
 * method works on the grid it stores. AddHeader fixes the column count, and AddRow depends on it:
 * values are buffered until one per column has arrived, then AddRowEnd turns them into a single
 * row carrying the tag from AddTag. NavegarGrid moves the selection and then calls
 * ContarRegistroGrid, which updates the position label and scrolls the row into view. Errors are
 * mostly handed to the library's TrataErro rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using PellaRex.Net.ClassesInternas;
using PellaRex.Net.Interface;

namespace PellaRex.Net.Controller
{
    public class GridController : IGridController
    {
        /// <summary>
        /// Set only by Setup; every method dereferences it, so calling anything before Setup fails.
        /// </summary>
        private DataGridView _grid;

        /// <summary>
        /// Each GridController keeps its own row buffer, column counter, pending tag and expected
        /// total, so two grids on one form fill and check apart.
        /// </summary>
        private int _idx;
        /// <summary>
        /// Values for the row being built; null between rows, so the next AddRow knows to start a
        /// new buffer and reset the counter.
        /// </summary>
        private List<PadraoGrid> _listaInformacao;
        /// <summary>
        /// Tag for the next completed row; cleared once that row is added, so a tag never carries
        /// over to a later row.
        /// </summary>
        private Object _objetoFull;
        /// <summary>
        /// Row count the caller expects once filling ends; starts at 0 until AddTotalCount is
        /// called.
        /// </summary>
        private int _totalCount;

        /// <summary>
        /// Keeps the reference the caller passes; nothing here replaces it later.
        /// </summary>
        public void Setup(ref DataGridView grid)
        {
            _grid = grid;
        }

        public DataGridView UseGrid => _grid;

        /// <summary>
        /// Moves the single selected row, wrapping at both ends, then refreshes the position text
        /// and scrolls to the new row.
        /// </summary>
        public void NavegarGrid(Enums.TipoNavegacao operacao, ToolStripLabel nToolbar = null)
        {
            try
            {
                // With no selected row there is no position to move from, so the call does
                // nothing.
                if (_grid.SelectedRows.Count == 0)
                    return;

                var registroAtual = _grid.SelectedRows[0].Index;
                _grid.ClearSelection(); // the selection moves: a multi-selection grid (and Mono, always) keeps the old row selected

                if (registroAtual == -1)
                    registroAtual = 0;

                switch (operacao)
                {
                    case Enums.TipoNavegacao.Primeiro:
                        _grid.Rows[0].Selected = true;
                        break;
                    case Enums.TipoNavegacao.Anterior:
                        // Wraps backwards: from row 0 of 10 rows, Anterior selects row 9.
                        if (registroAtual == 0)
                            _grid.Rows[_grid.RowCount - 1].Selected = true;
                        else
                            _grid.Rows[registroAtual - 1].Selected = true;
                        break;
                    case Enums.TipoNavegacao.Proximo:
                        // Wraps forwards: from row 9 of 10 rows, Proximo selects row 0.
                        if (registroAtual == (_grid.RowCount - 1))
                            _grid.Rows[0].Selected = true;
                        else
                            _grid.Rows[registroAtual + 1].Selected = true;
                        break;
                    case Enums.TipoNavegacao.Ultimo:
                        _grid.Rows[_grid.RowCount - 1].Selected = true;
                        break;
                }

                // Runs only after the new row is selected, so the label and scroll follow the new
                // position.
                ContarRegistroGrid(nToolbar);
            }
            catch (Exception ex)
            {
                PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "", true, true, null);
            }
        }

        /// <summary>
        /// Converts the given cell of a caller-supplied row; an empty (null) cell yields default(T)
        /// without calling ConvertVariavel.
        /// </summary>
        public T RecuperaCelulaGrid<T>(int coluna, DataGridViewRow row)
        {
            dynamic retorno = default(T);

            if (row.Cells[coluna].Value != null)
                retorno = PellaRexNet.Me.Library.ConvertVariavel<T>(row.Cells[coluna].Value);

            return retorno;
        }

        /// <summary>
        /// Builds the one-based position text and scrolls the selected row into view. Example: row
        /// index 4 selected in 10 rows gives "Registro: 5 de 10". With no selection it reports 1,
        /// or 0 on an empty grid.
        /// </summary>
        public string ContarRegistroGrid(ToolStripLabel nToolbar = null)
        {
            var retorno = string.Empty;
            var registro = 0;

            try
            {
                registro = 0;

                if (_grid.SelectedRows.Count != 0)
                    registro = _grid.SelectedRows[0].Index;

                // Turns the zero-based index into the one-based number shown to the user.
                registro++;

                // Clamps to the row count, so an empty grid shows "0 de 0" instead of "1 de 0".
                if (registro > _grid.RowCount)
                    registro = _grid.RowCount;

                // Back to zero-based for scrolling; on an empty grid this passes -1, which
                // ScroolBarDataGrid ignores.
                ScroolBarDataGrid(registro - 1);
            }
            catch
            {
            }

            // Built outside the try, so the text is still returned and shown even if counting or
            // scrolling threw.
            retorno = string.Format("Registro: {0} de {1}", registro, _grid.RowCount);
            if (nToolbar != null) nToolbar.Text = retorno;

            return retorno;
        }

        /// <summary>
        /// Scrolls only when the row lies outside the visible window, moving it just far enough to
        /// show it.
        /// </summary>
        private void ScroolBarDataGrid(int rowToShow)
        {
            if (rowToShow == -1)
                return;

            if (rowToShow >= 0 && rowToShow < _grid.RowCount)
            {
                var linhasVisiveis = _grid.DisplayedRowCount(false);
                var firstRow = _grid.FirstDisplayedScrollingRowIndex;

                // Above the window the row becomes the top one; below it, it becomes the bottom
                // one. Example: first displayed row 10 with 5 fully visible rows and rowToShow 17
                // sets the first displayed row to 13, so rows 13 to 17 are on screen.
                if (rowToShow < firstRow)
                    _grid.FirstDisplayedScrollingRowIndex = rowToShow;
                else if (rowToShow >= firstRow + linhasVisiveis)
                    _grid.FirstDisplayedScrollingRowIndex = rowToShow - linhasVisiveis + 1;
            }
        }

        /// <summary>
        /// Appends one column per call, so column indexes follow call order, and AddRow's row
        /// length follows the number of calls. A Tamanho of 0 adds a hidden column with fill weight
        /// 1; any other value is used as its fill weight.
        /// </summary>
        public void AddHeader(Enums.TipoInfo Tipo, string Descricao, float Tamanho, Enums.Alinhamento alinhamento = Enums.Alinhamento.Left,
            Boolean somenteLeitura_ = true, bool deixarUsuarioRedimensionarColuna = true)
        {
            try
            {
                // Only text, check box and image columns are built; any other TipoInfo value adds
                // nothing.
                switch (Tipo)
                {
                    case Enums.TipoInfo.Texto:
                    {
                        var txt = new DataGridViewTextBoxColumn
                        {
                            HeaderText = Descricao,
                            FillWeight = Tamanho == 0 ? 1 : Tamanho,
                            Visible = (Tamanho == 0) ? false : true,
                            ReadOnly = somenteLeitura_,
                            Resizable = deixarUsuarioRedimensionarColuna ? DataGridViewTriState.True : DataGridViewTriState.False,
                        };

                        // Header and cells get the same alignment, so the title lines up with the
                        // values below it.
                        switch (alinhamento)
                        {
                            case Enums.Alinhamento.Left:
                                txt.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                                txt.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                                break;

                            case Enums.Alinhamento.Center:
                                txt.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                                txt.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                                break;

                            case Enums.Alinhamento.Right:
                                txt.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                                txt.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                break;
                        }

                        _grid.Columns.Add(txt);
                        break;
                    }

                    case Enums.TipoInfo.Marcacao:
                    {
                        var check = new DataGridViewCheckBoxColumn()
                        {
                            HeaderText = Descricao,
                            FillWeight = Tamanho == 0 ? 1 : Tamanho,
                            Visible = (Tamanho == 0) ? false : true,
                            ReadOnly = somenteLeitura_,
                            Resizable = deixarUsuarioRedimensionarColuna ? DataGridViewTriState.True : DataGridViewTriState.False
                        };

                        switch (alinhamento)
                        {
                            case Enums.Alinhamento.Left:
                                check.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                                check.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                                break;

                            case Enums.Alinhamento.Center:
                                check.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                                check.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                                break;

                            case Enums.Alinhamento.Right:
                                check.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                                check.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                break;
                        }

                        _grid.Columns.Add(check);
                        break;
                    }
                    case Enums.TipoInfo.Imagem:
                    {
                        var images_ = new DataGridViewImageColumn
                        {
                            HeaderText = Descricao,
                            FillWeight = Tamanho == 0 ? 1 : Tamanho,
                            Visible = (Tamanho == 0) ? false : true,
                            ReadOnly = somenteLeitura_,
                            Resizable = deixarUsuarioRedimensionarColuna ? DataGridViewTriState.True : DataGridViewTriState.False
                        };

                        switch (alinhamento)
                        {
                            case Enums.Alinhamento.Left:
                                images_.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                                images_.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                                break;

                            case Enums.Alinhamento.Center:
                                images_.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                                images_.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                                break;

                            case Enums.Alinhamento.Right:
                                images_.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                                images_.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                break;
                        }

                        _grid.Columns.Add(images_);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "", true, true, null);
            }
        }

        /// <summary>
        /// Reads one column of the selected row as T; with no selected row, or an empty cell, it
        /// returns RetornoDefaultVariavel's value for T.
        /// </summary>
        public T RecuperaInformacaoGrid<T>(int numeroColuna = 0)
        {
            object retorno = PellaRexNet.Me.Library.RetornoDefaultVariavel<T>();

            int iIndex = RecuperaIndexSelecionado();

            if (iIndex == -1)
                return (T)retorno;

            if (_grid.Rows[iIndex].Cells[numeroColuna].Value != null)
            {
                retorno = PellaRexNet.Me.Library.ConvertVariavel<T>(_grid.Rows[iIndex].Cells[numeroColuna].Value);
            }

            return (T)retorno;
        }

        /// <summary>
        /// Returns the first selected row's index, but only while the grid also has a current row;
        /// otherwise -1, which callers here treat as "nothing selected".
        /// </summary>
        public int RecuperaIndexSelecionado()
        {
            var retorno = -1;

            if (_grid.CurrentRow == null)
                return retorno;

            if (_grid.CurrentRow.Index > -1 && _grid.SelectedRows.Count > 0)
                retorno = _grid.SelectedRows[0].Index;
            
            return retorno;
        }

        /// <summary>
        /// Selects the first row whose id column equals id, selecting its cell in the first visible
        /// column. Convert.ToInt64 turns an empty cell into 0, so an id of 0 also matches rows with
        /// no id. With no match the selection is left as it was.
        /// </summary>
        public void PosicionaGridPorId(long id, int colunaId = 0)
        {
            var contador = 0;

            try
            {
                var index_ = 0;
                
                // Counts leading hidden columns: with columns 0 and 1 hidden and 2 visible,
                // contador ends at 2.
                for (index_ = 0; index_ < _grid.Columns.Count; index_++)
                {
                    if (_grid.Columns[contador].Visible)
                        break;

                    contador++;
                }

                for (index_= 0; index_ < _grid.Rows.Count; index_++)
                {
                    if (Convert.ToInt64(_grid.Rows[index_].Cells[colunaId].Value) == id)
                    {
                        // Cleared first so only the found row remains selected.
                        _grid.ClearSelection();
                        _grid.Rows[index_].Cells[contador].Selected = true;
                        if (_grid.SelectionMode == DataGridViewSelectionMode.FullRowSelect) _grid.Rows[index_].Selected = true; // Mono selects only the cell
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "", true, true, null);
            }
        }
        
        /// <summary>
        /// Flips a check cell in the selected row; an empty cell converts to false, so its first
        /// toggle sets true.
        /// </summary>
        public void ChecarColunaGrid(int coluna)
        {
            try
            {
                var index_ = RecuperaIndexSelecionado();
                if (index_ == -1) return;

                _grid.Rows[index_].Cells[coluna].Value = !Convert.ToBoolean(_grid.Rows[index_].Cells[coluna].Value);
            }
            catch (Exception ex)
            {
                PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "", true, true, null);
            }
        }

        /// <summary>
        /// Deve ser chamado antes do AddRow()
        /// </summary>
        public void AddTag(object obj_)
        {
            _objetoFull = obj_;
        }

        /// <summary>
        /// True while the row count differs from the expected total; before AddTotalCount, an empty
        /// grid reports false and any filled grid reports true.
        /// </summary>
        public bool GridEmPreenchimento()
        {
            return _grid.Rows.Count != _totalCount;
        }

        /// <summary>
        /// Retorna a mesma informação passada
        /// </summary>
        public int AddTotalCount(int totalRegistros_)
        {
            _totalCount = totalRegistros_;
            return _totalCount;
        }

        /// <summary>
        /// Buffers one value; the number of calls, not coluna_, decides when a row ends. With 3
        /// columns the calls see _idx 0, 1 and 2, and the third one adds the row. Repeating a
        /// column index overwrites the earlier value in that row.
        /// </summary>
        public void AddRow(int coluna_, object valor_)
        {
            try
            {
                if (_listaInformacao == null)
                {
                    _listaInformacao = new List<PadraoGrid>();
                    _idx = 0;
                }

                var info = new PadraoGrid
                {
                    Coluna = coluna_,
                    Valor = valor_
                };

                _listaInformacao.Add(info);

                // After the row is added the buffer is nulled, so the next call starts a fresh row
                // and resets _idx to 0.
                if (_idx == _grid.Columns.Count - 1)
                {
                    AddRowEnd();
                    _listaInformacao = null;
                }

                _idx++;
            }
            catch (Exception ex)
            {
                PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "", true, true, null);
            }
        }

        /// <summary>
        /// Cells come from the grid's own column template, so each buffered column index must exist
        /// in it; columns with no buffered value stay empty.
        /// </summary>
        private void AddRowEnd()
        {
            var row_ = new DataGridViewRow();

            try
            {
                row_.CreateCells(_grid);

                foreach (var addInfo in _listaInformacao)
                {
                    row_.Cells[addInfo.Coluna].Value = addInfo.Valor;
                }

                // Attaches the pending AddTag object, or null when none was set for this row.
                row_.Tag = _objetoFull;
                _grid.Rows.Add(row_);
                _objetoFull = null;
            }
            catch (Exception ex)
            {
                PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "", true, true, null);
            }
        }

        /// <summary>
        /// Stops at the first checked row; empty cells count as unchecked. If a read throws, the
        /// error goes to TrataErro and false is returned unless a checked row was already found.
        /// </summary>
        public bool PossuiColunaChecada(int coluna_)
        {
            var possui_ = false;

            try
            {
                foreach (DataGridViewRow row_ in _grid.Rows)
                {
                    if (Convert.ToBoolean(row_.Cells[coluna_].Value))
                    {
                        possui_ = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "", true, true, null);
            }

            return possui_;
        }

        /// <summary>
        /// Sets every row's cell in the column to the same value; an empty grid, or one with no
        /// columns, is left untouched.
        /// </summary>
        public void ChecarTodosRegistrosColuna(int coluna_, bool valor_)
        {
            if (_grid.Columns.Count == 0 || _grid.Rows.Count == 0)
                return;

            try
            {
                foreach (DataGridViewRow row in _grid.Rows)
                {
                    row.Cells[coluna_].Value = valor_;
                }
            }
            catch (Exception ex)
            {
                PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "", true, true, null);
            }
        }

        /// <summary>
        /// Meant for the grid's SortCompare handler: the event args are passed through unchanged,
        /// together with the column to compare.
        /// </summary>
        public void OrganizaColunaDecimal(int coluna, DataGridViewSortCompareEventArgs e)
        {
            // The same numeric comparison as LibraryGrid's; other columns are left to the default sort.
            InternalGrid.OrganizaColunaDecimal(coluna, e);
        }
    }
}
