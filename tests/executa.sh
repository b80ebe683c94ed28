#!/bin/sh
# Compila, prepara PostgreSQL, certificado e stand-ins (stubs/inicia.sh) e roda os testes sob Xvfb.
set -e
cd "$(dirname "$0")/.."
dotnet build Monitoracao_nfe.slnx -nologo -v q
sh stubs/inicia.sh
export LANG=pt_BR.UTF-8 MONO_IOMAP=all
status=0
xvfb-run -a dotnet test tests/Monitoracao_nfe.Tests.csproj --no-build --logger "console;verbosity=normal" || status=$?
pkill -f "mono servidor.exe" || true
exit $status
