#!/usr/bin/env bash
# Starts SeldeVel as on the phone, on $DISPLAY (an Xvfb screen of 480x800): the article web-service
# stand-in (stubs/ArticleService) when nothing answers on its port, matchbox-window-manager as the
# phone's full-screen shell, then the built SeldeVel.exe under Mono.
# Stand-in for the phone's file system: the program runs in a device-like root, so that
# Program.Main's scan of "\" finds "\Program Files\SeldeVel" first (the program's "\" paths map to "/" with MONO_IOMAP=all). A private mount namespace holds a tmpfs root with
# /usr, /etc, /tmp, /dev and /var bound in, /proc mounted, the registry folder (HOME) and the
# program folder bound from $SELDEVEL_DEVICE (default: .device/ beside the checkout's files, not
# tracked), so the registry and downloads last from one start to the next. Needs root.
set -euo pipefail
top=$(cd "$(dirname "$0")/.." && pwd)
build=${1:-$top/src/bin/Debug/net48}
export SELDEVEL_DEVICE=${SELDEVEL_DEVICE:-$top/.device}
mkdir -p "$SELDEVEL_DEVICE/home" "$SELDEVEL_DEVICE/Program Files/SeldeVel"
cp -r "$build"/. "$SELDEVEL_DEVICE/Program Files/SeldeVel/"
service=$top/stubs/ArticleService/bin/Debug/net48
if ! (exec 3<>/dev/tcp/127.0.0.1/8931) 2>/dev/null; then
  (cd "$service" && exec mono ArticleService.exe >>"$SELDEVEL_DEVICE/service.log" 2>&1 &)
fi
pgrep -x matchbox-window >/dev/null || (matchbox-window-manager -use_titlebar no >/dev/null 2>&1 &)
exec unshare -m --propagation private bash -c '
  set -e
  root=$(mktemp -d /tmp/seldevel-root.XXXXXX)
  mount -t tmpfs tmpfs "$root"
  for d in usr etc tmp dev var; do mkdir "$root/$d"; mount --rbind "/$d" "$root/$d"; done
  for l in bin lib lib32 lib64 sbin; do if [ -L "/$l" ]; then ln -s "$(readlink "/$l")" "$root/$l"; fi; done
  mkdir "$root/proc" "$root/root"
  mount -t proc proc "$root/proc"
  mount --bind "$SELDEVEL_DEVICE/home" "$root/root"
  # Made last: on a tmpfs the newest entry is listed first, so the scan reaches it before /proc.
  mkdir "$root/Program Files"
  mount --bind "$SELDEVEL_DEVICE/Program Files" "$root/Program Files"
  exec chroot "$root" env HOME=/root MONO_IOMAP=all mono "/Program Files/SeldeVel/SeldeVel.exe"
'
