#!/bin/sh
# Starts the Data Domain appliance stand-in: Debian's OpenSSH server on 127.0.0.1:PORT (as root, after
# setup.sh), whose user ddcli gets the DD CLI answers of ddcli.sh from DATA. STATE is a folder for the server's
# host key, config and pid, and for the SSH client's side: STATE/home is the HOME to give the LordeTo service
# (002), whose plink (PuTTY, Debian's putty-tools) reads ~/.putty there: the appliance's host key, cached as
# for a known server (127.0.0.1, port 22), and a local proxy command (connect.sh) that takes plink's connection
# to PORT (plink's -ssh always means port 22, the appliance's SSH port).
#   start.sh PORT DATA STATE      (runs sshd in the foreground; stop it by ending this process)
set -e
port="$1"; data=$(cd "$2" && pwd); state="$3"
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$state/home/.putty/sessions"
state=$(cd "$state" && pwd)
[ -f "$state/hostkey" ] || ssh-keygen -q -t rsa -b 2048 -N '' -f "$state/hostkey"
cat > "$state/sshd_config" <<CONF
ListenAddress 127.0.0.1
Port $port
HostKey $state/hostkey
PidFile $state/sshd.pid
UsePAM no
PasswordAuthentication yes
KbdInteractiveAuthentication no
PubkeyAuthentication no
PermitRootLogin no
AllowUsers ddcli
PrintMotd no
PrintLastLog no
StrictModes no
ForceCommand $here/ddcli.sh $data
CONF
python3 - "$state/hostkey.pub" "$state/home/.putty/sshhostkeys" <<'PY'
import base64, struct, sys
blob = base64.b64decode(open(sys.argv[1]).read().split()[1])
fields, i = [], 0
while i < len(blob):
    n = struct.unpack(">I", blob[i:i + 4])[0]; fields.append(blob[i + 4:i + 4 + n]); i += 4 + n
e, n = (hex(int.from_bytes(f, "big")) for f in fields[1:3])
open(sys.argv[2], "w").write("rsa2@22:127.0.0.1 %s,%s\n" % (e, n))
PY
cat > "$state/home/.putty/sessions/Default%20Settings" <<CONF
ProxyMethod=5
ProxyLocalhost=1
ProxyTelnetCommand=$here/connect.sh $port
CONF
exec /usr/sbin/sshd -D -e -f "$state/sshd_config"
