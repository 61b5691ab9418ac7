#!/bin/bash
# Builds the site and serves it at http://127.0.0.1:8080/ until Ctrl-C.
set -e
cd "$(dirname "$0")"
dotnet build src
(cd src && npm install)
mkdir -p run
fastcgi-mono-server4 /applications=/:"$PWD/src/" /socket=tcp:127.0.0.1:9000 &
nginx -p "$PWD/run" -c "$PWD/nginx.conf" &
trap 'kill $(jobs -p) 2>/dev/null; exit' INT TERM
wait
