#!/bin/sh
# Builds the KJV module for the SWORD library in ~/.sword from Debian's KJV text (bible-kjv):
# each verse line such as "Ge1:1 In the beginning ..." becomes "$$$Ge 1:1" and its text, as
# SWORD's importer imp2vs reads it. Five of bible's book abbreviations are not SWORD's.
set -e
LIB="$HOME/.sword"
DATA="$LIB/modules/texts/rawtext/kjv"
[ -f "$LIB/mods.d/kjv.conf" ] && [ -f "$DATA/nt.vss" ] && exit 0
mkdir -p "$LIB/mods.d" "$DATA"
IMP=$(mktemp)
bible -f "Gen1:1-Rev22:21" \
	| sed -E 's/^1Sm/1Sam/; s/^2Sm/2Sam/; s/^Prv/Prov/; s/^SSol/Song/; s/^Phmn/Phlm/' \
	| sed -E 's/^([1-3]?[A-Za-z]+)([0-9]+:[0-9]+) (.*)$/$$$\1 \2\n\3/' > "$IMP"
imp2vs "$IMP" -o "$DATA/" > /dev/null
rm -f "$IMP"
cat > "$LIB/mods.d/kjv.conf" <<CONF
[KJV]
DataPath=./modules/texts/rawtext/kjv/
ModDrv=RawText
Encoding=UTF-8
SourceType=Plaintext
Lang=en
Abbreviation=KJV
Description=King James Version
CONF
