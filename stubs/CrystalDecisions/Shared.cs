// Plain stand-in for the Crystal Reports runtime, for this project only. It holds just the types
// and members PellaRex.Net calls; nothing is rendered.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CrystalDecisions.Shared
{
    public enum SortDirection
    {
        AscendingOrder,
        DescendingOrder
    }

    /// <summary>Only the names are kept; every format is written as the same plain text.</summary>
    public enum ExportFormatType
    {
        PortableDocFormat,
        Text,
        Excel,
        ExcelWorkbook,
        EditableRTF,
        CharacterSeparatedValues,
        WordForWindows,
        Xml,
        HTML40
    }

    public enum FieldValueType
    {
        StringField,
        Int8sField,
        Int8uField,
        Int16sField,
        Int16uField,
        Int32sField,
        Int32uField,
        NumberField,
        CurrencyField,
        BooleanField,
        DateField,
        TimeField,
        DateTimeField
    }

    public interface IConnectionInfo
    {
        void SetLogon(string user, string password);
        void SetConnection(string server, string database, bool integratedSecurity);
    }

    public class ConnectionInfo : IConnectionInfo
    {
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }
        public bool AllowCustomConnection { get; set; }

        public void SetLogon(string user, string password)
        {
            UserID = user;
            Password = password;
        }

        public void SetConnection(string server, string database, bool integratedSecurity)
        {
            ServerName = server;
            DatabaseName = database;
        }

        /// <summary>The text the exports show; the password is never written.</summary>
        public override string ToString() =>
            $"server={ServerName}; database={DatabaseName}; user={UserID}";
    }

    public class TableLogOnInfo
    {
        public ConnectionInfo ConnectionInfo { get; set; } = new ConnectionInfo();
        public string TableName { get; set; }
    }

    /// <summary>
    /// Read-only list with lookup by position and by name (names compared ignoring case).
    /// </summary>
    public class NamedCollection<T> : ReadOnlyCollection<T>
    {
        private readonly Func<T, string> _nameOf;

        internal NamedCollection(Func<T, string> nameOf) : base(new List<T>())
        {
            _nameOf = nameOf;
        }

        internal void Add(T item) => Items.Add(item);

        public T this[string name]
        {
            get
            {
                foreach (T item in this)
                {
                    if (string.Equals(_nameOf(item), name, StringComparison.OrdinalIgnoreCase))
                        return item;
                }
                throw new ArgumentException($"No item named '{name}' in the report.", nameof(name));
            }
        }
    }
}
