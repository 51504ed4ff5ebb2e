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
