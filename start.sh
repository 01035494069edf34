#!/bin/sh
# Starts NorlaRex under Mono: ./start.sh [project.ap2]
# ./start.sh --test builds and runs all tests instead, in the same environment, under Xvfb.
here=$(cd "$(dirname "$0")" && pwd)
# The code's Windows paths (backslashes, ".Png" for ".png") need Mono's path mapping.
export MONO_IOMAP=all
# Mono's registry store (key names in lower case), with the processor name that Windows
# keeps in the registry.
export MONO_REGISTRY_PATH="$here/.registry"
key="$MONO_REGISTRY_PATH/LocalMachine/hardware/description/system/centralprocessor/0"
mkdir -p "$key"
cpu=$(lscpu | sed -n 's/^Model name: *//p' | head -n 1 | sed 's/&/\&amp;/g; s/</\&lt;/g')
printf '<values><value name="ProcessorNameString" type="string">%s</value></values>\n' "$cpu" > "$key/values.xml"
# The browser stand-in.
export PATH="$here/stubs:$PATH"

if [ "$1" = --test ]; then
  exec xvfb-run -a dotnet test "$here/NorlaRex.sln"
fi
exe="$here/NorlaRex/bin/Debug/net48/NorlaRex.exe"
[ -f "$exe" ] || dotnet build "$here/NorlaRex.sln" >/dev/null || exit 1
exec mono "$exe" "$@"
