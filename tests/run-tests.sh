#!/bin/sh
# Builds everything, starts the Zalo API stand-in and a virtual screen, and runs every test under
# Mono. The runner is stopped once it has printed its summary: under Mono a process whose send
# loops still run does not end by itself.
set -e
cd "$(dirname "$0")/.."
dotnet build ZaloNotificationManager.slnx -c Release -v q -nologo -clp:ErrorsOnly
out=tests/ZaloNotificationManager.Tests/bin/Release/net48
log=$(mktemp)
python3 stubs/ZaloApi/zalo_api.py 5850 > "$log.stub" 2>&1 &
stub=$!
if [ -z "$DISPLAY" ]; then
    Xvfb :99 -screen 0 1280x1024x24 > /dev/null 2>&1 &
    xvfb=$!
    export DISPLAY=:99
fi
trap 'kill $stub ${xvfb:-} ${runner:-} 2> /dev/null || true' EXIT
sleep 1
(cd "$out" && exec mono xunit.console.exe ZaloNotificationManager.Tests.dll -noappdomain "$@") > "$log" 2>&1 &
runner=$!
tail -f "$log" --pid=$runner &
while kill -0 $runner 2> /dev/null && ! grep -q "TEST EXECUTION SUMMARY" "$log"; do sleep 1; done
sleep 2
line=$(grep "Total:" "$log" || true)
total=$(echo "$line" | sed -n 's/.*Total: \([0-9]*\).*/\1/p')
failed=$(echo "$line" | sed -n 's/.*Errors: \([0-9]*\), Failed: \([0-9]*\).*/\1 \2/p' | awk '{print $1 + $2}')
echo "tests: $((${total:-0} - ${failed:-0})) passed, ${failed:-0} failed"
[ -n "$total" ] && [ "$total" -gt 0 ] && [ "$failed" -eq 0 ]
