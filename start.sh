#!/bin/sh
# Starts the program against the server stand-in on this machine (see README):
# builds, starts stubs/ (server on 127.0.0.1:$PORT, browser xdg-open first on PATH),
# stores that address as the program's domain list, then starts the program.
set -e
cd "$(dirname "$0")"
port=${PORT:-8080}
dotnet build stubs -nologo -v q
dotnet build src -nologo -v q
mono stubs/bin/Debug/net48/stubs.exe "$port" &
trap "kill $!" EXIT
csharp -e "Microsoft.Win32.Registry.CurrentUser.CreateSubKey(\"myjiemakey\").SetValue(\"myjiemakeyInitInfos\", \"127.0.0.1:$port\");"
PATH="$PWD/stubs:$PATH" mono src/bin/Debug/net48/cyberel.exe
