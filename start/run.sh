#!/usr/bin/env bash
# Starts the content server stand-in on 127.0.0.1:48931 (the host that src/Resources/HostInfo.json names), then the
# start program with the arguments given (e.g. --frames 600); the server is stopped when the program ends.
set -euo pipefail
cd "$(dirname "$0")/.."
port=48931
dotnet build stubs/ContentServer/ContentServer.csproj -nologo -v q
dotnet build start/Start.csproj -nologo -v q
dotnet stubs/ContentServer/bin/Debug/net10.0/ContentServer.dll "$port" stubs/ContentServer/Content &
server=$!
trap 'kill "$server" 2>/dev/null || true' EXIT
for _ in $(seq 100); do
  (echo > "/dev/tcp/127.0.0.1/$port") 2>/dev/null && break
  sleep 0.1
done
dotnet start/bin/Debug/net10.0/Start.dll "$@"
