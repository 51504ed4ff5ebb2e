-- Users area: customers and their groups, cards, accounts, permissions and self-service data.
-- contas.saldo holds the customer's money (a top-up raises it); the program's Saldo is its
-- accounting view, the negative of it (UtilizadorConta.Saldo).

create table grupos (
    id serial primary key,
    nome text not null,
    administrador boolean not null default false
);

create table grupo_permissoes (
    grupo_id int not null references grupos(id),
    accao text not null,
    primary key (grupo_id, accao)
);

create table classes (
    id serial primary key,
    nome text not null
);

create table turmas (
    id serial primary key,
    nome text not null,
    ano text
);

alter table utilizadores
    add column processo bigint,
    add column tipo int not null default 0,
    add column nome_completo text,
    add column nif text,
    add column morada text,
    add column localidade text,
    add column codigo_postal text,
    add column telemovel text,
    add column pin text,
    add column pin_salt text,
    add column estado int not null default 1,
    add column suspensao int not null default 0,
    add column pode_pos boolean not null default true,
    add column classe_id int references classes(id),
    add column turma_id int references turmas(id),
    add column escalao text,
    add column limite_diario numeric(12,2) not null default 0,
    add column requer_autorizacao boolean not null default false,
    add column requer_autorizacao_compra boolean not null default false,
    add column pode_autorizar_compra boolean not null default false,
    add column registo_nif int not null default 0,
    add column foto bytea;

create table utilizador_grupos (
    utilizador_id int not null references utilizadores(id),
    grupo_id int not null references grupos(id),
    primary key (utilizador_id, grupo_id)
);

alter table cartoes
    add column serial text,
    add column tipo int not null default 0,
    add column estado int not null default 1;

create table cartoes_temp (
    id serial primary key,
    serial text not null,
    utilizador_id int references utilizadores(id),
    data timestamp not null default localtimestamp
);

alter table contas
    add column credito numeric(12,2) not null default 0;

-- Top-ups paid but not yet credited (offline kiosk): ProcessarCarregamentos credits them.
create table carregamentos_pendentes (
    id serial primary key,
    conta_id int not null references contas(id),
    valor numeric(12,2) not null,
    data timestamp not null default localtimestamp,
    documento_id int references documentos(id)
);

create table acessos (
    id serial primary key,
    utilizador_id int not null references utilizadores(id),
    data timestamp not null default localtimestamp,
    entrada boolean not null,
    posto_id int references postos(id),
    descricao text
);

create table terceiros (
    id serial primary key,
    nome text not null,
    nif text unique,
    morada text,
    localidade text,
    codigo_postal text
);

create table sectores_equitrac (
    id serial primary key,
    nome text not null,
    entidade_id int references entidades(id)
);

alter table grupos add column bloqueia_pos boolean not null default false;
alter table turmas add column grupo_id int references grupos(id);

create table grupo_armazens (
    grupo_id int not null references grupos(id),
    armazem_id int not null references armazens(id),
    primary key (grupo_id, armazem_id)
);

alter table terceiros add column tipo int not null default 0;

create table mensagens (
    id serial primary key,
    remetente text not null,
    assunto text not null,
    texto text not null,
    tipo text not null default 'Informação',
    data_envio timestamp not null default localtimestamp
);

create table mensagem_destinos (
    id serial primary key,
    mensagem_id int not null references mensagens(id),
    utilizador_id int not null references utilizadores(id),
    lida timestamp,
    apagada boolean not null default false
);

-- Timetable blocks: a class's (turma_id) or a teacher's (professor_id).
create table horarios (
    id serial primary key,
    turma_id int references turmas(id),
    professor_id int references utilizadores(id),
    dia_semana int not null,
    hora_inicio time not null,
    hora_fim time not null,
    disciplina text not null,
    sala text
);

create table pontos_movimentos (
    id serial primary key,
    utilizador_id int not null references utilizadores(id),
    data timestamp not null default localtimestamp,
    documento_id int references documentos(id),
    nome text not null,
    ganhos int not null default 0,
    descontados int not null default 0,
    validade date
);

alter table acessos add column local text, add column ponto text, add column validacao int not null default 0;

create table acesso_pontos (
    id serial primary key,
    nome text not null,
    local text not null
);

alter table mensagens add column obrigatoria boolean not null default false;
alter table entidades add column logo bytea;

create table alertas (
    id serial primary key,
    utilizador_id int not null references utilizadores(id),
    assunto text not null,
    texto text not null,
    data timestamp not null default localtimestamp,
    lida boolean not null default false
);

-- Price classes offered at a terminal or a cost centre (the centre's id, of the products area).
create table classe_postos (
    classe_id int not null references classes(id),
    posto_id int references postos(id),
    centro_custo_id int
);

-- Documents (certificates, cards) a user asked for, until collected.
create table requisicoes_utilizadores (
    id serial primary key,
    utilizador_id int not null references utilizadores(id),
    nome text not null,
    estado text not null default 'Pedido',
    data timestamp not null default localtimestamp,
    data_prevista_entrega date,
    levantada boolean not null default false,
    documento_id int references documentos(id)
);

-- Documents a user can ask for at the kiosk: each is paid as its product, ready after dias_entrega days.
create table requisicoes (
    id serial primary key,
    nome text not null,
    produto_id int not null references produtos(id),
    dias_entrega int not null default 0,
    activa boolean not null default true
);

alter table requisicoes_utilizadores add column requisicao_id int references requisicoes(id);

-- Groups whose members use a program (aplicacao) at a terminal (none: all) only while inside.
create table restricoes_acesso_aplicacao (
    id serial primary key,
    aplicacao int not null,
    posto_id int references postos(id),
    grupo_id int not null references grupos(id)
);

-- Kind of group (UtilizadorGrupoTipos): students' groups are browsed by class.
alter table grupos add column tipo int not null default 0;

-- Support articles: units of a product given to a user (support or child account) from a date.
create table artigos_apoio (
    id serial primary key,
    utilizador_id int not null references utilizadores(id),
    produto_id int not null references produtos(id),
    quantidade numeric(12,3) not null,
    data_inicio date not null default current_date
);

-- Terminals an operator is limited to (none: any terminal).
create table operador_postos (
    operador_id int not null references utilizadores(id),
    posto_id int not null references postos(id),
    primary key (operador_id, posto_id)
);
