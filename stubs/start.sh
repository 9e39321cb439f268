#!/usr/bin/env bash
# Starts the stand-in board (stubs/board.py) on a pty linked at /dev/ttyUSB0, then the program from
# its output folder with the pty preload (stubs/ptyfix.c) and MONO_IOMAP=all. Arguments go to the
# board and override its defaults, e.g. --name ABCDEFGHIJ --version V1.0 --link /dev/ttyUSB1.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
gcc -shared -fPIC -o "$root/stubs/ptyfix.so" "$root/stubs/ptyfix.c" -ldl
dotnet build "$root/BMS_Upgrade.csproj" -nologo -v q
python3 -u "$root/stubs/board.py" --link /dev/ttyUSB0 --image "$PWD/board-image.bin" "$@" &
board=$!
trap 'kill $board' EXIT
sleep 1
cd "$root/bin/Debug/net48"
MONO_IOMAP=all LD_PRELOAD="$root/stubs/ptyfix.so" mono BMS_Upgrade.exe
