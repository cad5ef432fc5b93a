# Sourced by test.sh and start.sh from the repository's root: installs what is missing (Debian's
# mono-complete, xvfb, mariadb-server, libsqlite3), builds the solution and starts MariaDB. Sets SUDO.
SUDO=""; [ "$(id -u)" = 0 ] || SUDO=sudo
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! command -v mariadbd >/dev/null || ! [ -e /usr/lib/$(uname -m)-linux-gnu/libsqlite3.so.0 ]; then
  $SUDO apt-get update -qq
  DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -qq mono-complete xvfb xauth mariadb-server libsqlite3-0 >/dev/null || return 1
fi
dotnet build Program.slnx -nologo -v q || return 1
$SUDO /etc/init.d/mariadb start >/dev/null || return 1
