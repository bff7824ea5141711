#!/bin/sh
# Setup (as root, once per machine; start.sh needs it) of the Data Domain appliance stand-in: the account the
# DataDomain plugin's SSH user logs in as (ddcli, password ddcli-pw; its sessions only run ddcli.sh, see
# start.sh) and the folder Debian's sshd keeps for privilege separation. Running it again changes nothing.
set -e
if ! id ddcli >/dev/null 2>&1; then
    useradd --system --shell /bin/sh --home-dir / --no-create-home ddcli
    echo 'ddcli:ddcli-pw' | chpasswd
fi
mkdir -p /run/sshd
chmod 755 /run/sshd
