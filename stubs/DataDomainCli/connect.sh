#!/bin/bash
# Local proxy command of plink's settings that start.sh writes (part of the Data Domain appliance stand-in): joins
# plink's input and output to the stand-in's sshd on 127.0.0.1:$1, and closes the connection when plink is done.
exec 3<>"/dev/tcp/127.0.0.1/$1"
cat <&3 &
reader=$!
cat >&3
kill $reader 2>/dev/null
