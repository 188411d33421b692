#!/usr/bin/env bash
# Builds the stand-ins: the Windows loader (stubs/kernel32/libkernel32.so, for LD_PRELOAD),
# user32's PostMessage (stubs/user32/libuser32.so, mapped in stubs/mono.config for MONO_CONFIG),
# the overlay library (stubs/game/d3d8.dll) and stubs/DigitalGauges, a copy of the Mono runtime
# that names its process DigitalGauges as Windows names it after the exe.
set -e
cd "$(dirname "$0")"
gcc -shared -fPIC -O2 -o kernel32/libkernel32.so kernel32/kernel32.c -ldl
gcc -shared -fPIC -O2 -o user32/libuser32.so user32/user32.c
gcc -shared -fPIC -O2 -o game/d3d8.dll d3d8/d3d8.c -ldl
sed "s|</configuration>|\t<dllmap dll=\"i:user32.dll\" target=\"$PWD/user32/libuser32.so\" os=\"!windows\"/>\n&|" /etc/mono/config > mono.config
cp -f "$(readlink -f "$(command -v mono)")" DigitalGauges
