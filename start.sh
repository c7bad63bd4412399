#!/bin/bash
# Builds, then starts everything on 127.0.0.1 with a fresh database: PostgreSQL, the SQL Server
# stand-in, fastcgi-mono-server4 and nginx. Prints the URL. ./start.sh stop ends them.
# Settings: PG_PORT, FCGI_PORT, HTTP_PORT (the SQL Server stand-in's port is in src/web.config).
set -e
ROOT="$(cd "$(dirname "$0")" && pwd)"
RUN="$ROOT/run"
PG_PORT="${PG_PORT:-54329}"
FCGI_PORT="${FCGI_PORT:-9010}"
HTTP_PORT="${HTTP_PORT:-8080}"
TDS_PORT="$(grep -o 'Data Source=127.0.0.1,[0-9]*' "$ROOT/src/web.config" | grep -o '[0-9]*$')"
PGBIN="$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)"
as_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }

stop() {
  [ -f "$RUN/nginx.pid" ] && kill "$(cat "$RUN/nginx.pid")" 2>/dev/null || true
  for p in fcgi tds; do [ -f "$RUN/$p.pid" ] && kill "$(cat "$RUN/$p.pid")" 2>/dev/null || true; done
  PGD="$(cat "$RUN/pgdata.path" 2>/dev/null || echo "$RUN/pgdata")"
  [ -d "$PGD" ] && as_pg "$PGBIN/pg_ctl" -D "$PGD" -m fast stop >/dev/null 2>&1 || true
  case "$PGD" in /tmp/symelin-pgdata.*) rm -rf "$PGD" "$RUN/pgdata.path";; esac
  rm -f "$RUN"/*.pid
}
stop
[ "$1" = stop ] && exit 0

(cd "$ROOT" && dotnet build symelin.slnx -v q -nologo >"/tmp/symelin-build.log" 2>&1) || { cat /tmp/symelin-build.log; exit 1; }

rm -rf "$RUN"; mkdir -p "$RUN/logs" "$RUN/pgdata" "$RUN/nginx"
PGD="$RUN/pgdata"
[ "$(id -u)" = 0 ] && chown postgres "$PGD"
if ! as_pg test -w "$PGD"; then
  # The user postgres cannot reach this checkout: the data folder goes to /tmp instead.
  PGD="$(mktemp -d /tmp/symelin-pgdata.XXXXXX)"; chown postgres "$PGD"; echo "$PGD" >"$RUN/pgdata.path"
fi
as_pg "$PGBIN/initdb" -D "$PGD" -U postgres --auth=trust >"$RUN/logs/initdb.log"
as_pg "$PGBIN/pg_ctl" -D "$PGD" -l "$PGD/server.log" -o "-p $PG_PORT -h 127.0.0.1 -k /tmp" -w start >/dev/null
PSQL="psql -h 127.0.0.1 -p $PG_PORT -U postgres -q -v ON_ERROR_STOP=1"
$PSQL -c "CREATE DATABASE symelin" >/dev/null
$PSQL -d symelin -f "$ROOT/db/schema.sql" >/dev/null
$PSQL -d symelin -f "$ROOT/db/seed.sql" >/dev/null
CONNSTR="$(grep -o 'Data Source=127.0.0.1,[^"]*' "$ROOT/src/web.config")"
$PSQL -d symelin -c "UPDATE lgwDatabases SET conn_str='$CONNSTR' WHERE db_id=2" >/dev/null

nohup dotnet "$ROOT/stubs/TdsServer/bin/Debug/net10.0/TdsServer.dll" "$TDS_PORT" \
  "Host=127.0.0.1;Port=$PG_PORT;Username=postgres;Database=symelin" >"$RUN/logs/tds.log" 2>&1 &
echo $! >"$RUN/tds.pid"
nohup fastcgi-mono-server4 --applications=/symelin/common:"$ROOT/src" --socket=tcp:127.0.0.1:"$FCGI_PORT" \
  >"$RUN/logs/fcgi.log" 2>&1 &
echo $! >"$RUN/fcgi.pid"

cat >"$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/logs/nginx.log;
events {}
http {
  include /etc/nginx/mime.types;
  access_log off;
  client_body_temp_path $RUN/nginx/body;
  fastcgi_temp_path $RUN/nginx/fastcgi;
  proxy_temp_path $RUN/nginx/proxy;
  server {
    listen 127.0.0.1:$HTTP_PORT;
    root $ROOT;
    location /lgwres/ { alias $ROOT/stubs/lgwres/; }
    location / {
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      # Stand-in for Windows sign-in: the X-Logon-User request header becomes LOGON_USER.
      fastcgi_param LOGON_USER \$http_x_logon_user;
    }
  }
}
CONF
nginx -c "$RUN/nginx.conf"
for i in $(seq 1 60); do
  [ "$(curl -s -o /dev/null -w "%{http_code}" "http://127.0.0.1:$HTTP_PORT/symelin/common/login/home.aspx")" = 200 ] && break
  sleep 1
done
echo "http://127.0.0.1:$HTTP_PORT/symelin/common/login/home.aspx"
