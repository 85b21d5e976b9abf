#!/usr/bin/env bash
# Starts the program: builds, runs the stand-in server (stubs/DataProServer) on 127.0.0.1:18470 in the background,
# then the stand-in Excel (stubs/ExcelHost) with the DataPro add-in under Mono (under Xvfb when there is no display).
# Usage: ./start.sh [workbook.json]    (default: a copy of the sample workbook next to ExcelHost.exe)
set -e
export MONO_IOMAP=all   # Mono's Windows-path mode: the add-in joins paths with "\\"
cd "$(dirname "$0")"
port=18470   # the port of stubs/ExcelHost/App.config
dotnet build stubs/DataProServer/DataProServer.csproj -nologo -v q
dotnet build stubs/ExcelHost/ExcelHost.csproj -nologo -v q
hostdir=stubs/ExcelHost/bin/Debug
book=$(realpath "${1:-$hostdir/sample-book.json}")
mono stubs/DataProServer/bin/Debug/DataProServer.exe $port &
server=$!
trap 'kill $server' EXIT
for i in $(seq 50); do (echo >/dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 0.2; done
if [ -n "$DISPLAY" ]; then mono $hostdir/ExcelHost.exe "$book"; else xvfb-run -a mono $hostdir/ExcelHost.exe "$book"; fi
