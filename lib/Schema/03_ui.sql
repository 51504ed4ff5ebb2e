-- ui: languages and translations of screen texts.
create table if not exists idiomas (
    id serial primary key,
    sigla varchar(10) not null unique,
    nome varchar(60) not null,
    cultura varchar(20) not null
);
create table if not exists traducoes (
    id serial primary key,
    idioma varchar(10) not null,
    texto text not null,
    traducao text not null,
    unique (idioma, texto)
);
