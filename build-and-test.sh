#!/usr/bin/env bash
# Builds the whole solution, then runs every test project: the net48 ones under Mono with
# xunit.runner.console (inside Xvfb, for the WinForms tests), the net10.0 ones with dotnet test.
# Ends with one line: "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
# The tests' expected dates and times are written for a machine clock in UTC.
export TZ=UTC
# The ASP.NET Core programs the tests start (stand-ins, APIs) watch no config files: inotify instances run out.
export DOTNET_hostBuilder__reloadConfigOnChange=false
dotnet build Selrifen.sln -c Release -nologo -v q -clp:ErrorsOnly || exit 1
# PostgreSQL for the collectors that read a product's PostgreSQL database (the tests make their own databases).
if command -v pg_lsclusters >/dev/null; then
  pg_lsclusters -h | grep -q online || service postgresql start >/dev/null
fi
# The central database for the tests that need one: MariaDB with Database/*.sql behind the SQL Server stand-in.
mkdir -p out
if command -v mariadb >/dev/null; then
  pgrep -x mariadbd >/dev/null || service mariadb start >/dev/null
  Database/create.sh >/dev/null || exit 1
  if ! (exec 3<>/dev/tcp/127.0.0.1/1433) 2>/dev/null; then
    dotnet stubs/SqlServer/bin/Release/SqlServer.dll > out/sqlserver-standin.log 2>&1 &
    standin=$!
    trap 'kill $standin 2>/dev/null' EXIT
    for i in $(seq 100); do (exec 3<>/dev/tcp/127.0.0.1/1433) 2>/dev/null && break; sleep 0.1; done
  fi
fi
# PostgreSQL for the plugins whose host is a PostgreSQL database (010 Avamar, 005 Veeam): the Debian cluster(s).
if command -v pg_lsclusters >/dev/null; then
  pg_lsclusters -h | while read -r version cluster rest; do pg_ctlcluster "$version" "$cluster" start 2>/dev/null; done
fi
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
mkdir -p out/test-results
rm -f out/test-results/*.xml out/test-results/*.trx out/test-results/*.log out/test-results/expected
xvfb=""
command -v xvfb-run >/dev/null && xvfb="xvfb-run -a"
for dll in tests/*/bin/Release/*.Tests.dll; do
  [ -e "$dll" ] || continue
  name=$(basename "$dll" .dll)
  grep -q '<TargetFramework>net10.0' "tests/$name/$name.csproj" && continue
  if [ "$name" = TormeVan.Tests ]; then
    # The web UI's tests wait mostly on the site (an unlicensed main page waits 9 s for its licences before it answers):
    # they run as six parts side by side, each with its own database, application server, site and browser: the
    # browser classes dealt out over four parts, the admin wizards' classes, the rest.
    browser=$(grep -l ChromeDriver tests/TormeVan.Tests/*.cs | xargs -n1 basename | sed 's/\.cs$//' | sort)
    admin="AdminWizardTests ReportTests RolesAndReportSetsTests GlobalSettingsTests"
    parts=""
    for part in 1 2 3 4 5 6; do
      case $part in
        [1234]) filter=$(echo "$browser" | awk -v p=$part 'NR % 4 == p % 4 { printf " -class TormeVan.Tests.%s", $0 }') ;;
        5) filter=$(for c in $admin; do printf -- ' -class TormeVan.Tests.%s' "$c"; done) ;;
        6) filter=$(for c in $browser $admin; do printf -- ' -noclass TormeVan.Tests.%s' "$c"; done) ;;
      esac
      command -v mariadb >/dev/null && SELRIFEN_DB="Selrifen_web$part" Database/create.sh >/dev/null
      echo "$name.$part" >> out/test-results/expected
      APPSERVER_TEST_SQL="127.0.0.1,1433;Selrifen_web$part" timeout 2400 ${xvfb:+$xvfb -n $((90 + part))} mono --debug "$runner" "$dll" \
        -noshadow -nocolor -verbose -xml "out/test-results/$name.$part.xml" $filter > "out/test-results/$name.$part.log" 2>&1 &
      parts="$parts $!"
    done
    wait $parts
    cat out/test-results/$name.*.log
    continue
  fi
  # Each test project starts from a fresh central database.
  command -v mariadb >/dev/null && Database/create.sh >/dev/null
  echo "$name" >> out/test-results/expected
  # Its log names each test as it starts and ends: a run with no result shows the log's end.
  timeout 2400 $xvfb mono --debug "$runner" "$dll" -noshadow -nocolor -verbose -xml "out/test-results/$name.xml" > "out/test-results/$name.log" 2>&1
done
for proj in tests/*/*.Tests.csproj; do
  grep -q '<TargetFramework>net10.0' "$proj" || continue
  name=$(basename "$proj" .csproj)
  command -v mariadb >/dev/null && Database/create.sh >/dev/null
  echo "$name" >> out/test-results/expected
  timeout 2400 dotnet test "$proj" -c Release --no-build --logger "trx;LogFileName=$PWD/out/test-results/$name.trx"
done
python3 - <<'PY'
import glob, os, re, sys
import xml.etree.ElementTree as ET
passed = failed = 0
failures = []
# A long message keeps its start and its end (where a failed run's output tells why).
def brief(message):
    message = (message or "").strip()
    return message if len(message) <= 1300 else message[:300] + " ... " + message[-1000:]
for f in sorted(glob.glob("out/test-results/*.xml")):
    for a in ET.parse(f).getroot().iter("assembly"):
        passed += int(a.get("passed", 0)); failed += int(a.get("failed", 0)) + int(a.get("errors", 0))
        print(f"{a.get('name', f).split('/')[-1]}: {a.get('passed')} passed, {a.get('failed')} failed, {a.get('time')} s")
        # with the test's own lines of its stack trace (where in the test it failed)
        failures += [(t.get("name"), brief(t.findtext("failure/message")) + "".join("\n  " + line.strip() for line in
            (t.findtext("failure/stack-trace") or "").splitlines() if "/tests/" in line)) for t in a.iter("test") if t.get("result") == "Fail"]
        for t in a.iter("test"):
            if float(t.get("time", 0)) > 60: print(f"  slow: {t.get('name')} {t.get('time')} s")
for f in sorted(glob.glob("out/test-results/*.trx")):
    root = ET.parse(f).getroot()
    c = root.find(".//{*}Counters")
    passed += int(c.get("passed", 0)); failed += int(c.get("failed", 0)) + int(c.get("error", 0))
    print(f"{f.split('/')[-1]}: {c.get('passed')} passed, {c.get('failed')} failed")
    failures += [(r.get("testName"), brief(r.findtext(".//{*}Message"))) for r in root.iter("{*}UnitTestResult") if r.get("outcome") == "Failed"]
for name in open("out/test-results/expected").read().split():
    if not any(os.path.exists(f"out/test-results/{name}.{ext}") for ext in ("xml", "trx")):
        log = f"out/test-results/{name}.log"
        tail = "".join(open(log, errors="replace").readlines()[-15:]) if os.path.exists(log) else ""
        failed += 1; failures.append((name, brief("no result: the run crashed or ran past 40 minutes; its log ends:\n" + tail)))
for name, message in failures:
    print(f"FAILED {name}: {message}")
print(f"{passed} passed, {failed} failed")
sys.exit(1 if failed or not passed else 0)
PY
