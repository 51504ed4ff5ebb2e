-- Tables of the outside-service stand-ins (stubs/Servicos): what the MB WAY / SPG payment service and the
-- carregamento SOAP service record. The program reads documentos_api (DocumentoAPI) while it waits for a payment.

-- One MB WAY / SPG payment request and its state (MBWayDocumentoAPI).
create table documentos_api (
    id bigserial primary key,
    data timestamp not null default localtimestamp,
    transaction_id text,
    telemovel text,
    identificador text,
    ref_utilizador bigint,
    ref_terceiro bigint,
    entidade text,
    referencia text,
    estado text not null,
    data_estado timestamp,
    provider int not null default 1,
    ref_documento bigint,
    valor int not null,
    tipo int not null
);

-- Recharge requests and recharges recorded by the carregamento SOAP service (AskRecharge, setRecharge).
create table pedidos_carregamento (
    id bigserial primary key,
    data timestamp not null default localtimestamp,
    valor int not null,
    processo bigint not null,
    tipo_utilizador int not null,
    identificador text,
    telemovel text,
    transaction_id text,
    modo_carregamento text,
    estado text not null
);

-- Plan (account) movements sent to the carregamento SOAP service (TransferInfo).
create table transferencias_plano (
    id bigserial primary key,
    plano_id bigint not null,
    ref_plano bigint not null,
    ref_documento bigint,
    ref_fecho_caixa bigint,
    data timestamp,
    descricao text,
    ignorar boolean not null default false,
    saldo_inicial boolean not null default false,
    mes int,
    pc bigint,
    usr bigint,
    valor numeric(12,2) not null,
    upd timestamp,
    recebido timestamp not null default localtimestamp
);
