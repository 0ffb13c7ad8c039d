#!/bin/sh
# Builds everything, starts the Zalo API stand-in and a virtual screen, and runs every test under
# Mono. The runner is stopped once it has printed its summary: under Mono a process whose send
# loops still run does not end by itself.
set -e
cd "$(dirname "$0")/.."
dotnet build ZaloNotificationManager.slnx -c Release -v q -nologo -clp:ErrorsOnly
out=tests/ZaloNotificationManager.Tests/bin/Release/net48
log=$(mktemp)
. stubs/ZaloApi/stand-ins.sh
start_stand_ins 5850 :99 "$log.stub" "$log.state"
(cd "$out" && exec mono xunit.console.exe ZaloNotificationManager.Tests.dll -noappdomain "$@") > "$log" 2>&1 &
runner=$!
tail -f "$log" --pid=$runner &
deadline=$(($(date +%s) + 1200))
while kill -0 $runner 2> /dev/null && ! grep -q "TEST EXECUTION SUMMARY" "$log" && [ "$(date +%s)" -lt $deadline ]; do sleep 1; done
sleep 2
line=$(grep "Total:" "$log" || true)
total=$(echo "$line" | sed -n 's/.*Total: \([0-9]*\).*/\1/p')
failed=$(echo "$line" | sed -n 's/.*Errors: \([0-9]*\), Failed: \([0-9]*\).*/\1 \2/p' | awk '{print $1 + $2}')
echo "tests: $((${total:-0} - ${failed:-0})) passed, ${failed:-0} failed"
[ -n "$total" ] && [ "$total" -gt 0 ] && [ "$failed" -eq 0 ]
