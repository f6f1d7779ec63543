#!/bin/sh
# Stand-in for "Restart ATMPOS Service.bat", which restarts the installed ATM/POS service after
# each save. This machine has no such service: the stand-in appends the service name it is given
# to restart.log in its working folder.
echo "$1" >> restart.log
