#!/usr/bin/env bash
# For the command server stand-in (server.py): makes its certificate for `localhost` once per
# machine and has the machine trust it, in Debian's store (update-ca-certificates) and in Mono's
# (cert-sync), so TC validates it as it would any server. Run as root.
set -euo pipefail
CRT=/usr/local/share/ca-certificates/tc-command-server-localhost.crt
KEY=/usr/local/etc/tc-command-server/localhost.key
if [ ! -f "$CRT" ] || [ ! -f "$KEY" ]; then
    mkdir -p "$(dirname "$KEY")"
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost \
        -addext subjectAltName=DNS:localhost -keyout "$KEY" -out "$CRT"
fi
update-ca-certificates
cert-sync /etc/ssl/certs/ca-certificates.crt
