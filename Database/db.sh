#!/usr/bin/env bash
# Brings the phone book's database up, runs a command against it, and takes it down again:
# a private PostgreSQL 15 cluster with Database/PhoneBook.sql loaded, and stubs/SqlServer, the
# SQL Server stand-in, on 127.0.0.1 at PHONEBOOK_SQL_PORT (14330, as "strcon" in the App.config files).
#   Database/db.sh [--fresh] COMMAND [ARGS...]
# The data stays between runs in .data/ (git ignores it), as root in ~postgres/phonebook, which the
# user postgres can reach wherever the checkout lies; --fresh runs on a new, empty database.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
port=${PHONEBOOK_SQL_PORT:-14330}
pgbin=/usr/lib/postgresql/15/bin

data=$root/.data/pgdata
[ "$(id -u)" = 0 ] && data=~postgres/phonebook/pgdata
if [ "${1:-}" = "--fresh" ]; then
    shift
    data=$(mktemp -d /tmp/phonebook-pg.XXXXXX)/pgdata
fi
sock=$(mktemp -d /tmp/phonebook-sock.XXXXXX)

# PostgreSQL won't run as root: as root, the cluster is run by the user postgres, from /
as_pg() { if [ "$(id -u)" = 0 ]; then (cd / && runuser -u postgres -- "$@"); else "$@"; fi; }

mkdir -p "$(dirname "$data")"
[ "$(id -u)" = 0 ] && chown postgres "$(dirname "$data")" "$sock"
[ -d "$data" ] || as_pg "$pgbin/initdb" -D "$data" -U postgres --auth=trust -E UTF8 >/dev/null

stub=
stop() {
    [ -n "$stub" ] && kill "$stub" 2>/dev/null || true
    as_pg "$pgbin/pg_ctl" -D "$data" -m fast -w stop >/dev/null 2>&1 || true
    rm -rf "$sock"
    case "$data" in /tmp/phonebook-pg.*) rm -rf "$(dirname "$data")" ;; esac
}
trap stop EXIT
as_pg "$pgbin/pg_ctl" -D "$data" -l "$(dirname "$data")/postgres.log" -w \
    -o "-k $sock -c listen_addresses=''" start >/dev/null

if ! as_pg psql -h "$sock" -U postgres -Atc "SELECT 1 FROM pg_database WHERE datname = 'phonebook'" | grep -q 1; then
    as_pg createdb -h "$sock" -U postgres phonebook
    as_pg psql -q -h "$sock" -U postgres -d phonebook -v ON_ERROR_STOP=1 <"$root/Database/PhoneBook.sql"
fi

dotnet build -v q -nologo "$root/stubs/SqlServer/SqlServer.csproj" >/dev/null
dotnet "$root/stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll" "$port" \
    "Host=$sock;Username=postgres;Database=phonebook" &
stub=$!
for _ in $(seq 100); do
    (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break
    sleep 0.2
done

"$@"
