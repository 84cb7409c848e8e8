#!/usr/bin/env bash
# Gets the sites module's database going: installs PostgreSQL if it is missing, starts it, creates the
# role and database that src/ModuleSettings.json names, and loads src/schema.sql. Run it as root.
set -eu
cd "$(dirname "$0")"
if ! command -v pg_ctlcluster >/dev/null || [ -z "$(pg_lsclusters -h)" ]; then
    apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
fi
# A down cluster owns no socket lock file; a stale one stops the start when its PID is taken again.
pg_lsclusters -h | grep -q online || { rm -f /var/run/postgresql/.s.PGSQL.*.lock; pg_ctlcluster $(pg_lsclusters -h | awk 'NR == 1 { print $1, $2 }') start; }
setting() { sed -n "s/.*GartetecConnectionString.*[\";]$1=\([^;\"]*\).*/\1/p" src/ModuleSettings.json; }
user=$(setting Username) password=$(setting Password) database=$(setting Database)
runuser -u postgres -- psql -q -v ON_ERROR_STOP=1 -v user="$user" -v password="$password" -v database="$database" <<'SQL'
SELECT format('CREATE ROLE %I LOGIN PASSWORD %L', :'user', :'password')
    WHERE NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = :'user') \gexec
SELECT format('CREATE DATABASE %I OWNER %I', :'database', :'user')
    WHERE NOT EXISTS (SELECT 1 FROM pg_database WHERE datname = :'database') \gexec
SQL
PGPASSWORD=$password PGOPTIONS=--client-min-messages=warning psql -q -v ON_ERROR_STOP=1 -h localhost -U "$user" -d "$database" -f src/schema.sql
