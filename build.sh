#!/usr/bin/env bash
# Builds every part and assembles the install layout in dist/ (git-ignored):
#   dist/MainExecute.exe, dist/version, dist/config/, dist/fg4600.dll (SQLite, from the shipped schema),
#   dist/bin/B-BelreVo.exe and its libraries, dist/software/ (where the invoicing software is installed),
#   and the native stand-ins of stubs/native where Const.cs names them.
# "./build.sh test" then runs the tests under Xvfb and prints "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
DIST=$ROOT/dist

dotnet build ZalvoTec.slnx -c Release -v q -nologo
mkdir -p "$DIST/bin" "$DIST/config" "$DIST/employ" "$DIST/devices" "$DIST/software" "$DIST/core/fg" "$DIST/core/sxb/invoice" "$DIST/core/sxb/token"

# native stand-ins
gcc -shared -fPIC -O2 -o "$DIST/Invoice.so" stubs/native/Invoice.c -lsqlite3
gcc -shared -fPIC -O2 -o "$DIST/bin/libwin32.so" stubs/native/win32.c
gcc -shared -fPIC -O2 -o "$DIST/getCert.so" stubs/native/getCert.c
gcc -shared -fPIC -O2 -o "$DIST/ReadAreaCode.so" stubs/native/ReadAreaCode.c
gcc -shared -fPIC -O2 -o "$DIST/core/fg/fgOrderPro.so" stubs/native/fgOrderPro.c stubs/native/getCert.c -lpthread
gcc -shared -fPIC -O2 -o "$DIST/core/sxb/invoice/LibBus.so" stubs/native/LibBus.c stubs/native/getCert.c -lsqlite3
gcc -shared -fPIC -O2 -o "$DIST/core/sxb/token/JX_SDK.so" stubs/native/JX_SDK.c stubs/native/getCert.c -lsqlite3

# managed parts
cp MainExecute/bin/Release/MainExecute.exe* "$DIST/"
if [ -e ZalvoTec/bin/Release/B-BelreVo.exe ]; then
  cp ZalvoTec/bin/Release/*.dll ZalvoTec/bin/Release/B-BelreVo.exe* "$DIST/bin/"
fi

# settings and database: shipped with the main code; an existing layout keeps its own
for f in config/config.xml config/gysInfo.xml config/gys version; do
  [ -e "$DIST/$f" ] || cp "ZalvoTec/$f" "$DIST/$f"
done
[ -e "$DIST/fg4600.dll" ] || python3 -c "import sqlite3,sys; sqlite3.connect(sys.argv[1]).executescript(open(sys.argv[2]).read())" \
  "$DIST/fg4600.dll" ZalvoTec/config/fg4600.sql

if [ "${1:-}" = test ]; then
  # The runner is put beside the tests, so the program's code that reads ..\config relative to
  # Application.StartupPath finds the settings a test puts at tests/ZalvoTec.Tests/bin/config.
  cp ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/* tests/ZalvoTec.Tests/bin/Release/
  export ZALVO_DIST=$DIST MONO_IOMAP=all
  # Threads of the program that are not background ones can keep the runner alive once the
  # tests are done, so it is ended after its summary.
  (cd tests/ZalvoTec.Tests/bin/Release && exec xvfb-run -a -s "-screen 0 1280x1024x24" mono xunit.console.exe ZalvoTec.Tests.dll -noappdomain -parallel none) > test.log 2>&1 &
  runner=$!
  while kill -0 $runner 2>/dev/null && ! grep -q "Total: " test.log; do sleep 1; done
  sleep 2
  pkill -P $runner || true
  wait $runner || true
  cat test.log
  # the runner's summary: "=== TEST EXECUTION SUMMARY ===" ... "Total: N, Errors: N, Failed: N, Skipped: N"
  total=$(grep -oE 'Total: [0-9]+' test.log | tail -1 | grep -oE '[0-9]+' || echo 0)
  failed=$(grep -oE 'Failed: [0-9]+' test.log | tail -1 | grep -oE '[0-9]+' || echo 0)
  errors=$(grep -oE 'Errors: [0-9]+' test.log | tail -1 | grep -oE '[0-9]+' || echo 0)
  skipped=$(grep -oE 'Skipped: [0-9]+' test.log | tail -1 | grep -oE '[0-9]+' || echo 0)
  echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
  [ "$total" -gt 0 ] && [ $((failed + errors)) -eq 0 ]
fi
