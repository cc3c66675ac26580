#!/usr/bin/env bash
# FTP server for the uploads: Debian's vsftpd on 127.0.0.1:21, user "zenvelin" (password
# "zenvelin", as in zenvelin.ini) who may write into its home /srv/zenvelin-ftp.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
dpkg -s vsftpd >/dev/null 2>&1 || { apt-get update -q; DEBIAN_FRONTEND=noninteractive apt-get install -y -q vsftpd; }
id zenvelin >/dev/null 2>&1 || useradd -d /srv/zenvelin-ftp -m -s /bin/sh zenvelin
echo 'zenvelin:zenvelin' | chpasswd
mkdir -p /var/run/vsftpd/empty
pkill -x vsftpd 2>/dev/null || true
sleep 1
vsftpd "$here/vsftpd.conf" &
sleep 1
