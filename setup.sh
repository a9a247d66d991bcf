#!/usr/bin/env bash
# Installs what the machine lacks (Mono, Xvfb, PostgreSQL), starts PostgreSQL and creates the
# role, the database and the files table. Safe to run again.
set -e
cd "$(dirname "$0")"
need=""
command -v mono >/dev/null || need="$need mono-complete"
command -v xvfb-run >/dev/null || need="$need xvfb xauth"
command -v pg_ctlcluster >/dev/null || need="$need postgresql"
if [ -n "$need" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need
fi
service postgresql start
sql() { su postgres -c "psql -qtAc \"$1\""; }
until sql "select 1" >/dev/null 2>&1; do sleep 1; done
[ "$(sql "select 1 from pg_roles where rolname = 'wordredirector'")" = 1 ] ||
    sql "create role wordredirector login password 'wordredirector'"
[ "$(sql "select 1 from pg_database where datname = 'wordredirector'")" = 1 ] ||
    sql "create database wordredirector owner wordredirector"
PGOPTIONS="-c client_min_messages=warning" PGPASSWORD=wordredirector psql -q -h localhost -U wordredirector -d wordredirector -f src/WordRedirectorLib/schema.sql
