#!/bin/sh
# Builds and starts the program under Mono, pointed at the Zalo API stand-in (stubs/ZaloApi) on
# this machine, which it starts too. On a machine with no screen it uses a virtual one (Xvfb).
set -e
cd "$(dirname "$0")"
sh tests/install.sh
dotnet build ZaloNotificationManager -c Release -v q -nologo -clp:ErrorsOnly
out=ZaloNotificationManager/bin/Release/net48
port=${ZALO_API_PORT:-5851}
url=http://127.0.0.1:$port
cat > "$out/ZaloApi.local.config" <<CONFIG
<appSettings>
  <add key="OpenApiUrl" value="$url" />
  <add key="oauthUrl" value="$url" />
  <add key="BusinessOpenApiUrl" value="$url" />
  <add key="UpdateLink" value="$url/update.xml" />
  <add key="TimeUrl" value="$url/" />
</appSettings>
CONFIG
[ -f "$out/datadb.db" ] || cp examples/datadb.db "$out/datadb.db"
. stubs/ZaloApi/stand-ins.sh
start_stand_ins "$port" :98 "" "$out/zalo-api-state.json"
cd "$out" && mono ZaloNotificationManager.exe
