#!/bin/sh
# Fills INSTALLDIR/Dic-Eng/, the folder ClientSettingsClass names for both WordNetDirectory and
# HunPosDirectory (InstallDir\Dic-Eng\), as an installer would: links to the WordNet dictionary files
# of Debian's wordnet-base (WORDNET_DIR, default /usr/share/wordnet) and a copy of the hunpos stand-in.
set -e
[ $# -eq 1 ] || { echo "usage: $0 INSTALLDIR" >&2; exit 2; }
stubs=$(cd "$(dirname "$0")" && pwd)
wordnet=${WORDNET_DIR:-/usr/share/wordnet}
dic="$1/Dic-Eng"
mkdir -p "$dic"
for pos in noun verb adj adv; do
  for f in "index.$pos" "data.$pos" "$pos.exc"; do
    [ -f "$wordnet/$f" ] || { echo "missing $wordnet/$f (apt-get install wordnet-base)" >&2; exit 1; }
    ln -sf "$wordnet/$f" "$dic/$f"
  done
done
cp "$stubs/hunpos/hunpos-tag.exe" "$dic/hunpos-tag.exe"
chmod +x "$dic/hunpos-tag.exe"
# HunposHelper starts the tagger in the working folder InstallDir\Dic-Eng\; Mono (with MONO_IOMAP=all)
# maps that path's inner backslash but hands chdir the trailing one, so a link of that name is there too.
ln -sfn Dic-Eng "$1/Dic-Eng\\"
echo "$dic"
