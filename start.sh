#!/usr/bin/env bash
# Builds src/ and serves it at http://127.0.0.1:8080/ through mono-fastcgi-server4 behind nginx, until stopped.
set -e
cd "$(dirname "$0")"
dotnet build src
root=$PWD/src
conf=$(mktemp)
cat > "$conf" <<NGINX
daemon off;
pid $conf.pid;
error_log stderr;
events {}
http {
    client_max_body_size 20m;
    server {
        listen 127.0.0.1:8080;
        root $root;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
NGINX
nginx -c "$conf" &
trap 'kill $! 2>/dev/null' EXIT
fastcgi-mono-server4 /applications=/:"$root" /socket=tcp:127.0.0.1:9000
