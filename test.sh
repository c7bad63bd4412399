#!/bin/bash
# Builds, starts the program with a fresh database, runs the tests, and stops everything.
cd "$(dirname "$0")"
./start.sh || exit 1
dotnet test tests/SymelinTests/SymelinTests.csproj --nologo
rc=$?
./start.sh stop
exit $rc
