#!/usr/bin/env bash
# Starts the site at http://127.0.0.1:8080/: MariaDB if it isn't running, the schema, the build,
# then fastcgi-mono-server4 behind nginx. Returns once the home page answers.
set -e
cd "$(dirname "$0")"
if ! mysqladmin ping >/dev/null 2>&1; then
    (mysqld_safe >/dev/null 2>&1 &)
    for i in $(seq 60); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
fi
mysql < src/App_Data/QL_TRANGSUC.sql
dotnet build src -v q -nologo
pkill -f fastcgi-mono-server4 || true
[ -f /tmp/da_web_nginx.pid ] && kill "$(cat /tmp/da_web_nginx.pid)" 2>/dev/null || true
sleep 1
export MONO_IOMAP=all
nohup fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 >/tmp/da_web_mono.log 2>&1 &
nginx -p "$PWD/" -c nginx.conf
for i in $(seq 120); do curl -sf -o /dev/null http://127.0.0.1:8080/Display/TrangChu && exit 0; sleep 2; done
echo "The site did not answer" >&2
exit 1
