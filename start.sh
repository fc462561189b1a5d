#!/usr/bin/env bash
# Starts the module on http://127.0.0.1:$PORT/ (default 8080): creates the SQLite database from
# src/App_Data/schema.sql and stubs/seed.sql when it is missing, then serves src/ with
# fastcgi-mono-server4 (on $FCGI_PORT, default PORT+1) behind nginx. Stops both on exit.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
src=$here/src
port=${PORT:-8080}
fcgi_port=${FCGI_PORT:-$((port + 1))}
db=$src/App_Data/tsbficSubisdyPara.db
[ -f "$db" ] || cat "$src/App_Data/schema.sql" "$here/stubs/seed.sql" | sqlite3 "$db"

run=$(mktemp -d)
cat > "$run/nginx.conf" <<CONF
daemon off;
user root;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
  access_log off;
  client_body_temp_path $run/body;
  fastcgi_temp_path $run/fastcgi;
  server {
    listen 127.0.0.1:$port;
    root $src;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:$fcgi_port;
    }
  }
}
CONF

trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$run"' EXIT
fastcgi-mono-server4 /applications=/:"$src" /socket=tcp:127.0.0.1:$fcgi_port &
nginx -c "$run/nginx.conf" -p "$run" -e "$run/error.log" &
echo "Serving http://127.0.0.1:$port/FrmtsbficSubisdyParaT_tsbficSubisdyPara/Default.aspx?MenuID=M1"
wait -n
