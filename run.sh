#!/bin/bash
# ./run.sh start: builds, makes the database when it is missing, and serves the site at
# http://127.0.0.1:8080/ (nginx in front of fastcgi-mono-server4) with the mail stand-in, until stopped.
# ./run.sh test: the same on a fresh database, then runs the tests and stops what it started.
set -e
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/.run
mkdir -p "$RUN"
(cd src && npm install --no-audit --no-fund --silent)
dotnet build src/QuizTestingSystem.csproj -nologo -v q
[ "$1" = test ] && rm -f src/App_Data/quizly.db
[ -f src/App_Data/quizly.db ] || sqlite3 src/App_Data/quizly.db < src/App_Data/schema.sql

cat > "$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/nginx.log;
events {}
http {
  access_log off;
  client_body_temp_path $RUN;
  server {
    listen 127.0.0.1:8080;
    root $ROOT/src;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:9000;
    }
  }
}
CONF
trap 'kill $(jobs -p) 2>/dev/null; wait' EXIT
[ -f "$RUN/cert.pem" ] || openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost \
  -addext subjectAltName=DNS:localhost -keyout "$RUN/key.pem" -out "$RUN/cert.pem" 2>/dev/null
# Mono's trust store keeps one file per subject: the first sync drops an older localhost certificate
# (and with it the file), the second one stores this one.
cert-sync --user "$RUN/cert.pem" > /dev/null; cert-sync --user "$RUN/cert.pem" > /dev/null
[ "$1" = test ] && rm -rf mail
mkdir -p mail/tmp mail/new mail/cur
(cd stubs && OPENSSL_CONF=$PWD/openssl.cnf /usr/bin/python3 -m aiosmtpd -n -l localhost:587 \
  --tlscert "$RUN/cert.pem" --tlskey "$RUN/key.pem" -c mailserver.Handler "$ROOT/mail") &
fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:9000 > "$RUN/mono.log" 2>&1 &
nginx -c "$RUN/nginx.conf" &
for i in $(seq 60); do curl -sf -o /dev/null http://127.0.0.1:8080/ && break; sleep 2; done
if [ "$1" = test ]; then
  QUIZ_ROOT=$ROOT dotnet test tests/QuizTestingSystem.Tests.csproj
else
  echo "Serving http://127.0.0.1:8080/ (Ctrl+C stops)"
  wait
fi
