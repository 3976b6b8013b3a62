#!/bin/bash
# Starts the site: MariaDB with the database, the build, fastcgi-mono-server4 and nginx on http://127.0.0.1:8080/
set -e
cd "$(dirname "$0")"
mysqladmin ping >/dev/null 2>&1 || service mariadb start
mysql < db/security.sql
dotnet build Security.csproj -nologo -v q
pkill -f fastcgi-mono-server4 || true
nginx -p "$PWD" -c nginx.conf -s quit 2>/dev/null || true
sleep 1
# DIRECTORIO: the accounts of the company directory's stand-in (stubs/).
DIRECTORIO="$PWD/stubs/directorio.txt" nohup fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 \
    > /tmp/security-mono.log 2>&1 &
nginx -p "$PWD" -c nginx.conf
for i in $(seq 60); do
    curl -s -o /dev/null -w '%{http_code}' http://127.0.0.1:8080/Login.aspx | grep -q 200 && break
    sleep 2
done
echo "http://127.0.0.1:8080/Login.aspx"
