// A plain stand-in for ADODB (COM), for this project only.
using System;
using System.Data;

namespace ADODB
{
    /// <summary>
    /// The columns of a <see cref="Recordset"/>'s current row. Unlike ADO there is no Field
    /// object: the indexer returns the value itself (DBNull.Value for SQL NULL).
    /// </summary>
    public interface Fields
    {
        /// <summary>Number of columns; 0 while the recordset is closed.</summary>
        int Count { get; }

        /// <summary>Value of a column of the current row, by name (string) or position (int).</summary>
        object this[object Index] { get; }
    }

    internal sealed class RecordsetFields : Fields
    {
        private readonly Recordset _recordset;

        public RecordsetFields(Recordset recordset)
        {
            _recordset = recordset;
        }

        public int Count => _recordset.Table?.Columns.Count ?? 0;

        public object this[object Index]
        {
            get
            {
                DataRow row = _recordset.CurrentRow;
                switch (Index)
                {
                    case string name:
                        if (!row.Table.Columns.Contains(name))
                            throw new IndexOutOfRangeException($"No column named '{name}'.");
                        return row[name];
                    case int position:
                        return row[position];
                    default:
                        throw new ArgumentException("A field is chosen by name (string) or position (int).", nameof(Index));
                }
            }
        }
    }
}
