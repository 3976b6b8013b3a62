#!/bin/bash
# Starts the site, then runs the tests against it.
set -e
cd "$(dirname "$0")"
./start.sh
dotnet test tests/Security.Tests.csproj -nologo
