#!/bin/sh
# Installs what the build and the tests need and a new machine lacks: Mono and Xvfb.
set -e
if ! command -v mono > /dev/null || ! command -v Xvfb > /dev/null; then
    apt-get update
    apt-get install -y mono-complete xvfb xauth
fi
