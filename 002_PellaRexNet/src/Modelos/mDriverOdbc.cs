/*
 * Lists the MySQL ODBC drivers this code knows about, with the install path of each, read from the
 * registry under ODBCINST.INI in HKEY_LOCAL_MACHINE. ListaDriverOdbc builds the list on first
 * access and caches it in a static field, and RecuperaDriver picks an entry by version. A driver
 * that is not installed keeps a null PathDriver.
 */
using System.Linq;
using Microsoft.Win32;
using System.Collections.Generic;
using PellaRex.Net.Modelos;

namespace PellaRex.Net.Modelos
{
    public class mDriverOdbc
    {
        public const string PathBaseDriverOdbc32 = "Software\\ODBC\\ODBCINST.INI\\";

        public const string PathBaseDriverOdbc64 = "Software\\Wow6432Node\\ODBC\\ODBCINST.INI\\";

        /// <summary>
        /// Filled on the first read of ListaDriverOdbc and never rebuilt, so a driver installed
        /// later in the same process does not show up.
        /// </summary>
        private static List<mDriverOdbc> _listaDriver = null;

        /// <summary>
        /// Picks the Wow6432Node path when Is64Bit is true. Returns null when the driver's key does
        /// not exist or has no "Driver" value; otherwise returns that value.
        /// </summary>
        private static string RecuperaLocalDriver(string chave_)
        {
            string pathBase;
            // On 64-bit Windows, Wow6432Node is the 32-bit view of the registry.
            if (!PellaRexNet.Me.Library.Is64Bit())
                pathBase = mDriverOdbc.PathBaseDriverOdbc32 + chave_;
            else
                pathBase = mDriverOdbc.PathBaseDriverOdbc64 + chave_;

            using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(pathBase))
            {
                if (registryKey == null) return null;

                return registryKey.GetValue("Driver")?.ToString();
            }
        }

        #region Props
        public static List<mDriverOdbc> ListaDriverOdbc
        {
            get
            {
                if (_listaDriver == null)
                {
                    _listaDriver = new List<mDriverOdbc>();

                    string nomeDriver3_51 = "MySQL ODBC 3.51 Driver";
                    string nomeDriver5_1 = "MySQL ODBC 5.1 Driver";
                    string nomeDriver8 = "MySQL ODBC 8.0 ANSI Driver";
                    // Entry zero is a placeholder with Versao -1 and the text "null" as name and
                    // path, so RecuperaDriver() with no argument returns it.
                    _listaDriver.Add(new mDriverOdbc() { Versao = -1, Name = "null", PathDriver = "null" });

                    // Each version gets an entry even when RecuperaLocalDriver returns null, which
                    // gives four entries with Versao -1, 3, 5 and 8.
                    string path = RecuperaLocalDriver(nomeDriver3_51);
                    _listaDriver.Add(new mDriverOdbc() { Versao = 3, Name = nomeDriver3_51, PathDriver = path });

                     path = RecuperaLocalDriver(nomeDriver5_1);
                    _listaDriver.Add(new mDriverOdbc() { Versao = 5, Name = nomeDriver5_1, PathDriver = path });

                    path = RecuperaLocalDriver(nomeDriver8);
                    _listaDriver.Add(new mDriverOdbc() { Versao = 8, Name = nomeDriver8, PathDriver = path });
                }

                return _listaDriver;
            }
        }

        public int Versao { get; set; }
        public string Name { get; set; }
        public string PathDriver { get; set; }
        #endregion

        #region Metodos Publicos
        /// <summary>
        /// First() throws InvalidOperationException for a version that is not in the list, for
        /// example RecuperaDriver(6); RecuperaDriver(5) returns the 5.1 entry.
        /// </summary>
        public static mDriverOdbc RecuperaDriver(int versao_ = -1) => (from p in mDriverOdbc.ListaDriverOdbc where p.Versao == versao_ select p).First();
        #endregion

    }
}
