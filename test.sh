#!/usr/bin/env bash
# Builds every part and runs every test (under Xvfb, so the WinForms tests get a display); a test still running
# after 5 minutes ends the run, named in its output.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
xvfb-run -a dotnet test Backend.sln --logger "console;verbosity=normal" --blame-hang-timeout 5m --blame-hang-dump-type none "$@"
