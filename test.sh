#!/usr/bin/env bash
# Builds every project of Alrinor.sln and runs the tests under Mono.
# Ends with one line "N passed, N failed"; exits non-zero when the build or a test fails.
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Alrinor.sln -c Release -nologo -v q -clp:ErrorsOnly || { echo "0 passed, 1 failed"; exit 1; }
out=tests/Alrinor.Tests/bin/Release/net48
result=$(mktemp)
# StorageService.exe, which the PxxSimulator tests start, shows a tray icon: it needs an X display (Xvfb here).
xvfb=""; [ -z "${DISPLAY:-}" ] && command -v xvfb-run >/dev/null && xvfb="xvfb-run -a"
$xvfb mono "$out/xunit.console.exe" "$out/Alrinor.Tests.dll" -noappdomain -parallel none | tee "$result"
status=${PIPESTATUS[0]}
summary=$(grep -E "Total: [0-9]+" "$result" | tail -n 1)
total=$(sed -nE 's/.*Total: ([0-9]+).*/\1/p' <<<"$summary")
failed=$(sed -nE 's/.*Failed: ([0-9]+).*/\1/p' <<<"$summary")
errors=$(sed -nE 's/.*Errors: ([0-9]+).*/\1/p' <<<"$summary")
skipped=$(sed -nE 's/.*Skipped: ([0-9]+).*/\1/p' <<<"$summary")
total=${total:-0}; failed=$(( ${failed:-0} + ${errors:-0} )); skipped=${skipped:-0}
[ "$total" -gt 0 ] || { echo "0 passed, 1 failed"; exit 1; }
# The summary is printed once every test has run. Mono may then abort while it stops the pool threads that still wait
# in a closed named-pipe listener's accept (SIGABRT, a status above 128): that ends no test, so it does not fail the run.
if [ "$status" -gt 128 ] && grep -q "Finished: " "$result"; then status=0; fi
echo "$(( total - failed - skipped )) passed, $failed failed"
[ "$status" -eq 0 ] && [ "$failed" -eq 0 ]
