# Sourced by test.sh and start.sh from the repository's root: installs what is missing (Debian's
# mono-complete, xvfb, mariadb-server, libsqlite3, unixodbc, odbc-mariadb), records the ODBC driver, builds the
# solution and starts MariaDB. Sets SUDO.
SUDO=""; [ "$(id -u)" = 0 ] || SUDO=sudo; ODBC=/usr/lib/$(uname -m)-linux-gnu/odbc/libmaodbc.so
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! command -v mariadbd >/dev/null || ! [ -e /usr/lib/$(uname -m)-linux-gnu/libsqlite3.so.0 ] || ! [ -e $ODBC ]; then
  $SUDO apt-get update -qq
  DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -qq mono-complete xvfb xauth mariadb-server libsqlite3-0 unixodbc odbc-mariadb >/dev/null || return 1
fi
# Debian's MariaDB ODBC driver, recorded in Mono's registry as the MySQL ODBC driver's installer records it on Windows (the
# name that the code's driver lookup takes); the ADODB stand-in finds drivers and DSNs there. Tried again when csharp fails,
# as its exit can abort Mono's registry timer before or after the key is written
for TRY in 1 2 3; do $SUDO csharp -e 'var k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ODBC\ODBCINST.INI"); var n = "MySQL ODBC 8.0 Unicode Driver";
  k.CreateSubKey("ODBC Drivers").SetValue(n, "Installed"); k.CreateSubKey(n).SetValue("Driver", "'"$ODBC"'");' && break; [ $TRY = 3 ] && return 1; done
dotnet build Program.slnx -nologo -v q || return 1
$SUDO /etc/init.d/mariadb start >/dev/null || return 1
