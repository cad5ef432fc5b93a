// A plain stand-in for ADODB (COM), for this project only.
using System;
using System.Data;
using System.Data.Odbc;
using Microsoft.Win32;

namespace ADODB
{
    /// <summary>
    /// An ADO connection carried out over ODBC (System.Data.Odbc), so it needs an ODBC driver
    /// manager (unixODBC here) and the named DSN or driver on the machine; without them Open throws.
    /// </summary>
    public class Connection
    {
        private const string OdbcIni = @"SOFTWARE\ODBC\ODBC.INI\";

        private OdbcConnection _odbc;

        public string ConnectionString { get; set; } = "";

        /// <summary>The OLE DB provider name. ODBC has no providers, so it is kept only.</summary>
        public string Provider { get; set; } = "";

        /// <summary>
        /// Opens the connection. As in ADO, a connection string without any "key=value" part is
        /// taken as a DSN name. UserID and Password, when given, override UID and PWD.
        /// Options (such as asynchronous connect) are not used.
        /// </summary>
        public void Open(string ConnectionString = "", string UserID = "", string Password = "", int Options = (int)ConnectOptionEnum.adConnectUnspecified)
        {
            if (_odbc != null)
                throw new InvalidOperationException("The connection is already open.");
            if (!string.IsNullOrEmpty(ConnectionString))
                this.ConnectionString = ConnectionString;

            string text = this.ConnectionString ?? "";
            var builder = new OdbcConnectionStringBuilder(text.Contains("=") ? text : "DSN=" + text);
            builder.Remove("Provider");
            // As Windows' driver manager, from (Mono's) registry: a DSN from its key under ODBC.INI
            // (the user's, else the machine's), a driver's library from its key under ODBCINST.INI.
            using (var dsn = Registry.CurrentUser.OpenSubKey(OdbcIni + builder.Dsn) ?? Registry.LocalMachine.OpenSubKey(OdbcIni + builder.Dsn))
                if (builder.Dsn != "" && dsn != null)
                {
                    builder.Remove("DSN");
                    foreach (string nome in new[] { "Driver", "Server", "Port", "Database", "Uid" })
                        if (Convert.ToString(dsn.GetValue(nome)) is string valor && valor != "")
                            builder[nome] = valor;
                }
            using (var driver = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ODBC\ODBCINST.INI\" + builder.Driver.Trim('{', '}')))
                if (builder.Driver != "" && driver?.GetValue("Driver") is string biblioteca)
                    builder.Driver = biblioteca;
            if (!string.IsNullOrEmpty(UserID))
                builder["UID"] = UserID;
            if (!string.IsNullOrEmpty(Password))
                builder["PWD"] = Password;

            var odbc = new OdbcConnection(builder.ConnectionString);
            odbc.Open();
            _odbc = odbc;
        }

        public void Close()
        {
            _odbc?.Dispose();
            _odbc = null;
        }

        /// <summary>Runs a query and returns all its rows.</summary>
        internal DataTable Query(string sql)
        {
            if (_odbc == null)
                throw new InvalidOperationException("The connection is closed.");
            var table = new DataTable();
            using (var command = new OdbcCommand(sql, _odbc))
            using (var adapter = new OdbcDataAdapter(command))
                adapter.Fill(table);
            return table;
        }
    }
}
