#!/usr/bin/env bash
# Creates the database jalrimex (utf8mb4) and its user jalrimex@127.0.0.1 (password jalrimex) on the
# local MariaDB, then loads every db/*.sql file in name order (tables, procedures, seed rows; name new
# files after their order and job, e.g. 010_auth_tables.sql, 020_auth_procs.sql).
# The database is dropped and made anew on every run, so the files need no IF NOT EXISTS.
# Each file goes to the mariadb client as it is: statements end with ';'; a procedure stands between
# "DELIMITER $$" and "DELIMITER ;" and ends with "END$$".
# Runs as root, whom the server knows through its socket; set MYSQL to use another account.
set -euo pipefail
cd "$(dirname "$0")"
mysql=${MYSQL:-mariadb -uroot}
$mysql <<'SQL'
DROP DATABASE IF EXISTS jalrimex;
CREATE DATABASE jalrimex CHARACTER SET utf8mb4;
CREATE OR REPLACE USER 'jalrimex'@'127.0.0.1' IDENTIFIED BY 'jalrimex';
GRANT ALL PRIVILEGES ON jalrimex.* TO 'jalrimex'@'127.0.0.1';
SQL
for f in *.sql; do
  [ -e "$f" ] || continue
  $mysql jalrimex < "$f"
done
