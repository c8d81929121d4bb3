#!/usr/bin/env bash
# Installs what is missing, starts the databases, builds the solution and runs the tests.
set -eo pipefail
cd "$(dirname "$0")/.."
need=()
command -v mono >/dev/null 2>&1 || need+=(mono-complete)
command -v psql >/dev/null 2>&1 && [ -x "$(ls /usr/lib/postgresql/*/bin/postgres 2>/dev/null | head -1)" ] || need+=(postgresql)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi
bash scripts/mariadb.sh
bash scripts/postgres.sh
bash tests/ldap.sh
dotnet build TalsaTix.slnx -v q -nologo
MONO_IOMAP=all dotnet test tests/TalsaTix.Tests/TalsaTix.Tests.csproj --no-build -nologo 2>&1 | tee /tmp/talsatix-test.log
summary=$(grep -E "(Passed|Failed)!" /tmp/talsatix-test.log | tail -1)
passed=$(echo "$summary" | sed -E 's/.*Passed: *([0-9]+).*/\1/')
failed=$(echo "$summary" | sed -E 's/.*Failed: *([0-9]+).*/\1/')
echo "${passed:-0} passed, ${failed:-0} failed"
[ "${failed:-1}" = "0" ]
