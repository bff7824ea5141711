#!/bin/sh
# Stand-in for the Data Domain appliance's command line (DD OS CLI) that the DataDomain plugin (153) reaches
# over SSH (plugin -> DataDomainPlink.exe (065) -> LordeTo service (002) -> plink). Debian's OpenSSH server runs
# it as the forced command of the user ddcli (see start.sh), with the command plink sent in
# SSH_ORIGINAL_COMMAND and a data folder as $1.
# It answers a command with the file of the data folder named after it: the command's words joined by "_",
# every character but letters, digits, '.', '-' and '_' written as '_', plus ".txt" ("filesys show space" ->
# filesys_show_space.txt, "filesys show compression /data/col1/x" -> filesys_show_compression__data_col1_x.txt).
# A history's " duration ..." window is left out of the name: the stand-in keeps one history for any window.
# A command with no file is refused as DD refuses an argument it does not take.
data="$1"
cmd=$(printf '%s' "$SSH_ORIGINAL_COMMAND" | tr '\r\n\t' '   ' | sed 's/  */ /g; s/^ //; s/ $//')
cmd=${cmd%% duration *}
file="$data/$(printf '%s' "$cmd" | sed 's/[^A-Za-z0-9._-]/_/g').txt"
if [ -f "$file" ]; then
    cat "$file"
else
    echo "**** Invalid argument: \"$cmd\"."
    exit 1
fi
