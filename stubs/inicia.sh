#!/bin/sh
# Prepara esta máquina para o programa rodar contra os stand-ins:
#  - PostgreSQL: usuário postgres/postgres, banco "monitoracao" (DateStyle DMY) com o esquema src/banco/monitoracao.sql;
#  - certificado de teste (RSA, digitalSignature) no repositório "MY" do usuário no Mono;
#  - pasta do servidor de atualização montada do build;
#  - o stand-in (servidor SQL, SEFAZ, atualização) em http://127.0.0.1:5001/;
#  - as configurações de endereço do programa em bin/Monitoracao_nfe.exe.config apontadas para ele.
# Uso, da raiz do projeto e depois do build: sh stubs/inicia.sh
set -e
raiz=$(pwd)
pg_ctlcluster 15 main start 2>/dev/null || service postgresql start >/dev/null
until su postgres -c "pg_isready -q"; do sleep 1; done
su postgres -c "psql -qc \"ALTER USER postgres PASSWORD 'postgres'\""
if ! su postgres -c "psql -lqt" | cut -d'|' -f1 | grep -qw monitoracao; then
    su postgres -c "createdb monitoracao && psql -q -d monitoracao -c \"ALTER DATABASE monitoracao SET datestyle TO 'ISO, DMY'\" -f '$raiz/src/banco/monitoracao.sql'"
fi
# Partes da chave em hexadecimal, sem os zeros que o Mono põe à frente das mais curtas.
hexa() { sed -n "s#.*<$1>\([^<]*\)</$1>.*#\1#p" "$2" | base64 -d | od -An -v -tx1 | tr -d ' \n' | tr a-f A-F | sed 's/^\(00\)*//'; }
# Fica o certificado de teste cuja chave tem D do tamanho do módulo e DP, DQ e InverseQ da metade dele;
# os outros saem com a chave (o BoringSSL do Mono no Arm recusa as partes mais curtas e o certificado vem sem chave).
certificado_bom() {
    bom=1
    for c in "$HOME"/.config/.mono/certs/My/*.cer; do
        openssl x509 -inform DER -in "$c" -noout -subject 2>/dev/null | grep -q "EMPRESA TESTE LTDA" || continue
        m=$(openssl x509 -inform DER -in "$c" -noout -modulus | cut -d= -f2)
        for k in "$HOME"/.config/.mono/keypairs/*.xml; do
            [ -f "$k" ] && [ "$(hexa Modulus "$k")" = "$m" ] || continue
            d=$(hexa D "$k") dp=$(hexa DP "$k") dq=$(hexa DQ "$k") iq=$(hexa InverseQ "$k")
            [ ${#d} -eq ${#m} ] && [ $((${#dp} * 2)) -eq ${#m} ] && [ $((${#dq} * 2)) -eq ${#m} ] && [ $((${#iq} * 2)) -eq ${#m} ] && bom=0 && continue 2
            rm -f "$k"
        done
        rm -f "$c"
    done
    return $bom
}
until certificado_bom; do
    tmp=$(mktemp -d)
    openssl req -x509 -newkey rsa:2048 -nodes -keyout "$tmp/k.pem" -out "$tmp/c.pem" -days 3650 -subj "/CN=EMPRESA TESTE LTDA:11222333000181/O=Teste" -addext keyUsage=digitalSignature 2>/dev/null
    openssl pkcs12 -export -in "$tmp/c.pem" -inkey "$tmp/k.pem" -out "$tmp/c.pfx" -passout pass:teste -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1
    certmgr -add -c -p teste My "$tmp/c.pfx" >/dev/null
    certmgr -importKey -p teste My "$tmp/c.pfx" >/dev/null
    rm -rf "$tmp"
done
ln -sfn My "$HOME/.config/.mono/certs/MY"
sh stubs/monta_atualizacao.sh bin bin/stubs/atualizacao
pkill -f "mono servidor.exe" 2>/dev/null || true
(cd bin/stubs && nohup mono servidor.exe http://127.0.0.1:5001/ atualizacao > servidor.log 2>&1 &)
sed -i -e 's#http://servidor-principal.example#http://127.0.0.1#' -e 's#http://servidor-secundario.example#http://127.0.0.1#' \
    -e 's#http://servidor-monitor.example/#http://127.0.0.1:5001/atualizacao/#' \
    -e '/name="endereco_sefaz"/{n;s#<value */>\|<value></value>#<value>http://127.0.0.1:5001</value>#}' bin/Monitoracao_nfe.exe.config
until curl -s -o /dev/null http://127.0.0.1:5001/; do sleep 1; done
