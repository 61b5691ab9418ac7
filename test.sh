#!/bin/bash
# Starts the site through start.sh, checks each job over HTTP and in headless Chromium, stops it.
cd "$(dirname "$0")"
./start.sh & site=$!
U=http://127.0.0.1:8080
for i in $(seq 300); do curl -sf $U/ >/dev/null && break; sleep 1; done
pass=0 fail=0
check() { # name, output, then each text the output must hold
    local p ok=1
    for p in "${@:3}"; do grep -q -- "$p" <<<"$2" || ok=; done
    if [ $ok ]; then pass=$((pass+1)); else fail=$((fail+1)); echo "FAIL: $1"; fi
}
dom() { chromium --headless --no-sandbox --disable-gpu --disable-background-networking --disable-component-update \
    --disable-sync --no-first-run --user-data-dir=$(mktemp -d) --virtual-time-budget=5000 --dump-dom $U$1 2>/dev/null; }
get() { curl -s -w ' %{http_code}' $U$1; }
post() { curl -s -H 'Content-Type: application/json' -d "$1" $U/Home/SaveGridData; }
users=('gridcell">Daniel<' 'gridcell">Clara<' 'gridcell">Tomas<')

check home "$(get /)" /Home/KendoGrid\" /Home/KendoGridWithCheckBoxV1\" /Home/SaveGridData\" /User\" /User/IndexWithKendoGrid\"
for page in /Home/KendoGrid /Home/KendoGridWithCheckBoxV1 /Home/SaveGridData /User/IndexWithKendoGrid; do
    check "grid $page" "$(dom $page)" "${users[@]}"
done
check "save two" "$(post '{"users":[{"UserId":1},{"UserId":2}]}')" '^{"Result":2}$'
check "save none" "$(post '{}')" '^{"Result":0}$'
check "user list" "$(get /User)" '>Daniel<' '>Clara<' '>Tomas<' /User/Details/1\" /User/Details/2\" /User/Details/3\"
check details "$(get /User/Details/3)" '>Tomas<' '>Brandt<' '>tomas.brandt@corp.example<' ' 200$'
check "details of no user" "$(get /User/Details/99)" '<dd></dd>' ' 200$'
check "search cl" "$(get /User/SearchUsers?searchString=cl)" '^\[{"UserId":2,[^}]*}\] 200$'
check "search EXAMPLE" "$(get /User/SearchUsers?searchString=EXAMPLE)" '"UserId":1,' '"UserId":2,' '"UserId":3,'
check "search without text" "$(get /User/SearchUsers)" '"UserId":1,' '"UserId":2,' '"UserId":3,' ' 200$'

kill $site; wait $site
echo "$pass passed, $fail failed"
[ $fail = 0 ]
