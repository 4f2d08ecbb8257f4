#!/usr/bin/env bash
# Builds everything (installing what is missing), starts the SQL Server stand-in on a fresh
# database, and runs the tests under Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
./build.sh
export POS_TEST_PORT=${POS_TEST_PORT:-14330}
db=$(mktemp -d)/pos.db
dotnet stubs/SqlServer/bin/SqlServer.dll "$POS_TEST_PORT" "$db" &
trap 'kill $! 2>/dev/null' EXIT
sleep 2
packages=$(dotnet nuget locals global-packages -l | sed "s/^global-packages: //")
xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Tests.dll -noappdomain -noshadow "$@"
