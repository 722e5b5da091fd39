#!/bin/bash
# Builds the screen into web/bin, creates web/App_Data/ixlelin.db from db/ixlelin.sql when it is absent,
# and serves web/ with fastcgi-mono-server4 behind nginx, both on 127.0.0.1 only.
# IXLELIN_PORT (default 8080) is nginx's port, IXLELIN_FASTCGI_PORT (default 9000) the FastCGI server's.
set -e
cd "$(dirname "$0")"
PORT="${IXLELIN_PORT:-8080}"
FASTCGI_PORT="${IXLELIN_FASTCGI_PORT:-9000}"
RUN=/tmp/ixlelin-$PORT

dotnet build src -o web/bin
mkdir -p web/App_Data "$RUN"
[ -f web/App_Data/ixlelin.db ] || sqlite3 web/App_Data/ixlelin.db < db/ixlelin.sql

cat > "$RUN/nginx.conf" <<CONF
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events { worker_connections 64; }
http {
    access_log off;
    client_body_temp_path $RUN/body;
    fastcgi_temp_path $RUN/fastcgi;
    proxy_temp_path $RUN/proxy;
    uwsgi_temp_path $RUN/uwsgi;
    scgi_temp_path $RUN/scgi;
    server {
        listen 127.0.0.1:$PORT;
        root $PWD/web;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
        }
    }
}
CONF

fastcgi-mono-server4 /applications=/:"$PWD/web" /socket=tcp:127.0.0.1:$FASTCGI_PORT > "$RUN/fastcgi.log" 2>&1 &
echo $! > "$RUN/fastcgi.pid"
nginx -c "$RUN/nginx.conf"
echo "Ixlelin is served at http://127.0.0.1:$PORT/UID02207A.aspx?ZZLiveBlock=LB-ADMIN"
echo "Stop: kill \$(cat $RUN/fastcgi.pid) \$(cat $RUN/nginx.pid)"
