#!/usr/bin/env bash
# Builds everything and runs every test. Starts what the tests need (Xvfb, and PostgreSQL and
# RabbitMQ through services.sh) in a private folder under run/ and stops it all afterwards.
# Ends with the line "N passed, N failed".
set -u
cd "$(dirname "$0")"
RUN="$PWD/run"; mkdir -p "$RUN"
export ANALYTICS_SERVICES="$PWD/services.sh" DISPLAY=:97 TEMP="$RUN/tmp" TMPDIR="$RUN/tmp" MONO_IOMAP=all
mkdir -p "$TEMP"
Xvfb :97 -screen 0 1024x768x24 -nolisten tcp >"$RUN/xvfb.log" 2>&1 &
XVFB=$!
cleanup() { kill $XVFB 2>/dev/null; bash services.sh stop >/dev/null 2>&1; }
trap cleanup EXIT
bash services.sh start || { echo "0 passed, 1 failed"; exit 1; }

dotnet build Analytics.slnx -v q -nologo || { echo "0 passed, 1 failed"; exit 1; }
dotnet test Analytics.slnx --no-build -nologo -m:1 2>&1 | tee "$RUN/test.log"
passed=$(grep -oE 'Passed: +[0-9]+' "$RUN/test.log" | awk '{s+=$2} END {print s+0}')
failed=$(grep -oE 'Failed: +[0-9]+' "$RUN/test.log" | awk '{s+=$2} END {print s+0}')
runs=$(grep -cE '^(Passed|Failed)! ' "$RUN/test.log")
projects=$(grep -c 'Tests.csproj' Analytics.slnx)
# A test project that did not report counts as a failure.
[ "$runs" -lt "$projects" ] && failed=$((failed + projects - runs))
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
