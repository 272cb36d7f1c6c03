#!/bin/sh
# Test uninstaller: removes the product Core Demo from the registry of its stand-in server.
registry="$SystemDrive/../registry.txt"
grep -vF "$(printf 'Uninstall\\CoreDemo\t')" "$registry" > "$registry.new"
mv "$registry.new" "$registry"
