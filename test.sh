#!/usr/bin/env bash
# Builds everything and runs the tests under Mono, on an Xvfb display when none is set.
set -euo pipefail
cd "$(dirname "$0")"
if [ -z "${DISPLAY:-}" ]; then
    export DISPLAY=:97
    Xvfb "$DISPLAY" -screen 0 1280x1024x24 >/dev/null 2>&1 &
    trap 'kill $! 2>/dev/null || true' EXIT
    sleep 1
fi
export MONO_IOMAP=all
dotnet test WelreTro.slnx "$@"
