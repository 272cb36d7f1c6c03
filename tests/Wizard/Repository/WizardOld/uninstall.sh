#!/bin/sh
# Test uninstaller: removes the product Wizard Old from the registry of its stand-in server.
registry="$SystemDrive/../registry.txt"
grep -vF "$(printf 'Uninstall\\WizardOld\t')" "$registry" > "$registry.new"
mv "$registry.new" "$registry"
