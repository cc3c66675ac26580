#!/usr/bin/env bash
# FTP server for the uploads: Debian's vsftpd on 127.0.0.1:21, user "zenvelin" (password
# "zenvelin", as in zenvelin.ini) who may write into its home /srv/zenvelin-ftp.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
dpkg -s vsftpd >/dev/null 2>&1 || { apt-get update -q; DEBIAN_FRONTEND=noninteractive apt-get install -y -q vsftpd; }
id zenvelin >/dev/null 2>&1 || useradd -d /srv/zenvelin-ftp -m -s /bin/sh zenvelin
echo 'zenvelin:zenvelin' | chpasswd
mkdir -p /var/run/vsftpd/empty
pid=/run/zenvelin-vsftpd.pid
if [ -f "$pid" ] && kill -0 "$(cat "$pid")" 2>/dev/null; then
  kill "$(cat "$pid")"; sleep 1
fi
vsftpd "$here/vsftpd.conf" &
echo $! > "$pid"
sleep 1
