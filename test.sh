#!/usr/bin/env bash
# Installs what is missing (Debian's mono-complete, xvfb, mariadb-server), builds the solution and
# runs the tests under Mono and Xvfb. Ends with the line "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
source ./preparar.sh || exit 1
# PellaRex.Net's test database and its security library's logins (settings from the environment, else made up for this run)
rnd() { od -An -N12 -tx1 /dev/urandom | tr -d ' \n'; }
export LINEAR_SEGURANCA_USUARIO="${LINEAR_SEGURANCA_USUARIO:-velrivel_teste}" LINEAR_SEGURANCA_SENHA="${LINEAR_SEGURANCA_SENHA:-$(rnd)}"
export LINEAR_SEGURANCA_USUARIO_PADRAO="${LINEAR_SEGURANCA_USUARIO_PADRAO:-velrivel_teste_padrao}" LINEAR_SEGURANCA_SENHA_PADRAO="${LINEAR_SEGURANCA_SENHA_PADRAO:-$(rnd)}"
bash 002_PellaRexNet/sql/setup.sh velrivel_teste || exit 1
$SUDO bash stubs/WsLinearApi/bin/Debug/net48/setup.sh >/dev/null || exit 1
export MONO_IOMAP=all LANG=pt_BR.UTF-8   # the program reads dates (dd/MM/yyyy) and amounts (decimal comma) in its users' culture
pkill -f "WsLinearApi.exe --testes"   # a service left by an interrupted run would hold the tests' port
RUNNER="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
LOG=$(mktemp)
(cd tests/Program.Tests/bin/Debug/net48 && timeout 1800 xvfb-run -a mono "$RUNNER" Program.Tests.dll -noshadow) 2>&1 | tee "$LOG"
RC=${PIPESTATUS[0]}
LINE=$(grep -E "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+" "$LOG" | tail -1)
TOTAL=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$LINE"); ERR=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$LINE")
FAILED=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$LINE"); SKIP=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$LINE")
rm -f "$LOG"
[ -n "$LINE" ] || { echo "0 passed, 1 failed"; exit 1; }
echo "$((TOTAL - FAILED - SKIP)) passed, $((FAILED + ERR)) failed"
exit $RC
