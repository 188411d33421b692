#!/usr/bin/env bash
# Builds the stand-ins: the Windows loader (stubs/kernel32/libkernel32.so, for LD_PRELOAD)
# and the overlay library (stubs/game/d3d8.dll).
set -e
cd "$(dirname "$0")"
gcc -shared -fPIC -O2 -o kernel32/libkernel32.so kernel32/kernel32.c -ldl
gcc -shared -fPIC -O2 -o game/d3d8.dll d3d8/d3d8.c -ldl
