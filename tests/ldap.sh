#!/usr/bin/env bash
# Starts a directory for the domain log-in test: Debian's slapd on 127.0.0.1:$TALSATIX_LDAP_PORT
# (default 3389) with its own config and data under $TALSATIX_LDAP_DIR, suffix
# dc=talsatix,dc=local, and one account uid=dave,dc=talsatix,dc=local with password DavePass1.
# OpenLDAP binds by distinguished name, so that DN is the account's user name.
set -eo pipefail
PORT="${TALSATIX_LDAP_PORT:-3389}"
DIR="${TALSATIX_LDAP_DIR:-/tmp/talsatix-ldap-$PORT}"
URL="ldap://127.0.0.1:$PORT"
if ! command -v slapd >/dev/null 2>&1 && [ ! -x /usr/sbin/slapd ] || ! command -v ldapadd >/dev/null 2>&1; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq slapd ldap-utils >/dev/null
fi
ldapwhoami -x -H "$URL" -D uid=dave,dc=talsatix,dc=local -w DavePass1 >/dev/null 2>&1 && exit 0
[ -f "$DIR/slapd.pid" ] && kill "$(cat "$DIR/slapd.pid")" 2>/dev/null && sleep 1
rm -rf "$DIR" && mkdir -p "$DIR/db"
cat > "$DIR/slapd.conf" <<CONF
include /etc/ldap/schema/core.schema
include /etc/ldap/schema/cosine.schema
include /etc/ldap/schema/inetorgperson.schema
pidfile $DIR/slapd.pid
modulepath /usr/lib/ldap
moduleload back_mdb
database mdb
suffix "dc=talsatix,dc=local"
rootdn "cn=admin,dc=talsatix,dc=local"
rootpw AdminPass1
directory $DIR/db
CONF
/usr/sbin/slapd -f "$DIR/slapd.conf" -h "$URL/"
for _ in $(seq 20); do ldapsearch -x -H "$URL" -s base -b "" >/dev/null 2>&1 && break; sleep 0.5; done
ldapadd -x -H "$URL" -D cn=admin,dc=talsatix,dc=local -w AdminPass1 >/dev/null <<LDIF
dn: dc=talsatix,dc=local
objectClass: dcObject
objectClass: organization
o: talsatix
dc: talsatix

dn: uid=dave,dc=talsatix,dc=local
objectClass: inetOrgPerson
uid: dave
cn: Dave
sn: Dir
mail: dave@talsatix.local
userPassword: DavePass1
LDIF
echo "LDAP directory on $URL"
