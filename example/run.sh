#!/usr/bin/env bash
# Builds the example host, starts the Indonetwork stand-in on localhost:8080 and MariaDB, runs the
# host under Mono, and stops the stand-in when the host exits.
set -e
cd "$(dirname "$0")/.."
dotnet build stubs/Indonetwork -o stubs/Indonetwork/bin/run
dotnet build example -o example/bin/run
mono stubs/Indonetwork/bin/run/Indonetwork.exe http://localhost:8080/ &
site=$!
trap 'kill $site' EXIT
service mariadb status >/dev/null 2>&1 || service mariadb start
mono example/bin/run/Example.exe
