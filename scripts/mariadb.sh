#!/usr/bin/env bash
# Installs MariaDB if missing, starts it, and creates the login that the app's connection
# string uses (TCP, password; root keeps the unix socket only). Used by the README and .ci/run.
set -e
DB_USER="${TALSATIX_DB_USER:-talsatix}"
DB_PASS="${TALSATIX_DB_PASS:-talsatix}"
if ! command -v mariadbd >/dev/null 2>&1 && ! command -v mysqld >/dev/null 2>&1; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null
fi
# Table names in the code's SQL differ in case from the model's (as on Windows MySQL).
if [ ! -f /etc/mysql/mariadb.conf.d/99-talsatix.cnf ]; then
  printf '[mysqld]\nlower_case_table_names=1\nlog_bin_trust_function_creators=1\nevent_scheduler=ON\n' > /etc/mysql/mariadb.conf.d/99-talsatix.cnf
  mysqladmin --protocol=socket shutdown >/dev/null 2>&1 || true; sleep 2
fi
if ! mysqladmin --protocol=socket ping >/dev/null 2>&1; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  (mysqld_safe --user=mysql >/tmp/mariadb.log 2>&1 &)
  for i in $(seq 1 60); do mysqladmin --protocol=socket ping >/dev/null 2>&1 && break; sleep 1; done
fi
mysql --protocol=socket -uroot <<SQL
CREATE USER IF NOT EXISTS '${DB_USER}'@'localhost' IDENTIFIED BY '${DB_PASS}';
CREATE USER IF NOT EXISTS '${DB_USER}'@'127.0.0.1' IDENTIFIED BY '${DB_PASS}';
GRANT ALL PRIVILEGES ON *.* TO '${DB_USER}'@'localhost' WITH GRANT OPTION;
GRANT ALL PRIVILEGES ON *.* TO '${DB_USER}'@'127.0.0.1' WITH GRANT OPTION;
FLUSH PRIVILEGES;
SQL
echo "MariaDB ready: ${DB_USER}@localhost:3306"
