#!/usr/bin/env bash
# Builds Calq and runs its tests under Mono and Xvfb, with the Windows API stand-in of stubs/ mapped.
set -e
cd "$(dirname "$0")"
. stubs/mono-env.sh
# the tests save preferences: they go to a folder of their own, not the user's
XDG_CONFIG_HOME="$(mktemp -d)"
export XDG_CONFIG_HOME
trap 'rm -rf "$XDG_CONFIG_HOME"' EXIT
xvfb-run -a -s "-screen 0 1280x800x24" dotnet test tests/Calq.Tests "$@"
