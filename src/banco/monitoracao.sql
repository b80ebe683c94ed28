-- Esquema do banco (PostgreSQL) com as tabelas e colunas que o Monitoração NF-e lê e grava.
-- O programa grava datas como dd/MM/yyyy: o banco usa DateStyle DMY
-- (ALTER DATABASE ... SET datestyle TO 'ISO, DMY').

CREATE TABLE diversos (
    record_id integer PRIMARY KEY,
    nome text,
    cgc_cic text
);

-- item 3: integração web (status); item 33: série (campo_string); item 47: ambiente (campo_valor 0 produção, 1 homologação)
CREATE TABLE empresa_parametro (
    empresa_id integer REFERENCES diversos,
    item integer,
    campo_valor integer,
    campo_string text,
    status boolean
);

CREATE TABLE diversos_enderecos (
    empresa_id integer REFERENCES diversos,
    tipo_endereco integer,
    estado text
);

-- situacao: 1 a transmitir, 2 autorizada, 3 cancelada, 4/7 rejeitada, 5 inutilizada, 6 pendente de consulta (mensagem = recibo)
CREATE TABLE atividade_economica (
    empresa_id integer REFERENCES diversos,
    nota integer,
    situacao integer,
    xml text,
    xml_cancelado text,
    mensagem text,
    data_hora_autorizacao timestamp,
    email boolean
);

CREATE TABLE pedido (
    empresa_id integer,
    uso integer,
    pedido integer,
    venda_dia integer,
    atualizou_estoque boolean,
    situacao boolean,
    caixa boolean,
    emissao date,
    entrega date,
    lancamento date,
    hora text
);

CREATE TABLE pedido_item (
    empresa_id integer,
    uso integer,
    pedido integer,
    codigo text,
    quantidade numeric(15,3),
    atualizou_estoque boolean,
    status boolean
);

CREATE TABLE caixa_movimento (
    record_id integer,
    empresa_id integer,
    uso integer,
    nota integer,
    pedido integer,
    tipo integer,
    caixa_id integer,
    titulo integer,
    nrocomum integer,
    parcela integer,
    valor numeric(15,2)
);

CREATE TABLE estoque (
    empresa_id integer,
    codigo text,
    quantidade numeric(15,3)
);

CREATE TABLE titulos (
    record_id integer,
    empresa_id integer,
    titulo integer,
    nrocomum integer,
    valor numeric(15,2),
    saldo numeric(15,2),
    situacao boolean
);

CREATE TABLE corrente (
    empresa_id integer,
    nrocomum integer,
    pedido integer,
    tipo integer,
    contra boolean,
    status boolean
);
