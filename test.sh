#!/usr/bin/env bash
# The test command: installs what is missing, starts Xvfb and the stand-ins, builds every part and
# runs the xunit tests under Mono. Exits non-zero when a build or a test fails.
set -eu
cd "$(dirname "$0")"
. stubs/run.sh
dotnet build GalnoFen.sln -nologo -v q
python3 stubs/make-update.py >/dev/null
dotnet test tests/Tests.csproj --no-build -nologo --logger "console;verbosity=normal"
