#!/usr/bin/env bash
# Stops what start.sh started and waits until it has gone.
run=/tmp/tellelin-mapsite
for name in nginx fastcgi; do
    if [ -f "$run/$name.pid" ]; then
        pid="$(cat "$run/$name.pid")"
        kill "$pid" 2>/dev/null
        for i in $(seq 1 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
        rm -f "$run/$name.pid"
    fi
done
true
