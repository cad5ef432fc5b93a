// A plain stand-in for ADODB (COM), for this project only.
using System;
using System.Data;
using System.Reflection;

namespace ADODB
{
    /// <summary>
    /// A read-only, forward-moving view over a DataTable: either one the caller passes as the
    /// source, or the rows of an SQL query run on an open <see cref="Connection"/>.
    /// CursorType, CursorLocation and LockType are typed System.Enum because their enum types
    /// (CursorTypeEnum, CursorLocationEnum, LockTypeEnum) are declared in PellaRex.Net's own
    /// src/ADODB/ADODB.cs, which this assembly cannot see. They are kept only: the rows are
    /// always read once into memory.
    /// </summary>
    public class Recordset
    {
        private int _position;

        public Recordset()
        {
            Fields = new RecordsetFields(this);
        }

        /// <summary>The connection used when Open is given none (null or Type.Missing).</summary>
        public object ActiveConnection { get; set; }

        public Enum CursorType { get; set; }

        public Enum CursorLocation { get; set; }

        public Enum LockType { get; set; }

        public Fields Fields { get; }

        /// <summary>True once the current position is past the last row.</summary>
        public bool EOF => Opened.Rows.Count <= _position;

        internal DataTable Table { get; private set; }

        internal DataRow CurrentRow
        {
            get
            {
                if (EOF)
                    throw new InvalidOperationException("There is no current record (EOF).");
                return Table.Rows[_position];
            }
        }

        private DataTable Opened => Table ?? throw new InvalidOperationException("The recordset is closed.");

        /// <summary>
        /// Opens the recordset on Source: a DataTable is read as given; a string is run as SQL on
        /// ActiveConnection (the argument, or else the property), which must be an open
        /// <see cref="Connection"/>. Cursor and lock arguments other than null or Unspecified (-1)
        /// replace the properties, as in ADO; Options is not used.
        /// </summary>
        public void Open(object Source, object ActiveConnection = null, Enum CursorType = null, Enum LockType = null, int Options = -1)
        {
            if (Table != null)
                throw new InvalidOperationException("The recordset is already open.");
            if (ActiveConnection != null && ActiveConnection != Missing.Value)
                this.ActiveConnection = ActiveConnection;
            if (IsSpecified(CursorType))
                this.CursorType = CursorType;
            if (IsSpecified(LockType))
                this.LockType = LockType;

            switch (Source)
            {
                case DataTable table:
                    Table = table;
                    break;
                case string sql:
                    if (!(this.ActiveConnection is Connection connection))
                        throw new InvalidOperationException("An SQL source needs an open ADODB.Connection as ActiveConnection.");
                    Table = connection.Query(sql);
                    break;
                default:
                    throw new ArgumentException("The source must be an SQL string or a DataTable.", nameof(Source));
            }
            _position = 0;
        }

        private static bool IsSpecified(Enum value) => value != null && Convert.ToInt64(value) != -1;

        public void MoveNext()
        {
            if (EOF)
                throw new InvalidOperationException("There is no current record (EOF).");
            _position++;
        }

        public void Close()
        {
            if (Table == null)
                throw new InvalidOperationException("The recordset is closed.");
            Table = null;
            _position = 0;
        }
    }
}
