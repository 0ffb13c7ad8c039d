# Sourced by run.sh and tests/run-tests.sh: start_stand_ins PORT DISPLAY [LOG] [STATE] starts the
# Zalo API stand-in on 127.0.0.1:PORT (its lines to LOG, else to the terminal; the tokens it issued
# kept in the file STATE) and, when there is no screen, Xvfb on DISPLAY; both stop when the calling
# script ends, and so does $runner if set.
start_stand_ins() {
    python3 stubs/ZaloApi/zalo_api.py "$1" ${4:+"$4"} > "${3:-/dev/stdout}" 2>&1 &
    stub=$!
    if [ -z "$DISPLAY" ]; then
        Xvfb "$2" -screen 0 1280x1024x24 > /dev/null 2>&1 &
        xvfb=$!
        export DISPLAY="$2"
    fi
    trap 'kill $stub ${xvfb:-} ${runner:-} 2> /dev/null || true' EXIT
    sleep 1
}
