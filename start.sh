#!/usr/bin/env bash
# Starts the program. First the stand-in company server, unless something already listens on
# 127.0.0.1:5222. With no DISPLAY, it also starts an Xvfb display :99 that stays up after the program,
# because logging off restarts the program on the same display.
set -eu
cd "$(dirname "$0")"
app=AlvaLix/bin/Debug/AlvaLix.exe
server=stubs/XmppServer/bin/Debug/XmppServer.exe
[ -f "$app" ] && [ -f "$server" ] || dotnet build AlvaLix.sln -nologo -v q
listening() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
if ! listening 5222; then
  nohup mono "$server" > "$(dirname "$server")/server.log" 2>&1 &
  for i in $(seq 50); do listening 5222 && break; sleep 0.2; done
fi
if [ -z "${DISPLAY:-}" ]; then
  export DISPLAY=:99
  if [ ! -e /tmp/.X11-unix/X99 ]; then
    nohup Xvfb :99 -screen 0 1280x800x24 > /dev/null 2>&1 &
    for i in $(seq 50); do [ -e /tmp/.X11-unix/X99 ] && break; sleep 0.2; done
  fi
fi
export MONO_IOMAP=all
# From the program's own folder: the plug-in paths and the updater's .temp are relative to it.
cd "$(dirname "$app")"
exec mono AlvaLix.exe "$@"
