-- Base schema: parameters, entities, terminals, users (operators), document series and documents.
-- Each area adds its own file (lib/Schema/NN_area.sql); files run in name order on an empty database.

create table parametros (
    nome text primary key,
    valor text
);

create table entidades (
    id serial primary key,
    nome text not null,
    nif text,
    morada text,
    activa boolean not null default true
);

create table armazens (
    id serial primary key,
    nome text not null,
    entidade_id int references entidades(id)
);

create table postos (
    id serial primary key,
    nome text not null unique,
    descricao text,
    armazem_id int references armazens(id),
    dados_extra text
);

create table utilizadores (
    id serial primary key,
    nome text not null,
    login text unique,
    password text,
    salt text,
    operador boolean not null default false,
    entidade_id int references entidades(id),
    activo boolean not null default true
);

create table series (
    id serial primary key,
    tipo_documento text not null,
    codigo text not null,
    entidade_id int references entidades(id),
    ultimo_numero int not null default 0
);

create table documentos (
    id serial primary key,
    serie_id int references series(id),
    numero int not null,
    data timestamp not null default localtimestamp,
    entidade_id int references entidades(id),
    posto_id int references postos(id),
    operador_id int references utilizadores(id),
    utilizador_id int references utilizadores(id),
    total numeric(12,2) not null default 0,
    anulado boolean not null default false
);

-- Tables that several areas share; each area adds its own columns with ALTER TABLE in its file.
create table cartoes (
    id serial primary key,
    numero text not null unique,
    utilizador_id int references utilizadores(id),
    activo boolean not null default true,
    bloqueado boolean not null default false,
    validade date,
    temporario boolean not null default false
);

create table contas (
    id serial primary key,
    utilizador_id int not null references utilizadores(id),
    entidade_id int references entidades(id),
    tipo text not null default 'Normal',
    saldo numeric(12,2) not null default 0,
    activa boolean not null default true
);

create table movimentos_conta (
    id serial primary key,
    conta_id int not null references contas(id),
    data timestamp not null default localtimestamp,
    valor numeric(12,2) not null,
    documento_id int references documentos(id),
    descricao text
);

create table produtos (
    id serial primary key,
    codigo text,
    nome text not null,
    preco numeric(12,2) not null default 0,
    iva numeric(5,2) not null default 23,
    tipo text not null default 'Normal',
    activo boolean not null default true
);

create table stocks (
    produto_id int not null references produtos(id),
    armazem_id int not null references armazens(id),
    quantidade numeric(12,3) not null default 0,
    primary key (produto_id, armazem_id)
);

create table documento_linhas (
    id serial primary key,
    documento_id int not null references documentos(id),
    ordem int not null,
    produto_id int references produtos(id),
    descricao text,
    quantidade numeric(12,3) not null default 1,
    preco numeric(12,2) not null default 0,
    iva numeric(5,2) not null default 0,
    total numeric(12,2) not null default 0
);

create table documento_pagamentos (
    id serial primary key,
    documento_id int not null references documentos(id),
    modo text not null,
    valor numeric(12,2) not null,
    conta_id int references contas(id)
);

-- The devices connected to each terminal (tipo: a HardwareTipos name).
create table postos_hardware (
    id serial primary key,
    posto_id int not null references postos(id),
    tipo text not null,
    porta text,
    ip text,
    utilizador text,
    password text
);
