/*
 * Static helpers for WinForms DataGridView: they build typed columns, fill rows one cell at a
 * time, move and position the selection, read or toggle cell values and sort a column by number.
 * Rows are filled through shared static state: AddTag sets the object for the next row's Tag, then
 * AddRow is called once per column, and AddRowEnd adds the row after the last of those calls. This
 * state is shared by every grid, so one grid's row must be finished before another grid's row is
 * started. AddTotalCount and GridEmPreenchimento compare the expected total with the rows added so
 * far. Most failures are passed to PellaRexNet.Me.Library.TrataErro instead of being thrown.
 */
using PellaRex.Net.Interface;

using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PellaRex.Net.ClassesInternas
{
    class InternalGrid
    {
        /// <summary>
        /// Counts AddRow calls for the row being built; it is reset to 0 only when a new buffer is
        /// created.
        /// </summary>
        static int _idx;
        /// <summary>
        /// Holds the column and value pairs of the row being built; null between rows.
        /// </summary>
        static List<PadraoGrid> _listaInformacao;
        /// <summary>
        /// The object to place in the next finished row's Tag; it is cleared after each row.
        /// </summary>
        static object _objetoFull;
        /// <summary>
        /// The expected number of rows, stored by AddTotalCount and read by GridEmPreenchimento.
        /// </summary>
        private static int _totalCount;

        public static void AddTag(object obj_)
        {
            _objetoFull = obj_;
        }

        /// <summary>
        /// Returns true while the grid's row count differs from the stored total. For example, with
        /// a total of 50 and 30 rows added so far, filling is still in progress.
        /// </summary>
        public static bool GridEmPreenchimento(DataGridView grid_)
        {
            return grid_.Rows.Count != _totalCount ? true : false;
        }

        public static int AddTotalCount(int totalRegistros_)
        {
            _totalCount = totalRegistros_;

            return _totalCount;
        }

        /// <summary>
        /// Buffers one cell value and finishes the row after Columns.Count calls, whatever column
        /// numbers are passed in.
        /// </summary>
        public static void AddRow(DataGridView grid_, int coluna_, Object valor_)
        {
            try
            {
                // A null buffer marks the start of a row. This is the only place where _idx
                // returns to 0.
                if (_listaInformacao == null)
                {
                    _listaInformacao = new List<PadraoGrid>();
                    _idx = 0;
                }

                var informacoes = new PadraoGrid()
                {
                    Coluna = coluna_,
                    Valor = valor_
                };

                _listaInformacao.Add(informacoes);

                // With 3 columns, the calls run with _idx at 0, 1 and 2. The third call adds the
                // row and clears the buffer, and _idx becomes 3, but the next call sees the null
                // buffer and starts again at 0.
                if (_idx == grid_.Columns.Count - 1)
                {
                    AddRowEnd(grid_);
                    _listaInformacao = null;
                }

                _idx++;

            }
            catch (Exception ex)
            {
                PellaRexNet.Me.Library.TrataErro(ex, System.Reflection.MethodBase.GetCurrentMethod());
            }
        }

        private static void AddRowEnd(DataGridView grid_)
        {
            DataGridViewRow row_ = new DataGridViewRow();

            try
            {
                // CreateCells builds one cell per grid column, of the matching cell type, so the
                // buffered column numbers can index into Cells.
                row_.CreateCells(grid_);

                foreach (PadraoGrid informacao in _listaInformacao)
                {
                    // If the same column number was buffered twice, the later value overwrites the
                    // earlier one.
                    row_.Cells[informacao.Coluna].Value = informacao.Valor;
                }

                row_.Tag = _objetoFull;
                grid_.Rows.Add(row_);

                _objetoFull = null;//elimina da memória o objeto

            }
            catch (Exception ex)
            {
                PellaRexNet.Me.Library.TrataErro(ex, System.Reflection.MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// Selects the matching row and its cell in the first visible column. If no row matches, the
        /// selection is unchanged. Id cells go through Convert.ToInt64, where null gives 0.
        /// </summary>
        public static void PosicionaGridPorId(DataGridView grid_, long id_, int colunaId_ = 0)
        {
            try
            {
                // Finds the index of the first visible column, so the selected cell is one the
                // user can see; if no column is visible, i ends equal to Columns.Count.
                int i = 0;
                foreach (DataGridViewColumn col in grid_.Columns)
                {
                    if (grid_.Columns[i].Visible)
                    {
                        break;
                    }
                    i++;
                }

                int linha = 0;
                foreach (DataGridViewRow row in grid_.Rows)
                {
                    // Text that is not a number makes Convert.ToInt64 throw, and the catch below
                    // passes the error to TrataErro.
                    if (Convert.ToInt64(grid_.Rows[linha].Cells[colunaId_].Value) == id_)
                    {
                        grid_.ClearSelection();
                        grid_.Rows[linha].Cells[i].Selected = true;
                        if (grid_.SelectionMode == DataGridViewSelectionMode.FullRowSelect) grid_.Rows[linha].Selected = true; // Mono selects only the cell
                        break;
                    }
                    linha++;
                }

            }
            catch (Exception ex)
            {
                PellaRexNet.Me.Library.TrataErro(ex, System.Reflection.MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// Adds one column of the type chosen by Tipo; Tipo values other than Texto, Marcacao and
        /// Imagem add nothing. Errors are swallowed by the empty catch.
        /// </summary>
        public static void AddHeader(DataGridView grid_, Enums.TipoInfo Tipo, string Descricao, int Tamanho, Enums.Alinhamento alinhamento = Enums.Alinhamento.Left, bool somenteLeitura_ = true)
        {
            try
            {
                switch (Tipo)
                {
                    case Enums.TipoInfo.Texto:
                        {
                            var coluna = new DataGridViewTextBoxColumn();
                            coluna.HeaderText = Descricao;
                            // A Tamanho of 0 hides the column, and FillWeight gets 1 because it
                            // must be greater than 0. Otherwise, in Fill sizing mode, Tamanho 30
                            // and 70 split the width 30 to 70.
                            coluna.FillWeight = Tamanho == 0 ? 1 : Tamanho;
                            coluna.Visible = Tamanho == 0 ? false : true;
                            coluna.ReadOnly = somenteLeitura_;

                            // The same alignment is applied to the header cell and the data cells,
                            // so titles line up with values.
                            switch (alinhamento)
                            {
                                case Enums.Alinhamento.Left:
                                    coluna.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                                    coluna.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                                    break;
                                case Enums.Alinhamento.Center:
                                    coluna.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                                    coluna.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                                    break;
                                case Enums.Alinhamento.Right:
                                    coluna.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                                    coluna.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                    break;
                            }

                            grid_.Columns.Add(coluna);

                            break;
                        }
                    case Enums.TipoInfo.Marcacao:
                        {
                            var coluna = new DataGridViewCheckBoxColumn();
                            coluna.HeaderText = Descricao;
                            coluna.FillWeight = Tamanho == 0 ? 1 : Tamanho;
                            coluna.Visible = Tamanho == 0 ? false : true;
                            coluna.ReadOnly = somenteLeitura_;
                            switch (alinhamento)
                            {
                                case Enums.Alinhamento.Left:
                                    coluna.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                                    coluna.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                                    break;
                                case Enums.Alinhamento.Center:
                                    coluna.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                                    coluna.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                                    break;
                                case Enums.Alinhamento.Right:
                                    coluna.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                                    coluna.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                    break;
                            }
                            grid_.Columns.Add(coluna);

                            break;
                        }
                    case Enums.TipoInfo.Imagem:
                        {
                            var coluna = new DataGridViewImageColumn();
                            coluna.HeaderText = Descricao;
                            coluna.FillWeight = Tamanho == 0 ? 1 : Tamanho;
                            coluna.Visible = Tamanho == 0 ? false : true;
                            coluna.ReadOnly = somenteLeitura_;
                            switch (alinhamento)
                            {
                                case Enums.Alinhamento.Left:
                                    coluna.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                                    coluna.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                                    break;
                                case Enums.Alinhamento.Center:
                                    coluna.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                                    coluna.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                                    break;
                                case Enums.Alinhamento.Right:
                                    coluna.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                                    coluna.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                    break;
                            }
                            grid_.Columns.Add(coluna);

                            break;
                        }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Moves the selection to the first, previous, next or last row, wrapping around at both
        /// ends. It does nothing when no row is selected.
        /// </summary>
        public static void NavegarGrid(DataGridView grid_, Enums.TipoNavegacao operacao, ToolStripLabel nToolbar = null)
        {
            try
            {
                if (grid_.SelectedRows.Count == 0)
                {
                    return;
                }

                int c = grid_.SelectedRows[0].Index;
                if (!grid_.MultiSelect) grid_.ClearSelection(); // Mono keeps the old row selected when another is set
                if (c == -1)
                {
                    c = 0;
                }
                switch (operacao)
                {
                    case Enums.TipoNavegacao.Primeiro:
                        grid_.Rows[0].Selected = true;
                        break;
                    // Going back from row 0 wraps to the last row.
                    case Enums.TipoNavegacao.Anterior:
                        if (c == 0)
                            grid_.Rows[grid_.RowCount - 1].Selected = true;
                        else
                            grid_.Rows[(c - 1)].Selected = true;
                        break;
                    case Enums.TipoNavegacao.Proximo:
                        // Going forward from the last row wraps to row 0. For example, with 5 rows
                        // and row 4 selected, row 0 is chosen.
                        if (c == grid_.RowCount - 1)
                            grid_.Rows[0].Selected = true;
                        else
                            grid_.Rows[(c + 1)].Selected = true;
                        break;
                    case Enums.TipoNavegacao.Ultimo:
                        grid_.Rows[grid_.RowCount - 1].Selected = true;
                        break;
                }

                // Refreshes the position text and scrolls the newly selected row into view.
                ContarRegistroGrid(grid_, nToolbar);
            }
            catch (Exception ex)
            {
                PellaRexNet.Me.Library.TrataErro(ex, System.Reflection.MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// Builds a 1-based "Registro: i de n" text and writes it to the label when one is given.
        /// With 5 rows and index 2 selected, it gives "Registro: 3 de 5".
        /// </summary>
        public static string ContarRegistroGrid(DataGridView grid_, ToolStripLabel nToolbar = null)
        {
            string resultado = "";

            int i = 0;
            try
            {

                i = 0;
                if (grid_.SelectedRows.Count != 0)
                {
                    i = grid_.SelectedRows[0].Index;
                }

                // With rows present but none selected, i becomes 1. With no rows it becomes 1 and
                // is then capped to 0, giving "Registro: 0 de 0".
                i += 1;

                if (i > grid_.RowCount)
                {
                    i = grid_.RowCount;
                }
                // Passing i - 1 turns the position back into a 0-based index; -1 only occurs when
                // there are no rows.
                ScroolBarDataGrid(grid_, i - 1);
            }
            catch
            {
            }

            resultado = "Registro: " + i.ToString() + " de " + grid_.RowCount.ToString();
            if (nToolbar != null)
            {
                nToolbar.Text = resultado;
            }

            return resultado;
        }

        /// <summary>
        /// Scrolls only when the row lies outside the displayed window, so a visible row does not
        /// move.
        /// </summary>
        private static void ScroolBarDataGrid(DataGridView grid_, int rowToShow)
        {
            if (rowToShow == -1)
                return;

            if (rowToShow >= 0 && rowToShow < grid_.RowCount)
            {
                // DisplayedRowCount(false) counts only the rows that are fully shown.
                int totalVisible = grid_.DisplayedRowCount(false);
                int firstDisplayed = grid_.FirstDisplayedScrollingRowIndex;
                if (rowToShow < firstDisplayed)
                {
                    grid_.FirstDisplayedScrollingRowIndex = rowToShow;
                }
                else if (rowToShow >= firstDisplayed + totalVisible)
                {
                    // Makes the row the last one shown. For example, with row 10 first and 8 rows
                    // visible, row 20 gives a first row of 20 - 8 + 1 = 13.
                    grid_.FirstDisplayedScrollingRowIndex = rowToShow - totalVisible + 1;
                }
            }
        }

        /// <summary>
        /// Compares numerically instead of as text, where "10" sorts before "9". Other columns are
        /// left unhandled so the default sort applies. Cells parse as double under the current
        /// culture; an empty or null cell sorts below every number.
        /// </summary>
        public static void OrganizaColunaDecimal(int coluna, DataGridViewSortCompareEventArgs e)
        {
            if (!(e.Column.Index == coluna)) return;

            // Text that is not a number also becomes double.MinValue, so all such cells compare as
            // equal to one another and sort below every number.
            if (!double.TryParse(Convert.ToString(e.CellValue1), out var valor1)) valor1 = double.MinValue;
            if (!double.TryParse(Convert.ToString(e.CellValue2), out var valor2)) valor2 = double.MinValue;
            if (valor1 > valor2)
                e.SortResult = 1;
            else if (valor1 < valor2)
                e.SortResult = -1;
            else
                e.SortResult = 0;

            // Handled tells the grid to use SortResult instead of its own text comparison.
            e.Handled = true;
        }

        /// <summary>
        /// Returns the value from PellaRexNet.Me.Library.RetornoDefaultVariavel&lt;T&gt; when no
        /// row is selected or the cell is null. Otherwise it converts the cell value with
        /// ConvertVariavel&lt;T&gt;.
        /// </summary>
        public static T RecuperaInformacaoGrid<T>(DataGridView grid_, int numeroColuna = 0)
        {
            var resultado = PellaRexNet.Me.Library.RetornoDefaultVariavel<T>();

            int i = RecuperaIndexSelecionado(grid_);

            if (i == -1)
                return resultado;

            if (grid_.Rows[i].Cells[numeroColuna].Value == null)
                return resultado;

            var valor = grid_.Rows[i].Cells[numeroColuna].Value;
            resultado = PellaRexNet.Me.Library.ConvertVariavel<T>(valor);

            return resultado;
        }

        /// <summary>
        /// Returns -1 when there is no current row or no selected row. Otherwise it returns the
        /// index of SelectedRows[0], which need not be the current row.
        /// </summary>
        public static int RecuperaIndexSelecionado(DataGridView grid_)
        {
            int result = -1;

            if (grid_.CurrentRow == null)
                return result;

            //se tiver selecionado
            if ((grid_.CurrentRow.Index > -1) && (grid_.SelectedRows.Count > 0))
                result = grid_.SelectedRows[0].Index;

            return result;
        }

        /// <summary>
        /// Flips the boolean in the given column of the selected row. A null cell reads as false,
        /// so it becomes true.
        /// </summary>
        public static void ChecarColunaGrid(DataGridView grid_, int coluna_)
        {
            try
            {
                int i = RecuperaIndexSelecionado(grid_);

                if (i == -1)
                    return;

                // This index equals coluna_, so the line only checks that the column exists and
                // throws if it does not.
                int col = grid_.Columns[coluna_].Index;
                bool novoValor = !Convert.ToBoolean(grid_.Rows[i].Cells[col].Value);

                //aplico o valor na coluna
                grid_.Rows[i].Cells[coluna_].Value = novoValor;
            }
            catch (Exception ex)
            {
                PellaRexNet.Me.Library.TrataErro(ex, System.Reflection.MethodBase.GetCurrentMethod());
            }

        }

        /// <summary>
        /// Stops at the first row whose cell converts to true. If a conversion throws, the error is
        /// logged and the method returns false.
        /// </summary>
        public static bool PossuiColunaChecada(DataGridView grid_, int coluna_)
        {
            try
            {
                foreach (DataGridViewRow row in grid_.Rows)
                {
                    if (Convert.ToBoolean(row.Cells[coluna_].Value))
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                PellaRexNet.Me.Library.TrataErro(ex, System.Reflection.MethodBase.GetCurrentMethod());
            }

            return false;
        }

        public static void ChecarTodosRegistrosColuna(DataGridView grid_, int coluna_, bool valor_)
        {
            // Returns early on an empty grid, so nothing is looped over and no column index is
            // checked.
            if (grid_.Columns.Count == 0 || grid_.Rows.Count == 0)
                return;

            try
            {
                foreach (DataGridViewRow row in grid_.Rows)
                {
                    row.Cells[coluna_].Value = valor_;
                }
            }
            catch (Exception ex)
            {
                PellaRexNet.Me.Library.TrataErro(ex, System.Reflection.MethodBase.GetCurrentMethod());
            }

        }
    }
}
