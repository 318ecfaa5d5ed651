#!/bin/sh
# Stops the directory stand-in started by start.sh (or the slapd of the pid file given) by its pid.
P=${1:-${LDAP_WORK:-/tmp/stub-ldap}/slapd.pid}
[ -f "$P" ] || exit 0
pid=$(cat "$P")
kill "$pid" 2>/dev/null
while kill -0 "$pid" 2>/dev/null; do sleep 0.1; done
rm -f "$P"
