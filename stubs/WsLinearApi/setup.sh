#!/usr/bin/env bash
# Setup of the stand-in for the WsLinearApi service, for this project (ElriLia.Net) only.
# Run as root (MariaDB's root over the unix socket): creates the database and tables from schema.sql
# and the service's own user, all taken from the WSLINEARAPI_DB setting (the environment variable,
# else the value in WsLinearApi.exe.config or App.config beside this script).
set -euo pipefail
DIR="$(cd "$(dirname "$0")" && pwd)"
CS="${WSLINEARAPI_DB:-}"
if [ -z "$CS" ]; then
  for f in "$DIR/WsLinearApi.exe.config" "$DIR/App.config"; do
    [ -f "$f" ] && CS=$(sed -n 's/.*key="WSLINEARAPI_DB"[[:space:]]*value="\([^"]*\)".*/\1/p' "$f" | head -1)
    [ -n "$CS" ] && break
  done
fi
[ -n "$CS" ] || { echo "setup.sh: no WSLINEARAPI_DB setting found" >&2; exit 1; }

field() {  # value of the first of the given connection-string keys (case-insensitive)
  local k
  for k in "$@"; do
    printf '%s' "$CS" | tr ';' '\n' | awk -F= -v k="$k" 'tolower($1)==k { sub(/^[^=]*=/, ""); print; exit }'
  done | head -1
}
DB=$(field database "initial catalog"); DBUSER=$(field uid "user id" user username); DBPWD=$(field pwd password)
[ -n "$DB" ] && [ -n "$DBUSER" ] || { echo "setup.sh: Database and Uid are needed in WSLINEARAPI_DB" >&2; exit 1; }
sqlstr() { printf '%s' "$1" | sed "s/\\\\/\\\\\\\\/g; s/'/\\\\'/g"; }

# The schema names the database wslinearapi; the setting's name takes its place.
sed -e "s/^CREATE DATABASE IF NOT EXISTS wslinearapi /CREATE DATABASE IF NOT EXISTS \`$DB\` /" \
    -e "s/^USE wslinearapi;/USE \`$DB\`;/" "$DIR/schema.sql" | mysql -uroot

U=$(sqlstr "$DBUSER"); P=$(sqlstr "$DBPWD")
for host in localhost 127.0.0.1; do
  mysql -uroot -e "CREATE USER IF NOT EXISTS '$U'@'$host' IDENTIFIED BY '$P';
    ALTER USER '$U'@'$host' IDENTIFIED BY '$P';
    GRANT SELECT, INSERT, UPDATE, DELETE ON \`$DB\`.* TO '$U'@'$host';"
done
echo "setup.sh: database $DB and user $DBUSER ready"
