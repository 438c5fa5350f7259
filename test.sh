#!/usr/bin/env bash
# Builds every part and runs every test (under Xvfb, so the WinForms tests get a display).
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
xvfb-run -a dotnet test Backend.sln "$@"
