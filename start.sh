#!/usr/bin/env bash
# Builds the launcher, lays out the game folder game/ and starts the launcher in it,
# with the stand-in patch server reached through http_proxy.
set -e
cd "$(dirname "$0")"
dotnet build src -c Release
rm -rf game
cp -r src/bin/Release/net48 game
for n in "" 1 2 3 4 5 6 7 10 11; do : > "game/arc$n.nsa"; done
printf 'Current Version: 1.0' > game/version.txt
(cd stubs/patch && python3 -m zipfile -c ../www/TGD/tgd_patch.rar *)
port=${PATCH_PORT:-8642}
python3 stubs/patch_server.py "$port" &
server=$!
trap 'kill $server' EXIT
cd game
http_proxy=http://127.0.0.1:$port mono DEATH.exe
