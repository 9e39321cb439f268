#!/usr/bin/env python3
"""Stand-in for the battery board, which these machines lack (a plain stand-in, not the device).

It opens a pseudo-terminal, links its slave to the given path and answers the upgrade tool's
frames as the board would: ASCII 0x7E frames (C1 version, C2 serial numbers, the FF jump of P and
R files), Modbus 0x10 jump frames (G, M and K files), and the bootloader's 0xAA 0x55 frames
(0x61 request, 0x62 length, 0x63 content, 0x64 completion). Every answer is computed from what it
receives. Each frame handled, its answer, and each run of skipped bytes is printed on a line.
"""
import argparse
import os
import signal
import sys
import termios
import tty


def log(text):
    print(text, flush=True)


def hexs(data):
    return " ".join("%02X" % b for b in data)


def crc16(data):
    crc = 0xFFFF
    for b in data:
        crc ^= b
        for _ in range(8):
            crc = (crc >> 1) ^ 0xA001 if crc & 1 else crc >> 1
    return crc


def modbus(frame):
    crc = crc16(frame)
    return bytes(frame) + bytes([crc & 0xFF, crc >> 8])


def ascii_checksum(body):
    return b"%04X" % ((-sum(body)) & 0xFFFF)


def length_field(n):
    check = (-((n & 0xF) + ((n >> 4) & 0xF) + ((n >> 8) & 0xF))) & 0xF
    return b"%04X" % ((check << 12) | (n & 0xFFF))


class Board:
    def __init__(self, args, write, speed):
        self.args = args
        self.write = write
        self.speed = speed
        self.version = args.version.ljust(20)[:20].encode("ascii")
        self.bootloader = False
        self.expected = 0
        self.image = bytearray()
        self.buf = bytearray()

    def answer(self, what, reply):
        log("%s -> %s" % (what, hexs(reply)))
        self.write(reply)

    def feed(self, data):
        self.buf += data
        while self.buf:
            used = self.step()
            if used == 0:
                return
            del self.buf[:used]

    def step(self):
        """Handles what starts the buffer; returns how many bytes it used, 0 to wait for more."""
        b = self.buf
        if b[0] == 0x7E:
            end = b.find(b"\r")
            return 0 if end < 0 else self.ascii_frame(bytes(b[:end + 1]))
        if b[0] == 0xAA and len(b) > 1 and b[1] == 0x55:
            if len(b) < 4 or len(b) < b[3] + 5:
                return 0
            if self.bootloader:
                return self.boot_frame(bytes(b[:b[3] + 5]))
            log("boot CMD %02X ignored: not in the bootloader" % b[2])
            return b[3] + 5
        if b[0] in (self.args.address, 0, 0xFF) and (len(b) < 2 or b[1] == 0x10):
            if len(b) < 7 or len(b) < b[6] + 9:
                return 0
            used = self.modbus_frame(bytes(b[:b[6] + 9]))
            if used:
                return used
        if b[0] in (0x00, 0xFF):
            run = len(b) - len(b.lstrip(b[:1]))
        else:
            run = 1
            while run < len(b) and b[run] not in (0x7E, 0xAA, 0x00, 0xFF, self.args.address):
                run += 1
        if b[0] == 0:
            log("light flashes (%d zero bytes)" % run)
        else:
            log("skipped %d bytes: %s" % (run, hexs(b[:run])))
        return run

    def ascii_frame(self, frame):
        body, chk = frame[1:-5], frame[-5:-1]
        if len(body) < 12 or ascii_checksum(body) != chk:
            log("bad ASCII frame ignored: %s" % frame.decode("ascii", "replace"))
            return len(frame)
        adr, cid2 = int(body[2:4], 16), int(body[6:8], 16)
        info = bytes.fromhex(body[12:].decode("ascii"))
        what = "ASCII CID2 %02X to %d, INFO %s" % (cid2, adr, hexs(info))
        if adr not in (self.args.address, 0):
            log(what + " -> not for this address")
            return len(frame)
        rtn, out = 0, b""
        if cid2 == 0xC1:
            out = self.version
        elif cid2 == 0xC2:
            out = (self.args.bms_sn.ljust(20)[:20] + self.args.pack_sn.ljust(20)[:20]).encode("ascii")
        elif cid2 == 0xFF and len(info) == 11 and info[0] in (0x50, 0x51):
            rtn = self.jump(info[1:])
        else:
            rtn = 4
        text = out.hex().upper().encode("ascii")
        reply = b"25" + b"%02X" % adr + b"46" + b"%02X" % rtn + length_field(len(text)) + text
        self.answer(what, b"\x7e" + reply + ascii_checksum(reply) + b"\r")
        return len(frame)

    def modbus_frame(self, frame):
        """A 0x10 write: the G and M jump to 0xFFF0, or K's fixed frame to 0xFFFF."""
        if crc16(frame) != 0:
            return 0
        reg = frame[2] << 8 | frame[3]
        what = "Modbus 0x10 to %04X from %02X: %s" % (reg, frame[0], hexs(frame))
        if reg == 0xFFFF:
            self.bootloader = True
            log(what + " -> in bootloader")
        elif reg == 0xFFF0 and frame[6] == 12 and frame[0] != 0xFF:
            if self.jump(frame[9:19]) == 0:
                self.answer(what, modbus(frame[:6]))
            else:
                self.answer(what, modbus(bytes([frame[0], 0x90, 0x09])))
        else:
            log(what + " -> not handled")
        return len(frame)

    def jump(self, name):
        """The jump into the bootloader: 0 if the file's ten name characters are accepted, else 9."""
        self.bootloader = True
        log("jump with name %s" % name.decode("ascii", "replace"))
        return 0 if name == self.args.name.encode("ascii") else 9

    def boot_frame(self, frame):
        cmd, data = frame[2], frame[4:-1]
        what = "boot CMD %02X, %d data bytes" % (cmd, len(data))
        if sum(frame[:-1]) & 0xFF != frame[-1]:
            log(what + " -> bad checksum ignored")
            return len(frame)
        if self.args.boot_baud and self.speed() != self.args.boot_baud:
            log("%s at %d baud -> not understood, the bootloader runs at %d" % (what, self.speed(), self.args.boot_baud))
            return len(frame)
        rtn = 0
        if cmd == 0x62:
            self.expected = int.from_bytes(data[:4], "big")
            self.image = bytearray()
        elif cmd == 0x63:
            if int.from_bytes(data[:4], "big") == len(self.image):
                self.image += data[4:]
            else:
                rtn = 3
        elif cmd == 0x64:
            if self.expected and len(self.image) == self.expected:
                with open(self.args.image, "wb") as f:
                    f.write(self.image)
                self.version = self.args.name.ljust(20).encode("ascii")
                self.bootloader = False
                log("image of %d bytes written to %s" % (len(self.image), self.args.image))
            else:
                rtn = 4
        elif cmd != 0x61:
            rtn = 1
        reply = bytes([0xAA, 0x55, cmd, 1, rtn])
        self.answer(what, reply + bytes([sum(reply) & 0xFF]))
        return len(frame)


