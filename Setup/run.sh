#!/usr/bin/env bash
# Starts Setup.exe under Mono as on Windows: the installer stand-ins laid out beside it
# (stubs/Installer/layout.sh), msiexec on PATH, the Windows stand-in preloaded, and HKLM, TEMP and
# CommonProgramFiles in run/setup/. Needs an X display (DISPLAY). usage: bash run.sh [setup switches]
set -u
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
OUT="$ROOT/Setup/src/bin/Debug/net48"
R="${SETUP_RUN:-$ROOT/run/setup}"
mkdir -p "$R/tmp" "$R/reg" "$R/common"
bash "$ROOT/stubs/Installer/layout.sh" "$OUT"
cd "$OUT"
export TEMP="$R/tmp" CommonProgramFiles="$R/common" MONO_REGISTRY_PATH="$R/reg" MONO_IOMAP=all \
  PATH="$OUT/stub-bin:$PATH" INSTALLER_STUB_LOG="${INSTALLER_STUB_LOG:-$R/installers.log}" WINDOWS_STUB_LOG="$R/windows.log"
LD_PRELOAD="$OUT/libwindows.so" exec mono Setup.exe "$@"
