#!/usr/bin/env bash
# PellaRex.Net's test database: creates the database (argument, default velrivel_teste) with the tables
# of schema.sql beside this script, and the administrative login that the security library's stand-in
# (stubs/LinearSegurancaNet) connects with, from its settings LINEAR_SEGURANCA_USUARIO and
# LINEAR_SEGURANCA_SENHA. Needs MariaDB running; talks to it as root over the unix socket.
set -euo pipefail
DIR="$(cd "$(dirname "$0")" && pwd)"; DB="${1:-velrivel_teste}"
[ -n "${LINEAR_SEGURANCA_USUARIO:-}" ] || { echo "setup.sh: LINEAR_SEGURANCA_USUARIO is not set" >&2; exit 1; }
MYSQL=(mysql -uroot); [ "$(id -u)" = 0 ] || MYSQL=(sudo mysql -uroot)
sqlstr() { printf '%s' "$1" | sed "s/\\\\/\\\\\\\\/g; s/'/''/g"; }
U=$(sqlstr "$LINEAR_SEGURANCA_USUARIO"); P=$(sqlstr "${LINEAR_SEGURANCA_SENHA:-}")
"${MYSQL[@]}" -e "CREATE DATABASE IF NOT EXISTS \`$DB\`"
"${MYSQL[@]}" "$DB" < "$DIR/schema.sql"
# It creates the applications' default user (CriarUsuariosPadrao) and grants on *.*, so it holds every privilege.
for host in localhost 127.0.0.1; do
  "${MYSQL[@]}" <<SQL
CREATE USER IF NOT EXISTS '$U'@'$host' IDENTIFIED BY '$P';
ALTER USER '$U'@'$host' IDENTIFIED BY '$P';
GRANT ALL PRIVILEGES ON *.* TO '$U'@'$host' WITH GRANT OPTION;
SQL
done
