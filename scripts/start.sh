#!/usr/bin/env bash
# Starts RV Admin here: MariaDB up, schema loaded, stand-ins in place, then the program itself.
. "$(dirname "$0")/setup.sh"
dotnet build src/RVServer.csproj -v q -nologo | grep -E "error|Build succeeded" || true
cd src/bin/Debug/net48
exec mono RVServer.exe
