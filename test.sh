#!/usr/bin/env bash
# Installs what is missing, builds and starts BriviTia with all it needs (start.sh), runs the
# tests against the running service, then stops what it started.
set -uo pipefail
cd "$(dirname "$0")"
./start.sh &
service=$!
trap 'kill $service 2> /dev/null; wait $service' EXIT
until curl -sf -o /dev/null "http://127.0.0.1:8080/WebService1.asmx?wsdl"; do
    kill -0 $service 2> /dev/null || exit 1
    sleep 1
done
dotnet test tests/BriviTia.Tests | tee /tmp/brivitia/test.log
status=$?
sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\).*/\2 passed, \1 failed/p' /tmp/brivitia/test.log
exit $status
