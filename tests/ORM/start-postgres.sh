#!/bin/sh
# Starts a throw-away PostgreSQL server for the ORM tests on 127.0.0.1 (port $ORM_PG_PORT, default 55432),
# data in $ORM_PG_DATA (default /tmp/security-orm-pg), trust authentication for local connections only.
# Runs the server as the user "postgres" when started by root. Does nothing if the server already answers.
# Stop it with: pg_ctl -D "$ORM_PG_DATA" stop   (as the same user)
set -e
PORT="${ORM_PG_PORT:-55432}"
DATA="${ORM_PG_DATA:-/tmp/security-orm-pg}"
BIN="$(ls -d /usr/lib/postgresql/*/bin 2>/dev/null | sort -V | tail -n 1)"
[ -x "$BIN/pg_ctl" ] || BIN="$(dirname "$(command -v pg_ctl)")"

if [ "$(id -u)" = "0" ]; then RUN="runuser -u postgres --"; else RUN=""; fi

"$BIN/pg_isready" -q -h 127.0.0.1 -p "$PORT" && exit 0

if [ ! -s "$DATA/PG_VERSION" ]; then
    mkdir -p "$DATA"
    [ -n "$RUN" ] && chown postgres "$DATA"
    $RUN "$BIN/initdb" -D "$DATA" -U postgres -A trust --no-sync >/dev/null
fi
$RUN "$BIN/pg_ctl" -D "$DATA" -l "$DATA/server.log" -w -t 60 \
    -o "-c listen_addresses=127.0.0.1 -p $PORT -k $DATA -c fsync=off" start >/dev/null
"$BIN/pg_isready" -q -h 127.0.0.1 -p "$PORT" -t 30
