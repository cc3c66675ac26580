#!/usr/bin/env bash
# SNMP agent of the wireless-controller stand-in: Debian's snmpd on 127.0.0.1:161 with snmpd.conf.
# It has no community until the device stand-in is told "snmp-server community" over Telnet
# (device.py --community-file /var/lib/zenvelin-snmp/community.conf), which snmpd reads on SIGHUP,
# sent to the id in snmpd.pid beside it.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
dpkg -s snmpd >/dev/null 2>&1 || { apt-get update -q; DEBIAN_FRONTEND=noninteractive apt-get install -y -q snmpd; }
mkdir -p /var/lib/zenvelin-snmp
: > /var/lib/zenvelin-snmp/community.conf
pid=/var/lib/zenvelin-snmp/snmpd.pid
if [ -f "$pid" ] && kill -0 "$(cat "$pid")" 2>/dev/null; then
  kill "$(cat "$pid")"; sleep 1
fi
snmpd -C -c "$here/snmpd.conf,/var/lib/zenvelin-snmp/community.conf" -p "$pid" -Lf /var/log/zenvelin-snmpd.log udp:127.0.0.1:161 >/dev/null 2>&1
