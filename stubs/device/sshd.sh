#!/usr/bin/env bash
# SSH server for the device stand-in: Debian's openssh-server on 127.0.0.1:22, user "device"
# (password "device"), whose every login runs device.py on stdin/stdout (ForceCommand).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
dpkg -s openssh-server >/dev/null 2>&1 || { apt-get update -q; DEBIAN_FRONTEND=noninteractive apt-get install -y -q openssh-server; }
id device >/dev/null 2>&1 || useradd -m -s /bin/sh device
echo 'device:device' | chpasswd
rm -rf /opt/zenvelin-device && cp -r "$here" /opt/zenvelin-device && chmod -R a+rX /opt/zenvelin-device
mkdir -p /run/sshd
ssh-keygen -A >/dev/null
cat > /etc/ssh/sshd_zenvelin_device <<CONF
Port 22
ListenAddress 127.0.0.1
PasswordAuthentication yes
KbdInteractiveAuthentication yes
UsePAM yes
PidFile /run/sshd-zenvelin-device.pid
Match User device
    ForceCommand /usr/bin/python3 /opt/zenvelin-device/device.py --stdio
CONF
if [ -f /run/sshd-zenvelin-device.pid ] && kill -0 "$(cat /run/sshd-zenvelin-device.pid)" 2>/dev/null; then
  kill "$(cat /run/sshd-zenvelin-device.pid)"; sleep 1
fi
/usr/sbin/sshd -f /etc/ssh/sshd_zenvelin_device
