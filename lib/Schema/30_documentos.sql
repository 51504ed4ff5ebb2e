-- Sales area: document types, series configuration, payment modes, tills and their closings,
-- Z listings, cash-machine sessions, card-terminal receipts and MB WAY requests.

create table tipos_documento (
    id serial primary key,
    codigo text not null unique,
    nome text not null,
    tipo int not null,                 -- TiposDocumento
    sinal int not null default 1       -- 1 sale, -1 refund/credit
);

alter table series add column tipo_documento_id int references tipos_documento(id);
alter table series add column tipo_configuracao int;   -- TipoConfiguracaoSerie
alter table series add column data_inicio date;
alter table series add column data_fim date;

alter table documentos add column tipo_documento_id int references tipos_documento(id);
alter table documentos add column documento_origem_id int references documentos(id);
alter table documentos add column conta_id int references contas(id);
alter table documentos add column obs text;
alter table documentos add column terceiro_nome text;
alter table documentos add column terceiro_nif text;
alter table documentos add column terceiro_morada text;
alter table documentos add column transaction_id text;
alter table documentos add column autorizado_por_id int references utilizadores(id);   -- who authorised a customer's purchase

alter table documento_linhas add column tipo int not null default 0;   -- DocumentoLinha.Tipos
alter table documento_linhas add column linha_origem_id int references documento_linhas(id);

create table modos_pagamento (
    id serial primary key,
    codigo text not null unique,
    nome text not null,
    tipo int not null,                 -- ModoPagamentoTipos
    pos boolean not null default true,
    activo boolean not null default true,
    ordem int not null default 0
);

alter table documento_pagamentos add column modo_pagamento_id int references modos_pagamento(id);
alter table documento_pagamentos add column valor_entregue numeric(12,2) not null default 0;
alter table documento_pagamentos add column troco numeric(12,2) not null default 0;

-- A financial account (plano) of an entity: a till (cash, moved by cash payments, openings,
-- withdrawals and closings) or a card terminal's account.
create table planos (
    id serial primary key,
    codigo text not null,
    nome text not null,
    tipo text not null default 'Caixa',
    entidade_id int references entidades(id),
    activo boolean not null default true
);

alter table documento_pagamentos add column plano_id int references planos(id);

create table fechos_caixa (
    id serial primary key,
    plano_id int not null references planos(id),
    tipo int not null,                 -- FechoCaixa.Tipos
    data timestamp not null,
    operador_id int references utilizadores(id),
    posto_id int references postos(id),
    saldo_anterior numeric(12,2) not null default 0,
    valor numeric(12,2) not null default 0,     -- taken out of the till
    saldo_final numeric(12,2) not null default 0,
    contado numeric(12,2),
    safebag text
);

create table movimentos_plano (
    id serial primary key,
    plano_id int not null references planos(id),
    data timestamp not null default localtimestamp,
    valor numeric(12,2) not null,
    documento_id int references documentos(id),
    fecho_caixa_id int references fechos_caixa(id),
    descricao text
);

create table fechos_caixa_numerario (
    id serial primary key,
    fecho_caixa_id int not null references fechos_caixa(id),
    tipo int not null default 0,       -- FechoCaixaNumerarioTipos
    valor numeric(12,2) not null,
    quantidade numeric(12,3) not null
);

create table listagens_z (
    id serial primary key,
    posto_id int not null references postos(id),
    entidade_id int references entidades(id),
    numero int not null,
    data timestamp not null,
    data_inicio timestamp,
    operador_id int references utilizadores(id),
    total numeric(12,2) not null default 0
);

create table listagem_z_documentos (
    listagem_z_id int not null references listagens_z(id),
    documento_id int not null references documentos(id),
    primary key (listagem_z_id, documento_id)
);

create table money_sessions (
    id serial primary key,
    data timestamp not null default localtimestamp,
    posto_id int references postos(id),
    utilizador_id int references utilizadores(id),
    conta_id int references contas(id),
    documento_id int references documentos(id)
);

create table money_session_eventos (
    id serial primary key,
    money_session_id int not null references money_sessions(id),
    data timestamp not null default localtimestamp,
    tipo text not null,
    valor numeric(12,2) not null default 0,
    hardware_tipo int,                 -- HardwareTipos of the device, null for a note
    total_anterior numeric(12,2) not null default 0
);

create table tpa_recibos (
    id serial primary key,
    posto_hardware_id int,
    utilizador_id int references utilizadores(id),
    operador_id int references utilizadores(id),
    data timestamp not null,
    recibo text
);

-- Discounts a customer can buy with points, and the points spent on sales.
create table bonificacoes_desconto (
    id serial primary key,
    designacao text not null,
    pontos int not null,
    desconto numeric(12,2) not null,
    activa boolean not null default true
);

create table movimentos_pontos (
    id serial primary key,
    utilizador_id int not null references utilizadores(id),
    data timestamp not null default localtimestamp,
    pontos int not null,
    bonificacao_id int references bonificacoes_desconto(id),
    documento_id int references documentos(id)
);
