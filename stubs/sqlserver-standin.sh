#!/usr/bin/env bash
# SQL Server stand-in: Microsoft SQL Server can't be had here, so a private MariaDB (Debian's mariadb-server) takes
# its place, behind the ADO.NET provider stubs/SqlServerStandIn that translates the code's T-SQL.
#   start  start the private server (initialised on first use) and create database dbo anew from
#          src/Schema/ElvoNex.Edifact.sql (user elvonex/elvonex)
#   stop   stop it
# Environment: ELVONEX_DB_DIR (default /tmp/elvonex-mariadb), ELVONEX_DB_PORT (default 3407),
#              ELVONEX_DB_SCHEMA (default src/Schema/ElvoNex.Edifact.sql of this repo).
set -euo pipefail

DIR=${ELVONEX_DB_DIR:-/tmp/elvonex-mariadb}
PORT=${ELVONEX_DB_PORT:-3407}
ROOT=$(cd "$(dirname "$0")/.." && pwd)
SCHEMA=${ELVONEX_DB_SCHEMA:-$ROOT/src/Schema/ElvoNex.Edifact.sql}
SOCK=$DIR/mysqld.sock
PIDFILE=$DIR/mysqld.pid
CLIENT=(mariadb --no-defaults --user=root --socket="$SOCK")

laeuft() { mariadb-admin --no-defaults --user=root --socket="$SOCK" ping >/dev/null 2>&1; }

# The schema is T-SQL; these few rules make its DDL MariaDB's (the code's own SQL goes through the provider).
schema_fuer_mariadb() {
  sed -e '/-- BEGIN SQL Server only/,/-- END SQL Server only/d' \
      -e '/^[[:space:]]*GO[[:space:]]*$/d' \
      -e 's/IDENTITY([0-9]*, *[0-9]*)/AUTO_INCREMENT/g' \
      -e 's/\bTINYINT\b/TINYINT UNSIGNED/g' \
      -e 's/\bBIT\b/BOOLEAN/g' "$1"
}

start() {
  if ! command -v mariadbd >/dev/null; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null
  fi
  mkdir -p "$DIR"
  if ! laeuft; then
    if [ ! -d "$DIR/data/mysql" ]; then
      rm -rf "$DIR/data"
      mariadb-install-db --no-defaults --user="$(id -un)" --datadir="$DIR/data" --lower-case-table-names=1 --auth-root-authentication-method=socket \
        --skip-test-db >"$DIR/install.log" 2>&1 || { cat "$DIR/install.log" >&2; exit 1; }
    fi
    setsid mariadbd --no-defaults --user="$(id -un)" --datadir="$DIR/data" --socket="$SOCK" --pid-file="$PIDFILE" \
      --port="$PORT" --bind-address=127.0.0.1 --skip-name-resolve --lower-case-table-names=1 \
      --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci --skip-log-bin \
      --innodb-buffer-pool-size=64M --innodb-log-file-size=16M --innodb-flush-log-at-trx-commit=2 \
      --sql-mode=STRICT_TRANS_TABLES,ERROR_FOR_DIVISION_BY_ZERO,NO_ENGINE_SUBSTITUTION --log-error="$DIR/mariadb.err" >/dev/null 2>&1 &
    for _ in $(seq 1 100); do laeuft && break; sleep 0.2; done
    laeuft || { echo "MariaDB did not start, see $DIR/mariadb.err:" >&2; tail -20 "$DIR/mariadb.err" >&2; exit 1; }
  fi
  { cat <<'SQL'
DROP DATABASE IF EXISTS dbo;
CREATE DATABASE dbo CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE USER IF NOT EXISTS 'elvonex'@'%' IDENTIFIED BY 'elvonex';
GRANT ALL PRIVILEGES ON dbo.* TO 'elvonex'@'%';
USE dbo;
SQL
    schema_fuer_mariadb "$SCHEMA"
  } | "${CLIENT[@]}"
  echo "SQL Server stand-in (MariaDB) ready on 127.0.0.1:$PORT, database dbo, user elvonex"
}

stop() {
  if laeuft; then
    mariadb-admin --no-defaults --user=root --socket="$SOCK" shutdown
  fi
  echo "SQL Server stand-in stopped"
}

case "${1:-}" in
  start) start ;;
  stop) stop ;;
  *) echo "usage: $0 start|stop" >&2; exit 2 ;;
esac
