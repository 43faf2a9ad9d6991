#!/usr/bin/env bash
# Builds, starts, stops and tests the back end, everything on 127.0.0.1:
#   ./run.sh build   builds the solution
#   ./run.sh start   builds, then starts PostgreSQL, the SQL Server stand-in (stubs/SqlServer, port 14330 as in
#                    Web.config), fastcgi-mono-server4 and nginx (SITE_PORT, default 8080)
#   ./run.sh stop    stops what start started
#   ./run.sh test    build, start, dotnet test, stop
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
SITE_PORT=${SITE_PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9100}
SQL_PORT=14330
STATE=${STATE:-/tmp/spider-run}
WEB=$ROOT/VelmeDor.SPiDER.Web
PG_CONNECTION="Host=127.0.0.1;Username=spider;Password=spider;Database=spider;Search Path=dbo"

build() {
    dotnet build VelmeDor.SPiDER.slnx -nologo -v q
}

wait_for() { # $1 = what, $2 = command
    for _ in $(seq 1 120); do eval "$2" >/dev/null 2>&1 && return 0; sleep 1; done
    echo "$1 did not start" >&2; return 1
}

start() {
    mkdir -p "$STATE" "$STATE/body"
    local version; version=$(ls /usr/lib/postgresql | sort -n | tail -1)
    pg_ctlcluster "$version" main start 2>/dev/null || true
    wait_for PostgreSQL "su postgres -c 'psql -tAc \"SELECT 1\"'"
    if ! su postgres -c "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname = 'spider'\"" | grep -q 1; then
        su postgres -c "psql -c \"CREATE ROLE spider LOGIN PASSWORD 'spider'\" -c 'CREATE DATABASE spider OWNER spider'" >/dev/null
    fi
    nohup dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll $SQL_PORT "$PG_CONNECTION" VelmeDor.SPiDER.Data/Schema.sql \
        > "$STATE/sqlserver.log" 2>&1 & echo $! > "$STATE/sqlserver.pid"
    wait_for "SQL Server stand-in" "grep -q listening '$STATE/sqlserver.log'"
    nohup fastcgi-mono-server4 /applications=/:"$WEB" /socket=tcp:127.0.0.1:$FCGI_PORT \
        > "$STATE/fastcgi.log" 2>&1 & echo $! > "$STATE/fastcgi.pid"
    cat > "$STATE/nginx.conf" <<CONF
daemon off; pid $STATE/nginx.pid; error_log $STATE/nginx.log;
events {}
http { access_log off; client_max_body_size 100m; client_body_temp_path $STATE/body;
  server { listen 127.0.0.1:$SITE_PORT;
    location / { fastcgi_pass 127.0.0.1:$FCGI_PORT; include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO ""; fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_read_timeout 600s; root $WEB; } } }
CONF
    nohup nginx -c "$STATE/nginx.conf" > /dev/null 2>&1 &
    wait_for "The site" "curl -sf -o /dev/null http://127.0.0.1:$SITE_PORT/Startup.html"
    echo "Site: http://127.0.0.1:$SITE_PORT/"
}

stop() {
    for name in nginx fastcgi sqlserver; do
        if [ -f "$STATE/$name.pid" ]; then
            pkill -P "$(cat "$STATE/$name.pid")" 2>/dev/null || true
            kill "$(cat "$STATE/$name.pid")" 2>/dev/null || true
        fi
    done
    rm -f "$STATE"/*.pid
}

case "${1:-}" in
    build) build ;;
    start) build; start ;;
    stop) stop ;;
    test)
        build
        start
        trap stop EXIT
        SITE_URL=http://127.0.0.1:$SITE_PORT/ PG_CONNECTION=$PG_CONNECTION dotnet test tests/VelmeDor.SPiDER.Tests --no-build -nologo
        ;;
    *) echo "usage: $0 build|start|stop|test" >&2; exit 2 ;;
esac
