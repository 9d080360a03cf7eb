#!/usr/bin/env bash
# Installs MariaDB from Debian's packages when it is missing, starts it on this machine when it is
# not running, creates the database and user of the library's default connection setting
# (IFMS_HANDY_DB, see README.md) and loads db/schema.sql. Running it again is harmless.
set -euo pipefail
cd "$(dirname "$0")"

if ! command -v mariadbd >/dev/null 2>&1 && [ ! -x /usr/sbin/mariadbd ]; then
  export DEBIAN_FRONTEND=noninteractive
  apt-get update -q
  apt-get install -y -q mariadb-server
fi

if ! mariadb-admin ping --silent >/dev/null 2>&1; then
  service mariadb start >/dev/null 2>&1 || (mariadbd-safe >/dev/null 2>&1 &)
  for _ in $(seq 60); do
    mariadb-admin ping --silent >/dev/null 2>&1 && break
    sleep 1
  done
  mariadb-admin ping --silent
fi

mariadb <<'SQL'
CREATE DATABASE IF NOT EXISTS ifms_handy CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'ifms'@'localhost' IDENTIFIED BY 'ifms';
GRANT ALL PRIVILEGES ON ifms_handy.* TO 'ifms'@'localhost';
SQL
mariadb ifms_handy < schema.sql
