#!/bin/bash
# Arranca PostgreSQL (paquete apt "postgresql" de Debian), crea el rol y la base "proteo" y aplica
# 001_nuevoProteoFrameworkInfraestruct/sql/esquema.sql. Se ejecuta como root y se puede repetir.
# Cadena de conexión resultante: Host=127.0.0.1;Port=5432;Username=proteo;Password=proteo;Database=proteo
set -euo pipefail
RAIZ="$(cd "$(dirname "$0")/.." && pwd)"
VERSION="$(ls /usr/lib/postgresql | sort -V | tail -1)"

if ! pg_lsclusters -h | awk '{print $1" "$2}' | grep -qx "$VERSION main"; then
    pg_createcluster "$VERSION" main
fi
if ! pg_lsclusters -h | awk -v v="$VERSION" '$1==v && $2=="main" {print $4}' | grep -qx online; then
    pg_ctlcluster "$VERSION" main start || service postgresql start
fi
for _ in $(seq 1 30); do
    pg_isready -q -h 127.0.0.1 -p 5432 && break
    sleep 1
done

psql_postgres() { (cd / && runuser -u postgres -- psql -v ON_ERROR_STOP=1 -qtA "$@"); }
if [ -z "$(psql_postgres -c "SELECT 1 FROM pg_roles WHERE rolname = 'proteo'")" ]; then
    psql_postgres -c "CREATE ROLE proteo LOGIN PASSWORD 'proteo'"
fi
if [ -z "$(psql_postgres -c "SELECT 1 FROM pg_database WHERE datname = 'proteo'")" ]; then
    psql_postgres -c "CREATE DATABASE proteo OWNER proteo"
fi

PGPASSWORD=proteo PGOPTIONS="-c client_min_messages=warning" psql -v ON_ERROR_STOP=1 -q -h 127.0.0.1 -p 5432 -U proteo -d proteo \
    -f "$RAIZ/001_nuevoProteoFrameworkInfraestruct/sql/esquema.sql"
echo "PostgreSQL listo: base proteo en 127.0.0.1:5432"
