#!/bin/sh
# Starts the serial TBox stand-in: socat makes a pty, links it as /dev/ttyACM0 (or $1) and joins the
# stand-in's standard input and output to it. Ctrl-C stops it and removes the link.
cd "$(dirname "$0")/.." || exit 1
exec socat "pty,link=${1:-/dev/ttyACM0},raw,echo=0" "exec:mono stubs/SerialTBox/bin/Debug/net48/SerialTBox.exe"
