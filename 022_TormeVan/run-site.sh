#!/bin/sh
# Serves the web UI (022_TormeVan/src, built by TormeVan.csproj into src/bin/) on http://127.0.0.1:$SITE_PORT/:
# nginx (nginx-light, its own config nginx-site.conf, prefix in $SITE_STATE) in front of fastcgi-mono-server4
# (mono-fastcgi-server4). The application server (106 PelroRix, net.tcp 127.0.0.1:8010/8012) must be running.
#   run-site.sh start   starts both (returns when the site answers)
#   run-site.sh stop    stops both
# Settings: SITE (the site folder, default src/), SITE_PORT (8022), FASTCGI_PORT (9022), SITE_STATE (/tmp/tormevan-site), and SELRIFEN_LOGON_USERS, the
# account list of the sign-in stand-in stubs/AdvApi32Logon (default stubs/AdvApi32Logon/users.txt).
set -e
HERE=$(cd "$(dirname "$0")" && pwd)
ROOT=$(dirname "$HERE")
SITE=${SITE:-$HERE/src}
SITE_PORT=${SITE_PORT:-8022}
FASTCGI_PORT=${FASTCGI_PORT:-9022}
SITE_STATE=${SITE_STATE:-/tmp/tormevan-site}
STUB="$ROOT/stubs/AdvApi32Logon"

stop() {
    if [ -f "$SITE_STATE/nginx.pid" ]; then
        nginx -p "$SITE_STATE" -c "$SITE_STATE/nginx.conf" -s stop 2>/dev/null || true
        rm -f "$SITE_STATE/nginx.pid"
    fi
    if [ -f "$SITE_STATE/fastcgi.pid" ]; then
        kill "$(cat "$SITE_STATE/fastcgi.pid")" 2>/dev/null || true
        rm -f "$SITE_STATE/fastcgi.pid"
    fi
}

start() {
    if [ ! -f "$SITE/bin/TormeVan.dll" ]; then
        echo "run-site.sh: $SITE/bin/TormeVan.dll is missing: build 022_TormeVan/TormeVan.csproj first" >&2
        exit 1
    fi
    mkdir -p "$SITE_STATE"
    stop
    # The sign-in stand-in (Windows LogonUser) and its dllmap beside TormeVan.dll.
    if [ ! -f "$STUB/bin/libadvapi32logon.so" ] || [ "$STUB/logon.c" -nt "$STUB/bin/libadvapi32logon.so" ]; then
        mkdir -p "$STUB/bin"
        cc -shared -fPIC -O2 -o "$STUB/bin/libadvapi32logon.so" "$STUB/logon.c"
    fi
    cp "$HERE/TormeVan.dll.config" "$SITE/bin/TormeVan.dll.config"
    sed -e "s|@PREFIX@|$SITE_STATE|g" -e "s|@PORT@|$SITE_PORT|g" -e "s|@FASTCGI_PORT@|$FASTCGI_PORT|g" \
        -e "s|@SITE@|$SITE|g" "$HERE/nginx-site.conf" > "$SITE_STATE/nginx.conf"
    SELRIFEN_LOGON_USERS=${SELRIFEN_LOGON_USERS:-$STUB/users.txt} \
    LD_LIBRARY_PATH="$STUB/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}" \
    MONO_ENV_OPTIONS="${MONO_ENV_OPTIONS:-}" \
        setsid fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:"$FASTCGI_PORT" \
        /logfile="$SITE_STATE/fastcgi.log" /loglevels=Standard,Error \
        > "$SITE_STATE/fastcgi.out" 2>&1 < /dev/null &
    echo $! > "$SITE_STATE/fastcgi.pid"
    nginx -p "$SITE_STATE" -c "$SITE_STATE/nginx.conf" -e "$SITE_STATE/error.log"
    # The first request compiles the site: wait until the sign-in page answers.
    i=0
    until code=$(curl -s -o /dev/null -w '%{http_code}' -m 300 "http://127.0.0.1:$SITE_PORT/Login.aspx") && [ "$code" -lt 500 ]; do
        i=$((i + 1))
        if [ $i -ge 60 ]; then echo "run-site.sh: the site did not answer (HTTP $code); see $SITE_STATE/fastcgi.out" >&2; exit 1; fi
        sleep 1
    done
    echo "Site on http://127.0.0.1:$SITE_PORT/ (logs in $SITE_STATE)"
}

case "$1" in
    start) start ;;
    stop) stop ;;
    *) echo "usage: $0 start|stop" >&2; exit 2 ;;
esac
