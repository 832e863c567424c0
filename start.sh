#!/usr/bin/env bash
# The start command: bash start.sh [main|updater|video] [arguments...]
# Builds if needed, starts the stand-ins and runs the program from bin/ under Mono.
set -eu
cd "$(dirname "$0")"
. stubs/run.sh
case "${1:-main}" in
  main) exe="皮休健康助理.exe" ;;
  updater) exe="PXUpdater.exe" ;;
  video) exe="PU_Video.exe" ;;
  *) echo "usage: bash start.sh [main|updater|video] [arguments...]" >&2; exit 2 ;;
esac
[ $# -gt 0 ] && shift
[ -f "bin/$exe" ] || { dotnet build GalnoFen.sln -nologo -v q && python3 stubs/make-update.py >/dev/null; }
export LANG=zh_CN.UTF-8
mono "$PWD/bin/$exe" "$@" || true
# the updater closes the main program and starts it again: keep the stand-ins while any program of bin/ runs
while pgrep -f "$PWD/bin/" >/dev/null; do sleep 1; done
