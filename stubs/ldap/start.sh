#!/bin/sh
# Stands in for Active Directory: starts Debian's slapd as a plain process on 127.0.0.1:389
# with a fresh database made from seed.ldif and people.ldif in $LDAP_WORK (default
# /tmp/stub-ldap), so every start begins from the seed. stop.sh stops it by its pid.
set -e
D=$(cd "$(dirname "$0")" && pwd)
W=${LDAP_WORK:-/tmp/stub-ldap}
"$D/stop.sh" /run/slapd/slapd.pid   # a slapd started by the package would hold port 389
"$D/stop.sh"
rm -rf "$W" && mkdir -p "$W/db"
cat > "$W/slapd.conf" <<CONF
include /etc/ldap/schema/core.schema
include /etc/ldap/schema/cosine.schema
include /etc/ldap/schema/inetorgperson.schema
include $D/adext.schema
modulepath /usr/lib/ldap
moduleload back_mdb
pidfile $W/slapd.pid
rootDSE $D/rootdse.ldif
allow update_anon
access to dn.subtree="cn=DisplaySpecifiers,cn=Configuration,dc=example,dc=test" by * write
access to * by * read
database mdb
suffix "dc=example,dc=test"
directory $W/db
CONF
for f in seed people; do slapadd -q -f "$W/slapd.conf" -l "$D/$f.ldif"; done
slapd -h ldap://127.0.0.1:389/ -f "$W/slapd.conf"
for i in $(seq 50); do
  ldapsearch -x -H ldap://127.0.0.1:389/ -b "" -s base >/dev/null 2>&1 && exit 0
  sleep 0.2
done
echo "slapd does not answer on 127.0.0.1:389" >&2; exit 1
