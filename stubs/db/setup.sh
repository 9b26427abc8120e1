#!/bin/bash
# Stand-in for the station's database server (SQL Server in production): installs
# PostgreSQL when missing, starts a cluster, creates the role and the database when
# missing and loads the plug-in schema (003_MediaPlanner/sql/schema.sql), the host's
# tables (stubs/db/host.sql) and the demo data (stubs/db/demo.sql) into a new database.
# Usage: setup.sh [DBNAME] [--fresh]   (DBNAME defaults to $MEDIAPLANNER_DBNAME or
# mediaplanner; --fresh drops and recreates the database). Run as root.
set -euo pipefail

DB="${MEDIAPLANNER_DBNAME:-mediaplanner}"
FRESH=0
for arg in "$@"; do
	case "$arg" in
		--fresh|fresh) FRESH=1 ;;
		*) DB="$arg" ;;
	esac
done
ROLE=mediaplanner
PASS=mediaplanner
HERE="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
ROOT="$(cd "$HERE/../.." && pwd)"

if ! ls /usr/lib/postgresql/*/bin/postgres >/dev/null 2>&1; then
	export DEBIAN_FRONTEND=noninteractive
	apt-get update -qq >/dev/null
	apt-get install -y -qq postgresql >/dev/null
fi

VER="$(ls /usr/lib/postgresql | sort -n | tail -1)"
if ! grep -q "^$VER main " <<<"$(pg_lsclusters -h)"; then
	pg_createcluster "$VER" main >/dev/null
fi
CLUSTER="$(grep "^$VER main " <<<"$(pg_lsclusters -h)")"
PORT="$(awk '{ print $3 }' <<<"$CLUSTER")"
if ! grep -q " online" <<<"$CLUSTER"; then
	pg_ctlcluster "$VER" main start
fi
for _ in $(seq 1 30); do
	pg_isready -q -h localhost -p "$PORT" && break
	sleep 1
done
pg_isready -q -h localhost -p "$PORT"

export PGOPTIONS='-c client_min_messages=warning'
su_psql() { runuser -u postgres -- psql -qAtX -v ON_ERROR_STOP=1 -p "$PORT" -d postgres "$@"; }

if [ -z "$(su_psql -c "SELECT 1 FROM pg_roles WHERE rolname = '$ROLE'")" ]; then
	su_psql -c "CREATE ROLE $ROLE LOGIN PASSWORD '$PASS'"
fi
if [ "$FRESH" = 1 ]; then
	su_psql -c "DROP DATABASE IF EXISTS \"$DB\" WITH (FORCE)"
fi
if [ -z "$(su_psql -c "SELECT 1 FROM pg_database WHERE datname = '$DB'")" ]; then
	su_psql -c "CREATE DATABASE \"$DB\" OWNER $ROLE"
	REPORTS="$(mktemp)"
	bash "$ROOT/003_MediaPlanner/reports/make-sql.sh" >"$REPORTS"
	PGPASSWORD="$PASS" psql -qAtX -v ON_ERROR_STOP=1 -h localhost -p "$PORT" -U "$ROLE" -d "$DB" \
		-1 -f "$ROOT/003_MediaPlanner/sql/schema.sql" -f "$REPORTS" -f "$HERE/host.sql" -f "$HERE/demo.sql" >/dev/null \
		|| { su_psql -c "DROP DATABASE \"$DB\" WITH (FORCE)"; exit 1; }
	# The demo phonograms' files: one silent sound shipped here, at this checkout's path.
	PGPASSWORD="$PASS" psql -qAtX -v ON_ERROR_STOP=1 -h localhost -p "$PORT" -U "$ROLE" -d "$DB" \
		-v file="$HERE/audio/silence.wav" >/dev/null <<<"UPDATE ph SET filename = :'file';"
	rm -f "$REPORTS"
fi
