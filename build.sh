#!/usr/bin/env bash
# Installs what the build and the programs need (Mono, Xvfb, libgdiplus from Debian) where it is
# missing, then builds the POS, the KOT service, the stand-ins and the tests.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! ldconfig -p | grep -q libgdiplus; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete xvfb xauth libgdiplus >/dev/null
fi
dotnet build POS.slnx -v q -nologo
# Mono names a process after its host binary, so the service runs under a copy of Mono named after
# it: that way its check for another running copy sees the others, as on Windows.
ln -f "$(readlink -f "$(command -v mono)")" CyveVio/bin/CyveVioKOT 2>/dev/null \
  || cp "$(readlink -f "$(command -v mono)")" CyveVio/bin/CyveVioKOT
