#!/usr/bin/env bash
# Starts ElriLia.Net with what it needs from stubs/: MariaDB, the WsLinearApi stand-in (port from
# WSLINEARAPI_PORT, default 5080), then the program under Mono (under Xvfb when there is no display).
# Installs what is missing and builds first. The program's own files live in ElriLiaNetFiles/ beside
# the folder it runs from; on a first start it offers to create ConfigEtiquetas.ini
# (RotaApi http://127.0.0.1:5080/ and the company).
set -uo pipefail
cd "$(dirname "$0")"
source ./preparar.sh || exit 1
API=stubs/WsLinearApi/bin/Debug/net48
$SUDO bash "$API/setup.sh" || exit 1
export MONO_IOMAP=all LANG=pt_BR.UTF-8   # the program reads dates (dd/MM/yyyy) and amounts (decimal comma) in its users' culture
(cd "$API" && exec mono WsLinearApi.exe) &
API_PID=$!
trap 'kill $API_PID 2>/dev/null' EXIT
cd 001_ElriLiaNet/bin/Debug/net48
if [ -n "${DISPLAY:-}" ]; then mono ElriLia.Net.exe; else xvfb-run -a mono ElriLia.Net.exe; fi
