#!/usr/bin/env bash
# Builds the library and the Membership stand-in into example/bin, then serves the example site in
# ASP.NET under Mono: fastcgi-mono-server4 behind nginx, both on 127.0.0.1. Ctrl+C stops both.
set -euo pipefail
cd "$(dirname "$0")"
site=$(pwd)
port=${PORT:-8080}
fastcgi=${FASTCGI_PORT:-9000}

dotnet build ../ELRITEC.BusinessLogic -o bin
dotnet build ../stubs -o bin

run=$(mktemp -d)
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log stderr;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:$port;
        root $site;
        location / {
            fastcgi_pass 127.0.0.1:$fastcgi;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF

trap 'kill 0' EXIT
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$fastcgi &
nginx -p "$run" -c "$run/nginx.conf" &
echo "Open http://127.0.0.1:$port/default.aspx"
wait
