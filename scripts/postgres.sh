#!/usr/bin/env bash
# Starts PostgreSQL (a user's own database for the ETL jobs and tests) with a password login.
set -e
DB_USER="${TALSATIX_DB_USER:-talsatix}"
DB_PASS="${TALSATIX_DB_PASS:-talsatix}"
if ! ls /usr/lib/postgresql/*/bin/postgres >/dev/null 2>&1; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql >/dev/null
fi
if ! su postgres -c "psql -Atc 'select 1'" >/dev/null 2>&1; then
  ver=$(ls /usr/lib/postgresql | sort -V | tail -1)
  if command -v pg_ctlcluster >/dev/null 2>&1 && [ -d /etc/postgresql/$ver/main ]; then
    pg_ctlcluster "$ver" main start
  else
    pg_createcluster "$ver" main --start >/dev/null
  fi
  for i in $(seq 1 30); do su postgres -c "psql -Atc 'select 1'" >/dev/null 2>&1 && break; sleep 1; done
fi
su postgres -c "psql -v ON_ERROR_STOP=1 -q" <<SQL
DO \$\$ BEGIN
  IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = '${DB_USER}') THEN
    CREATE ROLE ${DB_USER} LOGIN SUPERUSER PASSWORD '${DB_PASS}';
  END IF;
END \$\$;
SQL
echo "PostgreSQL ready: ${DB_USER}@localhost:5432"
