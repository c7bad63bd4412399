#!/bin/bash
# Builds, starts the program with a fresh database, runs the tests, and stops everything.
cd "$(dirname "$0")"
./start.sh || exit 1
dotnet test tests/SymelinTests/SymelinTests.csproj --nologo | tee /tmp/symelin-test.log
rc=${PIPESTATUS[0]}
sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\).*/\2 passed, \1 failed/p' /tmp/symelin-test.log
./start.sh stop
exit $rc
