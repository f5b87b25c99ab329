#!/usr/bin/env bash
# Installs and starts what the program and its tests need on this machine: MariaDB (the Ger and
# tenant bases, loaded from db/*.sql), Redis (the response cache), the SMTP server and the stand-ins
# for the outside servers (stubs/services), and the default images under the pathImg folder.
set -euo pipefail
here=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
data=${SISERV_DATA:-/var/lib/siservcore}

need=()
command -v mariadbd >/dev/null || need+=(mariadb-server)
command -v redis-server >/dev/null || need+=(redis-server)
command -v ffmpeg >/dev/null || need+=(ffmpeg)
/usr/bin/python3 -c 'import aiosmtpd' 2>/dev/null || need+=(python3-aiosmtpd)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi

mkdir -p "$data/img" "$data/services"
cp -n "$here"/SiServCore/img/*.png "$data/img/"

mariadb -uroot -e 'select 1' >/dev/null 2>&1 || /etc/init.d/mariadb start >/dev/null
for i in $(seq 30); do mariadb -uroot -e 'select 1' >/dev/null 2>&1 && break; sleep 1; done
mariadb -uroot <<'SQL'
CREATE USER IF NOT EXISTS 'super'@'localhost' IDENTIFIED BY 'DB_PASSWORD_PLACEHOLDER';
CREATE USER IF NOT EXISTS 'super'@'127.0.0.1' IDENTIFIED BY 'DB_PASSWORD_PLACEHOLDER';
GRANT ALL PRIVILEGES ON *.* TO 'super'@'localhost';
GRANT ALL PRIVILEGES ON *.* TO 'super'@'127.0.0.1';
SQL
load() { # base script
  if [ -f "$2" ] && ! mariadb -uroot -e "use \`$1\`" 2>/dev/null; then
    mariadb -uroot -e "CREATE DATABASE \`$1\`" && mariadb -uroot "$1" < "$2"
  fi
}
load germh "$here/db/ger.sql"
load movh "$here/db/movh.sql"

redis-cli ping >/dev/null 2>&1 || redis-server --daemonize yes --save '' >/dev/null

if [ -f "$here/stubs/services/services.py" ] && ! curl -s -o /dev/null http://127.0.0.1:5099/test/sms; then
  nohup python3 "$here/stubs/services/services.py" --port 5099 --data "$data/services" >"$data/services.log" 2>&1 &
fi
if [ -f "$here/stubs/services/smtp.py" ] && ! (exec 3<>/dev/tcp/127.0.0.1/2525) 2>/dev/null; then
  nohup /usr/bin/python3 "$here/stubs/services/smtp.py" --port 2525 --data "$data/services" >"$data/smtp.log" 2>&1 &
fi
for i in $(seq 20); do curl -s -o /dev/null http://127.0.0.1:5099/test/sms && break; [ -f "$here/stubs/services/services.py" ] || break; sleep 0.5; done
