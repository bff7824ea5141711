#!/usr/bin/env bash
# Creates the product's central database on a running MariaDB, fresh, from the .sql files beside this
# script in name order, and the SQL login the product uses through the SQL Server stand-in
# (stubs/SqlServer). Installs nothing. Run as root: MariaDB's root logs in over its socket.
# Settings (environment): SELRIFEN_DB (Selrifen), SELRIFEN_DB_USER (sa), SELRIFEN_DB_PASSWORD (Selrifen-1),
# MARIADB (the client command, "mariadb").
set -euo pipefail
cd "$(dirname "$0")"
db="${SELRIFEN_DB:-Selrifen}"
user="${SELRIFEN_DB_USER:-sa}"
password="${SELRIFEN_DB_PASSWORD:-Selrifen-1}"
read -r -a client <<< "${MARIADB:-mariadb}"

"${client[@]}" <<SQL
DROP DATABASE IF EXISTS \`$db\`;
CREATE DATABASE \`$db\` CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE USER IF NOT EXISTS '$user'@'localhost' IDENTIFIED BY '$password';
CREATE USER IF NOT EXISTS '$user'@'127.0.0.1' IDENTIFIED BY '$password';
ALTER USER '$user'@'localhost' IDENTIFIED BY '$password';
ALTER USER '$user'@'127.0.0.1' IDENTIFIED BY '$password';
GRANT ALL ON \`$db\`.* TO '$user'@'localhost';
GRANT ALL ON \`$db\`.* TO '$user'@'127.0.0.1';
SQL

for f in [0-9]*.sql; do
  "${client[@]}" "$db" < "$f"
done
echo "database $db created from $(ls [0-9]*.sql | wc -l) file(s); login $user"
