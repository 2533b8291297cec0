#!/bin/sh
# Starts the resource server stand-in and the Player together; type show, click NAME or quit.
set -e
cd "$(dirname "$0")"
dotnet build Game.sln -v q -nologo
dotnet stubs/ResourceServer/bin/Debug/net10.0/ResourceServer.dll < /dev/null &
SERVER=$!
trap 'kill $SERVER' EXIT
dotnet Player/bin/Debug/net10.0/Player.dll
