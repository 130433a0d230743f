#!/bin/sh
# Builds everything and runs all tests under Mono and Xvfb, with the serial lines and meter
# stand-ins of stubs/line/line.sh, in a fresh home folder. Xvfb picks a free display itself and
# takes local clients without a cookie, which xauth would tie to the host name.
set -e
cd "$(dirname "$0")/.."
dotnet build tests/LorusFree.Tests.csproj -nologo -v q
runner=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe
home=$(mktemp -d)
Xvfb -displayfd 3 -nolisten tcp -screen 0 1280x1024x24 3>"$home/.display" >"$home/.Xvfb.log" 2>&1 &
xvfb=$!
while [ ! -s "$home/.display" ]; do
    kill -0 $xvfb 2>/dev/null || { cat "$home/.Xvfb.log"; exit 1; }
    sleep 0.1
done
cd tests/bin/Debug/net48
status=0
HOME=$home DISPLAY=:$(cat "$home/.display") ../../../../stubs/line/line.sh mono "$runner" LorusFree.Tests.dll -parallel none "$@" || status=$?
kill $xvfb
exit $status
