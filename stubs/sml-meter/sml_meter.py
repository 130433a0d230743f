#!/usr/bin/env python3
"""Stand-in for an electricity meter's optical interface: writes the SML telegram of a hex file
(blanks and line breaks ignored) to the device end of a serial line about once a second.
Usage: sml_meter.py DEVICE TELEGRAM.hex"""
import os, sys, time

device, telegram = sys.argv[1], bytes.fromhex(open(sys.argv[2]).read())
fd = os.open(device, os.O_RDWR | os.O_NOCTTY)
while True:
    os.write(fd, telegram)
    time.sleep(1)
