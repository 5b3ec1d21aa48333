#!/usr/bin/env bash
# Starts Debian's PostgreSQL (the stand-in for the SQL Server of the real installation), creates
# the role and the two databases named in App.config and in the master table, and loads the SQL
# files beside this script. Run as root; it starts again from empty databases each time.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
ver=$(ls /etc/postgresql | sort -n | tail -1)
pg_ctlcluster "$ver" main start 2>/dev/null || pg_ctlcluster "$ver" main status >/dev/null
for i in $(seq 30); do su postgres -c "pg_isready -q" && break; sleep 1; done
psql_() { su postgres -c "psql -v ON_ERROR_STOP=1 -q $*"; }
psql_ "-c 'DROP DATABASE IF EXISTS printerapp_master'"
psql_ "-c 'DROP DATABASE IF EXISTS printerapp_empresa'"
psql_ "-c 'DROP ROLE IF EXISTS printerapp'"
psql_ "-c \"CREATE ROLE printerapp LOGIN PASSWORD 'printerapp'\""
psql_ "-c 'CREATE DATABASE printerapp_master OWNER printerapp'"
psql_ "-c 'CREATE DATABASE printerapp_empresa OWNER printerapp'"
export PGPASSWORD=printerapp
psql -h localhost -U printerapp -d printerapp_master -v ON_ERROR_STOP=1 -q -f "$here/01_master.sql"
psql -h localhost -U printerapp -d printerapp_empresa -v ON_ERROR_STOP=1 -q -f "$here/02_schema.sql" -f "$here/03_seed.sql"
