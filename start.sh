#!/usr/bin/env bash
# Starts BriviTia with all it needs, installing what is missing (as root): PostgreSQL with the
# database (loaded from db/ the first time), the SQL Server stand-in (stubs/SqlServer) on
# 127.0.0.1:1433, fastcgi-mono-server4 on 127.0.0.1:9000 and nginx on 127.0.0.1:8080.
# Runs until stopped (Ctrl-C), then stops what it started.
set -euo pipefail
cd "$(dirname "$0")"
if [ "$(command -v mono fastcgi-mono-server4 nginx pg_ctlcluster | wc -l)" != 4 ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete mono-fastcgi-server4 nginx-light postgresql
fi
dotnet build src/BriviTia/BriviTia.csproj
dotnet build stubs/SqlServer/SqlServer.csproj
mkdir -p /tmp/brivitia/logs
pids=()
trap 'kill "${pids[@]}" 2> /dev/null; wait; if [ -n "${pg_started:-}" ]; then pg_ctlcluster 15 main stop; fi' EXIT
if ! pg_ctlcluster 15 main status > /dev/null; then
    pg_ctlcluster 15 main start
    pg_started=1
fi
if [ -z "$(runuser -u postgres -- psql -tAc "select 1 from pg_roles where rolname = 'brivitia'")" ]; then
    runuser -u postgres -- psql -qc "create role brivitia login password 'brivitia'"
fi
if [ -z "$(runuser -u postgres -- psql -tAc "select 1 from pg_database where datname = 'brivitia'")" ]; then
    runuser -u postgres -- createdb -O brivitia brivitia
    PGPASSWORD=brivitia psql -h 127.0.0.1 -U brivitia -d brivitia -q -v ON_ERROR_STOP=1 -f db/brivitia.sql
fi
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll 1433 "Host=127.0.0.1;Port=5432" > /tmp/brivitia/sqlserver.log 2>&1 &
pids+=($!)
(cd /tmp/brivitia && exec fastcgi-mono-server4 /applications=/:"$OLDPWD"/src/BriviTia /socket=tcp:127.0.0.1:9000 > /tmp/brivitia/fastcgi.log 2>&1) &
pids+=($!)
nginx -p "$PWD" -c deploy/nginx.conf -g "daemon off;" &
pids+=($!)
for i in $(seq 120); do
    if curl -sf -o /dev/null "http://127.0.0.1:8080/WebService1.asmx?wsdl"; then
        echo "BriviTia is serving http://127.0.0.1:8080/WebService1.asmx"
        wait
        exit
    fi
    sleep 1
done
echo "BriviTia did not start: see /tmp/brivitia/*.log" >&2
exit 1
