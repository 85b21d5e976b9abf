#!/usr/bin/env bash
# Builds the whole solution and runs the tests under Mono (Windows Forms under Xvfb).
set -e
cd "$(dirname "$0")"
dotnet build DataPro.sln -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
xvfb-run -a mono "$runner" tests/DataPro.Tests/bin/Debug/DataPro.Tests.dll "$@"
