#!/usr/bin/env bash
# Builds Calq and starts it under Mono with the Windows API stand-in of stubs/ mapped.
# Where DISPLAY is unset it first starts Xvfb, with trayer as the notification area.
set -e
cd "$(dirname "$0")"
. stubs/mono-env.sh
dotnet build -nologo -v q Calq.csproj
if [ -z "${DISPLAY:-}" ]; then
	n=57
	while [ -e "/tmp/.X$n-lock" ]; do n=$((n + 1)); done
	export DISPLAY=":$n"
	Xvfb "$DISPLAY" -screen 0 1280x800x24 -nolisten tcp &
	xvfb=$!
	while [ ! -e "/tmp/.X11-unix/X$n" ]; do sleep 0.1; done
	trayer --edge top --align right --widthtype request --height 24 &
	trap 'kill $! $xvfb' EXIT
	# the tray icon docks only where the notification area is already there
	until xwininfo -root -tree | grep -q '"panel": ("panel" "trayer")'; do sleep 0.1; done
	echo "Calq runs on DISPLAY=$DISPLAY"
fi
mono bin/Debug/net48/Calq.exe
