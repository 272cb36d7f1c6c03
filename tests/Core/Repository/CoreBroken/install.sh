#!/bin/sh
# Test installer that fails.
exit 3
