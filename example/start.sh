#!/usr/bin/env bash
# The start: builds, runs the leaderboard server stand-in on 127.0.0.1, then the game, which reads the player's commands from standard input.
# Usage: example/start.sh [--data FOLDER]   (the player's files go to FOLDER, default ./playerdata; the server's to
# FOLDER/leaderboard.json)
set -euo pipefail
cd "$(dirname "$0")/.."
port=${LEADERBOARD_PORT:-5080}
data=playerdata prev=
for a in "$@"; do [ "$prev" = --data ] && { data=$a; break; }; prev=$a; done
dotnet build Game.sln -v q -nologo "-clp:NoSummary;ErrorsOnly" >&2
LEADERBOARD_FILE="$data/leaderboard.json" dotnet stubs/Server/bin/Debug/net10.0/Server.dll "$port" >/dev/null &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for _ in $(seq 50); do (echo >/dev/tcp/127.0.0.1/"$port") 2>/dev/null && break; sleep 0.1; done
dotnet example/bin/Debug/net10.0/Example.dll --server "http://127.0.0.1:$port/" "$@"
