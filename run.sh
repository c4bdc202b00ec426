#!/usr/bin/env bash
# Builds and starts the game. With --pad, the virtual gamepad in stubs/VirtualGamePad reads
# commands from standard input.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build src -nologo -v q >&2
if [ "${1:-}" = --pad ]; then
    export DOTNET_STARTUP_HOOKS="$PWD/stubs/VirtualGamePad/bin/Debug/net10.0/VirtualGamePad.dll"
fi
exec dotnet src/bin/Debug/net10.0/MyCatVsZombies.dll
