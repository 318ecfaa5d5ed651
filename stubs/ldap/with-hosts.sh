#!/bin/sh
# Runs CMD... with a private /etc/hosts (the machine's plus the names of Active Directory's
# serverless paths, rootDSE and cn=DisplaySpecifiers,ad, on 127.0.0.1), seen by CMD alone.
H=$(mktemp)
{ cat /etc/hosts; echo "127.0.0.1 localhost rootDSE cn=DisplaySpecifiers,ad"; } > "$H"
exec unshare -m sh -c 'mount --bind "$0" /etc/hosts && rm "$0" && exec "$@"' "$H" "$@"