def main():
    p = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    p.add_argument("--link", required=True, help="path linked to the pty slave, e.g. /dev/ttyUSB0")
    p.add_argument("--address", type=int, default=1)
    p.add_argument("--version", default="BOARDVER01")
    p.add_argument("--bms-sn", default="BMS0000000000000001")
    p.add_argument("--pack-sn", default="PACK000000000000001")
    p.add_argument("--name", default="0000000000", help="the ten name characters it accepts")
    p.add_argument("--boot-baud", type=int, default=0, help="the only rate its bootloader understands (0: any)")
    p.add_argument("--image", default="image.bin", help="file the received image is written to")
    args = p.parse_args()

    master, slave = os.openpty()
    tty.setraw(slave)
    if os.path.lexists(args.link):
        os.remove(args.link)
    os.symlink(os.ttyname(slave), args.link)

    def stop(*_):
        if os.path.islink(args.link):
            os.remove(args.link)
        sys.exit(0)

    signal.signal(signal.SIGTERM, stop)
    signal.signal(signal.SIGINT, stop)
    rates = {getattr(termios, n): int(n[1:]) for n in dir(termios) if n[0] == "B" and n[1:].isdigit()}
    board = Board(args, lambda data: os.write(master, data), lambda: rates.get(termios.tcgetattr(slave)[5], 0))
    log("board at %s (%s), address %d" % (args.link, os.ttyname(slave), args.address))
    while True:
        board.feed(os.read(master, 4096))


if __name__ == "__main__":
    main()
