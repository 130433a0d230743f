#!/usr/bin/env python3
"""Stand-in for M-Bus meters on a bus: opens the device end of a serial line and plays the meters
of a text file, one a line: primary address, then the hex of the RSP_UD user data from CI 72 on.
Answers SND_NKE with E5, REQ_UD2 to a meter's address (253 the selected ones, 254 all) with its
RSP_UD frame, and SND_UD selection (CI 52, F = wildcard) by selecting the matching meters, which
acknowledge with E5. Answers of several meters go out one after another.
Usage: mbus_meter.py DEVICE METERS.txt"""
import os, sys

device, meters_file = sys.argv[1], sys.argv[2]
meters = []
for line in open(meters_file):
    line = line.split('#')[0].split()
    if line:
        meters.append({'address': int(line[0]), 'data': bytes.fromhex(''.join(line[1:])), 'selected': False})


def long_frame(c, a, data):
    body = bytes([c, a]) + data
    return bytes([0x68, len(body), len(body), 0x68]) + body + bytes([sum(body) & 0xFF, 0x16])


def mask_matches(mask, value):
    return all(m == 0xF or m == v for mb, vb in zip(mask, value)
               for m, v in ((mb >> 4, vb >> 4), (mb & 0xF, vb & 0xF)))


def addressed(a):
    return [m for m in meters if m['address'] == a or a == 254 or (a == 253 and m['selected'])]


def answer(frame):
    if frame[0] == 0x10:
        c, a = frame[1], frame[2]
        if c & 0x4F == 0x40:  # SND_NKE
            found = addressed(a)
            for m in found:
                m['selected'] = m['selected'] and a != 253
            return b'\xE5' * len(found)
        if c & 0x4F == 0x4B:  # REQ_UD2
            return b''.join(long_frame(0x08, m['address'], m['data']) for m in addressed(a))
        return b''
    c, a, ci, data = frame[4], frame[5], frame[6], frame[7:-2]
    if a == 0xFD and ci == 0x52 and len(data) == 8:
        for m in meters:
            d = m['data']
            m['selected'] = (mask_matches(data[0:4], d[1:5]) and (data[4:6] == b'\xFF\xFF' or data[4:6] == d[5:7])
                             and data[6] in (0xFF, d[7]) and data[7] in (0xFF, d[8]))
        return b'\xE5' * sum(m['selected'] for m in meters)
    return b'\xE5' * len(addressed(a))


fd = os.open(device, os.O_RDWR | os.O_NOCTTY)
buffer = b''
while True:
    buffer += os.read(fd, 256)
    while buffer:
        if buffer[0] == 0x10:
            size = 5
        elif buffer[0] == 0x68 and len(buffer) > 1:
            size = buffer[1] + 6
        elif buffer[0] == 0x68:
            break
        else:
            buffer = buffer[1:]
            continue
        if len(buffer) < size:
            break
        frame, buffer = buffer[:size], buffer[size:]
        reply = answer(frame)
        if reply:
            os.write(fd, reply)
