#!/usr/bin/env bash
# Installs what the build and a headless run need on a new Debian machine (run as root).
set -euo pipefail
export DEBIAN_FRONTEND=noninteractive
apt-get update -qq
apt-get install -y -qq --no-install-recommends libsdl2-2.0-0 libopenal-dev libfreeimage-dev libfreetype6 \
    fonts-dejavu-core fontconfig ffmpeg xvfb xauth libgl1-mesa-dri libglx-mesa0 >/dev/null
# The content builder runs ffmpeg under these names.
ln -sf "$(command -v ffmpeg)" /usr/local/bin/mgcb-ffmpeg
ln -sf "$(command -v ffprobe)" /usr/local/bin/mgcb-ffprobe
cd "$(dirname "$0")" && dotnet tool restore
