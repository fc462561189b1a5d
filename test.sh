#!/usr/bin/env bash
# Installs what the module needs (Debian packages, npm packages), builds it and runs the tests,
# which start the module on free loopback ports with a fresh database. Ends with "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")"
packages="mono-devel mono-fastcgi-server4 nginx-light sqlite3"
if ! dpkg -s $packages >/dev/null 2>&1; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y $packages
fi
(cd src && npm install --no-audit --no-fund && dotnet build)
status=0
dotnet test tests/ModuleTests 2>&1 | tee test.log || status=$?
summary=$(grep -Eo 'Failed: +[0-9]+, Passed: +[0-9]+' test.log | tail -n 1)
rm -f test.log
echo "$summary" | awk '{ gsub(",", ""); print $4 " passed, " $2 " failed" }'
exit $status
