#!/usr/bin/env bash
# Builds if needed, starts the stand-in server and the program under Mono (on Xvfb when there is no display).
set -euo pipefail
cd "$(dirname "$0")"
exe=001_part/bin/Debug/net48/RDPro.exe
server=stubs/Server/bin/Debug/net48/Server.exe
[ -f "$exe" ] && [ -f "$server" ] || dotnet build WelreTro.slnx >/dev/null
if [ -z "${DISPLAY:-}" ]; then
    export DISPLAY=:98
    Xvfb "$DISPLAY" -screen 0 1280x1024x24 >/dev/null 2>&1 &
    xvfb=$!
fi
export MONO_IOMAP=all
mono "$server" 18080 &
srv=$!
trap 'kill $srv ${xvfb:-} 2>/dev/null || true' EXIT
mono "$exe"
