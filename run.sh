#!/usr/bin/env bash
# Builds everything and starts the programs here, with the stand-ins of stubs/ set up:
#   ./run.sh build                      builds the solution and the native stand-ins
#   ./run.sh test                       builds, then runs every test (under Xvfb when no display)
#   ./run.sh TouchLockAction [action…]  the settings screens, or the actions given
#   ./run.sh BattConfig                 the battery-clock settings on their own
#   ./run.sh SmartControlExample        the SmartControl library's example
#   ./run.sh LockTool init|show|set …   the lock tool's stand-in (see stubs/LockTool)
set -e
root=$(cd "$(dirname "$0")" && pwd)
lib=$root/stubs/lib
export LD_LIBRARY_PATH=$lib${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}
export PATH=$root/stubs/programs:$PATH

build() {
  mkdir -p "$lib"
  gcc -shared -fPIC -O2 -Wall -o "$lib/libCoreDLL.so" "$root/stubs/native/coredll.c"
  gcc -shared -fPIC -O2 -Wall -o "$lib/libole32.so" "$root/stubs/native/ole32.c"
  dotnet build "$root/TouchLockAction.slnx" -nologo -v q -clp:ErrorsOnly
}

display() {
  if [ -z "$DISPLAY" ]; then
    export DISPLAY=:99
    pgrep -f "Xvfb :99" >/dev/null || { Xvfb :99 -screen 0 480x640x24 >/dev/null 2>&1 & sleep 1; }
  fi
}

exe() {
  case "$1" in
    TouchLockAction) echo "$root/TouchLockAction/bin/Debug/net48/TouchLockAction.exe" ;;
    BattConfig) echo "$root/BattConfig/bin/Debug/net48/BattConfig.exe" ;;
    SmartControlExample) echo "$root/SmartControl.Example/bin/Debug/net48/SmartControlExample.exe" ;;
    LockTool) echo "$root/stubs/LockTool/bin/Debug/net48/LockTool.exe" ;;
  esac
}

case "$1" in
  build)
    build ;;
  test)
    build
    display
    # The tests get a registry of their own, laid out by the lock tool's stand-in.
    registry=$(mktemp -d)
    export NUGET_PACKAGES=${NUGET_PACKAGES:-$HOME/.nuget/packages} DOTNET_CLI_HOME=${DOTNET_CLI_HOME:-$HOME}
    export HOME=$registry MONO_REGISTRY_PATH=$registry/machine
    mono "$(exe LockTool)" init
    dotnet test "$root/TouchLockAction.slnx" --no-build -nologo ;;
  TouchLockAction|BattConfig|SmartControlExample|LockTool)
    program=$(exe "$1"); shift
    [ -f "$program" ] && [ -f "$lib/libole32.so" ] || build >&2
    [ "$program" = "$(exe LockTool)" ] || { display; mono "$(exe LockTool)" init; }
    exec mono "$program" "$@" ;;
  *)
    sed -n '2,8p' "$0" | sed 's/^# \?//'; exit 2 ;;
esac
