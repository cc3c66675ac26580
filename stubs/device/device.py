#!/usr/bin/env python3
"""Stand-in for a network device (switch or wireless controller) at its command line.

It asks for a user and password (Telnet only; sshd has done the login for the stdio session),
shows "<host>>", asks for the enable password after "enable" (when one is set) and then shows
"<host>#". Each command is answered from a file of the outputs folder: "show version" reads
outputs/show_version.txt; a command with no file gets "% Unknown command.". "reload" asks for
confirmation and ends the session. "conf" enters "<host>(config)#", where "snmp-server community"
adds or removes a community of the SNMP agent (stubs/snmp) through --community-file; the agent's
id is in snmpd.pid beside that file.

    device.py --telnet 23 [options]     serves Telnet on 127.0.0.1:23, a session per connection
    device.py --stdio [options]         one session on stdin/stdout (sshd ForceCommand)
options: --user admin --password admin --enable "" --host Core-SW --outputs <folder>
         --community-file /var/lib/zenvelin-snmp/community.conf
"""
import argparse
import os
import re
import signal
import socketserver
import sys

HERE = os.path.dirname(os.path.abspath(__file__))


def output_of(outputs, cmd):
    name = re.sub(r"[^A-Za-z0-9]+", "_", cmd).strip("_") + ".txt"
    path = os.path.join(outputs, name)
    if not os.path.isfile(path):
        return "% Unknown command.\r\n"
    with open(path, encoding="utf-8") as f:
        text = f.read()
    return text.replace("\r\n", "\n").replace("\n", "\r\n")


def set_community(args, cmd):
    """"snmp-server community <name> [ro|rw]" gives the SNMP agent (stubs/snmp) that community,
    "no snmp-server community <name>" takes it away: the --community-file snmpd reads on SIGHUP,
    sent to the id snmpd.sh keeps in snmpd.pid beside it."""
    if not args.community_file:
        return
    words = cmd.split()
    name = words[-1] if words[0] == "no" else words[2]
    with open(args.community_file, encoding="utf-8") as f:
        lines = [l for l in f if l.split()[1:2] != [name]]
    if words[0] != "no":
        lines.append("%scommunity %s 127.0.0.1\n" % ("rw" if words[-1] == "rw" else "ro", name))
    with open(args.community_file, "w", encoding="utf-8") as f:
        f.writelines(lines)
    with open(os.path.join(os.path.dirname(args.community_file), "snmpd.pid")) as f:
        os.kill(int(f.read()), signal.SIGHUP)


def session(read_line, write, args, login):
    """read_line(echo) gives a line without its end, "\x1d" for Ctrl+], or None at the end."""
    if login:
        for _ in range(3):
            write("\r\nUser Access Verification\r\n\r\nUsername:")
            user = read_line(True)
            write("Password:")
            password = read_line(False)
            if user is None or password is None:
                return
            if user == args.user and password == args.password:
                break
            write("\r\n% Login invalid\r\n")
        else:
            return
    mode = ">"
    write("\r\n%s%s" % (args.host, mode))
    while True:
        line = read_line(False)
        if line is None:
            return
        if line == "\x1d":
            read_line(False, single=True)
            write("\r\n%s%s" % (args.host, mode))
            continue
        cmd = line.strip()
        # Over sshd the terminal echoes the line itself.
        echo = line + "\r\n" if login else ""
        if cmd == "enable":
            if args.enable and mode == ">":
                write(echo + "Password:")
                if read_line(False) != args.enable:
                    write("\r\n%% Access denied\r\n%s%s" % (args.host, mode))
                    continue
                echo = "\r\n"
            mode = "#"
            write(echo + "%s%s" % (args.host, mode))
        elif cmd in ("conf", "configure terminal") and mode == "#":
            mode = "(config)#"
            write(echo + "Enter configuration commands, one per line.\r\n%s%s" % (args.host, mode))
        elif cmd in ("end", "exit") and mode == "(config)#":
            mode = "#"
            write(echo + "%s%s" % (args.host, mode))
        elif re.match(r"(no )?snmp-server community \S+", cmd) and mode == "(config)#":
            set_community(args, cmd)
            write(echo + "%s%s" % (args.host, mode))
        elif cmd == "reload":
            write(echo + "Proceed with reload? [Y/N]:")
            read_line(False)
            write("\r\nReloading...\r\n")
            return
        elif cmd:
            write(echo + output_of(args.outputs, cmd) + "\r\n%s%s" % (args.host, mode))
        else:
            write(echo + "%s%s" % (args.host, mode))


class TelnetSession(socketserver.BaseRequestHandler):
    def handle(self):
        sock = self.request
        pending = bytearray()

        def read_line(echo, single=False):
            line = bytearray()
            while True:
                if not pending:
                    data = sock.recv(4096)
                    if not data:
                        return None
                    pending.extend(data)
                ch = pending.pop(0)
                if single or ch == 0x1D:
                    return chr(ch)
                if ch == 0x0A and not line:
                    continue
                if ch in (0x0D, 0x0A):
                    if echo:
                        sock.sendall(bytes(line))
                    return line.decode("gb2312", "replace")
                line.append(ch)

        def write(text):
            sock.sendall(text.encode("gb2312", "replace"))

        try:
            session(read_line, write, self.server.args, True)
        except OSError:
            pass


def stdio(args):
    def read_line(echo, single=False):
        line = bytearray()
        while True:
            data = os.read(0, 1)
            if not data:
                return None
            if single:
                return data.decode()
            if data in (b"\r", b"\n"):
                if line:
                    return line.decode("gb2312", "replace")
                continue
            line.extend(data)

    def write(text):
        os.write(1, text.encode("gb2312", "replace"))

    session(read_line, write, args, False)


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("--telnet", type=int)
    parser.add_argument("--stdio", action="store_true")
    parser.add_argument("--user", default="admin")
    parser.add_argument("--password", default="admin")
    parser.add_argument("--enable", default="")
    parser.add_argument("--host", default="Core-SW")
    parser.add_argument("--outputs", default=os.path.join(HERE, "outputs"))
    parser.add_argument("--community-file", default="")
    args = parser.parse_args()
    if args.stdio:
        stdio(args)
        return
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    server = socketserver.ThreadingTCPServer(("127.0.0.1", args.telnet), TelnetSession)
    server.daemon_threads = True
    server.args = args
    server.serve_forever()


if __name__ == "__main__":
    main()
