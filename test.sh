#!/usr/bin/env bash
# Builds the whole solution and runs the tests under Mono (Windows Forms under Xvfb), with MONO_IOMAP=all
# (Mono's Windows-path mode) and with HOME, XDG_CONFIG_HOME and MONO_REGISTRY_PATH in a temp folder removed afterwards.
set -e
cd "$(dirname "$0")"
dotnet build DataPro.sln -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
tmp=$(mktemp -d)
trap 'rm -rf "$tmp"' EXIT
HOME=$tmp XDG_CONFIG_HOME=$tmp/.config MONO_REGISTRY_PATH=$tmp/registry MONO_IOMAP=all \
  xvfb-run -a mono "$runner" tests/DataPro.Tests/bin/Debug/DataPro.Tests.dll "$@"
