#!/bin/sh
# Monta a pasta que o stand-in do servidor de atualização serve (GET /atualizacao/<arquivo>),
# a partir do build deste projeto: um arquivo para cada um que a verificação de atualização pede.
# Uso: sh stubs/monta_atualizacao.sh [pasta do build] [pasta servida]
set -e
bin=$(cd "${1:-bin}" && pwd)
mkdir -p "${2:-bin/stubs/atualizacao}"
dest=$(cd "${2:-bin/stubs/atualizacao}" && pwd)
tmp=$(mktemp -d)
rm -f "$dest"/*
gzip -c "$bin/Monitoracao_nfe.exe" > "$dest/Monitoracao_nfe.exe.ZIP"
cp "$bin/DotNetZip.dll" "$dest/Ionic.Zip.dll"
(cd "$bin/nota_eletronica" && zip -qr "$dest/schemas4.zip" schemas4)
mkdir "$tmp/schemas3"
echo "Os esquemas 3.10 não são distribuídos: o programa monta as mensagens no leiaute 4.00 (schemas4)." > "$tmp/schemas3/LEIA-ME.txt"
(cd "$tmp" && zip -qr "$dest/schemas3.zip" schemas3)
(cd "$bin" && zip -q "$dest/NpgSql4.zip" Npgsql.dll System.*.dll Microsoft.Bcl.AsyncInterfaces.dll)
echo "O iniciador que aplica a atualização (IniciandoMNFe) não faz parte deste código." > "$tmp/IniciandoMNFe-LEIA-ME.txt"
(cd "$tmp" && zip -q "$dest/IniciandoMNFe.zip" IniciandoMNFe-LEIA-ME.txt)
rm -rf "$tmp"
