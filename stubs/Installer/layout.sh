#!/usr/bin/env bash
# Lays the installer stand-in out beside Setup.exe: a copy at every component's distributive path
# and msiexec in <setup folder>/stub-bin (put that folder on PATH), each with its uninstall entry.
# usage: bash layout.sh <setup folder>
set -eu
STUB="$(cd "$(dirname "$0")" && pwd)/bin/Debug/net48/Installer.exe"
SETUP="$1"
U='SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall'
place() { # place <path> <uninstall entry> [extra appSettings]
  mkdir -p "$(dirname "$1")"
  cp "$STUB" "$1"
  printf '<configuration><appSettings><add key="UninstallKey" value="%s\\%s" />%s</appSettings></configuration>\n' \
    "$U" "$2" "${3:-}" > "$1.config"
}
cd "$SETUP"
place Redist/Postgres/postgresql-windows.exe PostgreSQL
place Redist/Erlang/otp_win32.exe "Erlang OTP"
place Redist/Erlang/otp_win64.exe "Erlang OTP"
place Redist/DotNet40Patch/NDP40-KB2468871-x86.exe KB2468871
place Redist/DotNet40Patch/NDP40-KB2468871-x64.exe KB2468871
place Redist/RabbitMQ/rabbitmq-server.exe RabbitMQ
place stub-bin/msi/msiexec.exe "Analytics Pack" \
  '<add key="DisplayVersion" value="4.0.0" /><add key="ProductCode" value="{5E1C4A7B-2D3F-4C8E-9A61-0B7D2E3F4A51}" />'
mkdir -p Redist/AnalyticsPack && echo "stand-in package" > Redist/AnalyticsPack/AnalyticsPack.msi
printf '#!/bin/sh\nexec mono "%s/stub-bin/msi/msiexec.exe" "$@"\n' "$PWD" > stub-bin/msiexec.exe
chmod +x stub-bin/msiexec.exe
