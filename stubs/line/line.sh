#!/bin/sh
# Stand-in for the serial cables: two socat pseudo-terminal pairs in the working folder, COM1 with
# the M-Bus meter stand-in and COM2 with the SML meter stand-in on the other ends (COM1.dev,
# COM2.dev), then runs the command with ptyfix.so preloaded (built here with gcc) so that Mono's
# SerialPort opens the ptys. Usage: stubs/line/line.sh COMMAND [ARGS...]
stubs=$(cd "$(dirname "$0")/.." && pwd)
[ -f "$stubs/line/ptyfix.so" ] || gcc -shared -fPIC -O2 -o "$stubs/line/ptyfix.so" "$stubs/line/ptyfix.c" -ldl || exit 1
pids=""
for n in 1 2; do
    rm -f COM$n COM$n.dev
    socat pty,raw,echo=0,link=COM$n pty,raw,echo=0,link=COM$n.dev & pids="$pids $!"
done
while [ ! -e COM1.dev ] || [ ! -e COM2.dev ]; do sleep 0.1; done
python3 "$stubs/mbus-meter/mbus_meter.py" COM1.dev "$stubs/mbus-meter/meters.txt" & meters="$!"
python3 "$stubs/sml-meter/sml_meter.py" COM2.dev "$stubs/sml-meter/telegram.hex" & meters="$meters $!"
LD_PRELOAD="$stubs/line/ptyfix.so" MONO_IOMAP=all "$@"
status=$?
kill $meters 2>/dev/null
wait $meters 2>/dev/null
kill $pids 2>/dev/null
rm -f COM1 COM1.dev COM2 COM2.dev
exit $status
