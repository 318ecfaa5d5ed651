#!/bin/bash
# Installs what a new machine lacks (Mono, Xvfb, the local LDAP directory), builds the
# solution and runs the tests under Mono with a virtual display.
set -e
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! command -v slapd >/dev/null; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete xvfb xauth slapd ldap-utils
fi
dotnet build Backend.slnx
export MONO_IOMAP=all
stubs/ldap/start.sh
trap stubs/ldap/stop.sh EXIT
stubs/ldap/with-hosts.sh xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/Tests.dll "$@"
