#!/bin/bash
# Builds the demo and serves it on 127.0.0.1:PORT (default 8080): mono-fastcgi-server4 on PORT+1 behind nginx.
# Stops both servers when it ends.
set -e
cd "$(dirname "$0")"
PORT=${1:-8080}
ROOT=$PWD/src/examples/CS/SohoCalendarDemo
dotnet build "$ROOT/SohoCalendarDemo.csproj"
TMP=$(mktemp -d)
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$TMP"' EXIT
trap 'exit' INT TERM
cat > "$TMP/nginx.conf" <<CONF
$([ "$(id -u)" = 0 ] && echo 'user root;')
daemon off;
pid $TMP/nginx.pid;
error_log $TMP/error.log;
events { worker_connections 64; }
http {
	include /etc/nginx/mime.types;
	access_log off;
	client_body_temp_path $TMP/body;
	fastcgi_temp_path $TMP/fastcgi;
	proxy_temp_path $TMP/proxy;
	scgi_temp_path $TMP/scgi;
	uwsgi_temp_path $TMP/uwsgi;
	server {
		listen 127.0.0.1:$PORT;
		root $ROOT;
		index DemoPage.aspx;
		location ~ \.aspx\$ {
			include /etc/nginx/fastcgi_params;
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_param PATH_INFO "";
			fastcgi_pass 127.0.0.1:$((PORT + 1));
		}
	}
}
CONF
fastcgi-mono-server4 /applications=/:"$ROOT" /socket=tcp:127.0.0.1:$((PORT + 1)) &
nginx -c "$TMP/nginx.conf" -p "$TMP" &
echo "Serving http://127.0.0.1:$PORT/DemoPage.aspx"
wait
