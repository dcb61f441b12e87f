#!/usr/bin/env bash
# Starts the example site: mono-fastcgi-server4 on 127.0.0.1:9117 and nginx on 127.0.0.1:8117 (the site)
# and 127.0.0.1:8118 (the map services stand-in). Build first: dotnet build VALREREL.ZenneLor.sln
set -euo pipefail
site="$(cd "$(dirname "$0")" && pwd)"
root="$(cd "$site/../.." && pwd)"
run=/tmp/tellelin-mapsite
bash "$site/stop.sh" >/dev/null 2>&1 || true
mkdir -p "$run"
for conf in "$site/nginx.conf" "$root/stubs/GoogleMapsApi/nginx-maps.conf"; do
    sed -e "s|@ROOT@|$root|g" -e "s|@RUN@|$run|g" "$conf" > "$run/$(basename "$conf")"
done
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:9117 /loglevels=Standard \
    /logfile="$run/fastcgi.log" >"$run/fastcgi.out" 2>&1 &
echo $! > "$run/fastcgi.pid"
nginx -c "$run/nginx.conf" -p "$run"
for i in $(seq 1 60); do
    if (exec 3<>/dev/tcp/127.0.0.1/9117) 2>/dev/null && (exec 3<>/dev/tcp/127.0.0.1/8117) 2>/dev/null; then break; fi
    sleep 1
done
# The page served to the very first request compiles the page, and its view state then fails to validate
# when posted back (seen here with mono-fastcgi-server4), so that first request is made here.
(exec 3<>/dev/tcp/127.0.0.1/8117 && printf 'GET /Default.aspx HTTP/1.0\r\nHost: 127.0.0.1\r\n\r\n' >&3 && cat <&3 >/dev/null) 2>/dev/null || true
echo "Example site on http://127.0.0.1:8117/Default.aspx (map services stand-in on 127.0.0.1:8118)"
