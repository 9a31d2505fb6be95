#!/usr/bin/env bash
# 启动站点：nginx 在 127.0.0.1:${PORT:-8080}，后接 fastcgi-mono-server4；Ctrl+C 结束两者
cd "$(dirname "$0")"
PORT=${PORT:-8080}
SRC=$PWD/src RUN=$(mktemp -d)
[ -f src/App_Data/site.db ] || { mkdir -p src/App_Data && sqlite3 src/App_Data/site.db < data.sql; }
fastcgi-mono-server4 /applications=/:"$SRC" /socket=tcp:127.0.0.1:$((PORT + 1)) &
FPID=$!
cat > "$RUN/nginx.conf" <<CONF
daemon off; pid $RUN/nginx.pid; error_log $RUN/error.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:$PORT;
        root $SRC;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$((PORT + 1));
        }
    }
}
CONF
nginx -c "$RUN/nginx.conf" &
NPID=$!
trap exit INT TERM
trap 'kill $FPID $NPID 2>/dev/null; rm -rf "$RUN"' EXIT
echo "http://127.0.0.1:$PORT/PageAudit.aspx"
wait
