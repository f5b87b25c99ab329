#!/usr/bin/env bash
# Starts SiServCore on http://0.0.0.0:5000 with everything it needs (see setup.sh).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
bash "$here/setup.sh"
cd "$here/SiServCore"
export AWS_ACCESS_KEY_ID=${AWS_ACCESS_KEY_ID:-local} AWS_SECRET_ACCESS_KEY=${AWS_SECRET_ACCESS_KEY:-local}
exec dotnet run -c Release
