#!/bin/sh
# Test installer: registers the product Core Demo, with the arguments it was given, in the registry of
# its stand-in server (registry.txt, beside the server's C: folder $SystemDrive).
key='HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\CoreDemo'
printf '%s\t%s\t%s\n' "$key" DisplayName "Core Demo" "$key" DisplayVersion 1.0 \
    "$key" UninstallString "/bin/sh $(dirname "$0")/uninstall.sh" "$key" Arguments "$*" >> "$SystemDrive/../registry.txt"
