#!/bin/sh
# Builds everything and runs all tests under Mono and Xvfb, with the serial lines and meter
# stand-ins of stubs/line/line.sh, in a fresh home folder.
set -e
cd "$(dirname "$0")/.."
dotnet build tests/LorusFree.Tests.csproj -nologo -v q
runner=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe
cd tests/bin/Debug/net48
HOME=$(mktemp -d) xvfb-run -a ../../../../stubs/line/line.sh mono "$runner" LorusFree.Tests.dll -parallel none "$@"
