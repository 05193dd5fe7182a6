#!/usr/bin/env bash
# Installs and starts what is needed, builds, and runs the tests under Mono.
. "$(dirname "$0")/setup.sh"
# A failed build fails the command (pipefail), so no stale build is tested.
set -o pipefail
dotnet build tests/RVServer.Tests.csproj -v q -nologo | grep -E "error|Build succeeded"
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
set +e
mono "$runner" tests/bin/Debug/net48/RVServer.Tests.dll -noshadow | tee /tmp/rvadmin-tests.log
status=${PIPESTATUS[0]}
# The plain closing line: N passed, N failed.
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' /tmp/rvadmin-tests.log |
    awk '{ print $1 - $2 - $3 - $4 " passed, " $2 + $3 " failed, " $4 " skipped" }'
exit $status
