#!/usr/bin/env bash
# Starts the program: MariaDB, the site built into TalsaTix.Tool.Api (Global.asax, Web.config,
# bin/) under Mono's ASP.NET FastCGI server, and nginx in front of it on 127.0.0.1:8080.
set -eo pipefail
cd "$(dirname "$0")/.."
ROOT=$(pwd)
SITE="$ROOT/TalsaTix.Tool.Api"
PORT="${TALSATIX_PORT:-8080}"
FCGI_PORT="${TALSATIX_FCGI_PORT:-9000}"
RUN="${TALSATIX_RUN:-/tmp/talsatix-run}"
need=()
command -v mono >/dev/null 2>&1 || need+=(mono-complete)
command -v fastcgi-mono-server4 >/dev/null 2>&1 || need+=(mono-fastcgi-server4)
command -v nginx >/dev/null 2>&1 || need+=(nginx)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi
bash scripts/mariadb.sh
dotnet build "$SITE/TalsaTix.Tool.Api.csproj" -v q -nologo
mkdir -p "$RUN"
# Log4NetLogger reads Bin/Log4net.config; Mono's ASP.NET then loads the site's assemblies from Bin,
# so Bin is the build's bin.
ln -sfn bin "$SITE/Bin"
for f in "$RUN"/*.pid; do [ -f "$f" ] && kill "$(cat "$f")" 2>/dev/null || true; done
sleep 1
cat > "$RUN/nginx.conf" <<NGINX
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
  access_log $RUN/nginx-access.log;
  client_body_temp_path $RUN/body;
  fastcgi_temp_path $RUN/fastcgi;
  proxy_temp_path $RUN/proxy;
  uwsgi_temp_path $RUN/uwsgi;
  scgi_temp_path $RUN/scgi;
  server {
    listen 127.0.0.1:$PORT;
    root $SITE;
    # The object repository's screenshots: or_config's seed row writes them under BasePath and
    # names them under VirtualPath.
    location /talsatix-or/ {
      alias /tmp/talsatix-or/;
      include /etc/nginx/mime.types;
    }
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
    }
  }
}
NGINX
cd "$SITE"
MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FCGI_PORT \
  > "$RUN/fastcgi.log" 2>&1 < /dev/null &
echo $! > "$RUN/fastcgi.pid"
cd "$ROOT"
nohup nginx -c "$RUN/nginx.conf" > "$RUN/nginx.log" 2>&1 < /dev/null & echo $! > "$RUN/nginx-master.pid"
# nginx answers 502 until the FastCGI server listens; the first request runs Application_Start.
for i in $(seq 1 60); do
  code=$(curl -s -m 120 -o /dev/null -w "%{http_code}" "http://127.0.0.1:$PORT/" || true)
  [ "$code" != "000" ] && [ "$code" != "502" ] && break
  sleep 1
done
echo "TalsaTix API listening on http://127.0.0.1:$PORT/ (logs in $RUN)"
