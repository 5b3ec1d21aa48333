#!/usr/bin/env bash
# Builds both parts and the tests, then runs the tests under Mono and Xvfb. PostgreSQL must hold
# the seed (002_PrinterAppTickets/sql/load.sh) and the printer stand-in must run (stubs/printers.sh).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build -c Release tests/PrinterApp.Tests/PrinterApp.Tests.csproj
xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/PrinterApp.Tests/bin/Release/net48/PrinterApp.Tests.dll
