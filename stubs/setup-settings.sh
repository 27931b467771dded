#!/usr/bin/env bash
# Writes what the add-in's installer would have written into Mono's registry
# (HKLM\Software\VelleTec\Client): the server stand-in's service URIs, InstallDir and CSN.
# usage: stubs/setup-settings.sh [PORT] [INSTALL_DIR] [CSN]
set -euo pipefail
port="${1:-8090}"
install_dir="${2:-$HOME/VelleTec}"
csn="${3:-1}"
key='HKEY_LOCAL_MACHINE\Software\VelleTec\Client'
csharp -e "
Microsoft.Win32.Registry.SetValue(@\"$key\", \"ComServiceURI\", \"http://127.0.0.1:$port/ComService.rem\");
Microsoft.Win32.Registry.SetValue(@\"$key\", \"SoftwareUpdateURI\", \"http://127.0.0.1:$port/SwUpdateService.rem\");
Microsoft.Win32.Registry.SetValue(@\"$key\", \"InstallDir\", @\"$install_dir\");
Microsoft.Win32.Registry.SetValue(@\"$key\", \"CSN\", $csn, Microsoft.Win32.RegistryValueKind.DWord);"
echo "settings written under $key"
