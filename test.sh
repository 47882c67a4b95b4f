#!/bin/bash
# Builds every project of the solution and runs all tests under Mono; prints "N passed, N failed".
set -e
cd "$(dirname "$0")"
dotnet build DBTYP.sln -nologo -v quiet
set +e
RUN=""; [ -n "$DISPLAY" ] || RUN="xvfb-run -a"
MONO_IOMAP=all $RUN mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe tests/bin/Debug/Tests.dll -noappdomain -parallel none | tee /tmp/dbtyp-tests.log
rc=${PIPESTATUS[0]}
total=$(grep -o 'Total: [0-9]*' /tmp/dbtyp-tests.log | tail -1 | grep -o '[0-9]*')
failed=$(grep -o 'Failed: [0-9]*' /tmp/dbtyp-tests.log | tail -1 | grep -o '[0-9]*')
errors=$(grep -o 'Errors: [0-9]*' /tmp/dbtyp-tests.log | tail -1 | grep -o '[0-9]*')
bad=$(( ${failed:-0} + ${errors:-0} ))
[ -n "$total" ] || { bad=1; rc=1; }
echo "$(( ${total:-0} - ${failed:-0} - ${errors:-0} )) passed, $bad failed"
exit $rc
