-- Area products: products and their prices, stock, pages, cost centres, meals, menus, senhas,
-- incremental deliveries, bus passes, parking, orders and deposits.

alter table produtos add column ean text;
alter table produtos add column ean2 text;
alter table produtos add column preco_variavel boolean not null default false;
alter table produtos add column pode_vender boolean not null default true;
alter table produtos add column controla_stock boolean not null default false;
alter table produtos add column stock_minimo numeric(12,3) not null default 0;
alter table produtos add column composto boolean not null default false;
alter table produtos add column cor int not null default 0;
alter table produtos add column foto bytea;
-- Pre-paid parking: dates between which the monthly fee is on sale (open when null).
alter table produtos add column venda_inicio date;
alter table produtos add column venda_fim date;
alter table produtos add column hora_inicio time;
alter table produtos add column hora_fim time;

-- Price of a product for a class of users (0 = every class) while the date is within the range.
create table produto_precos (
    id serial primary key,
    produto_id int not null references produtos(id),
    utilizador_classe_id int not null default 0,
    preco numeric(12,2) not null,
    data_inicio date,
    data_fim date
);

create table centros_custo (
    id serial primary key,
    codigo text not null,
    nome text not null,
    activo boolean not null default true,
    mostra_refeicoes boolean not null default true   -- the meals page is shown at its terminals
);

-- Every stock movement: entries, sales, transfers (one row per warehouse touched).
create table stock_movimentos (
    id serial primary key,
    produto_id int not null references produtos(id),
    armazem_id int not null references armazens(id),
    quantidade numeric(12,3) not null,
    tipo text not null,
    data timestamp not null default localtimestamp,
    operador_id int references utilizadores(id),
    documento text
);

create table pos_paginas (
    id serial primary key,
    nome text not null,
    ordem int not null default 0,
    posto_id int references postos(id),
    cae text
);

create table pos_pagina_produtos (
    id serial primary key,
    pagina_id int not null references pos_paginas(id),
    produto_id int references produtos(id),
    posicao int not null default 0,
    preco_inicial numeric(12,2)
);

create table restaurante_salas (
    id serial primary key,
    nome text not null,
    mesas int not null default 0
);

create table vendas_suspensas (
    id serial primary key,
    sala_id int references restaurante_salas(id),
    mesa int not null,
    data timestamp not null default localtimestamp,
    total numeric(12,2) not null default 0,
    fechada boolean not null default false
);

-- Meals
create table refeitorios (
    id serial primary key,
    nome text not null,
    posto_id int references postos(id)
);

create table periodos (
    id serial primary key,
    nome text not null,
    hora_inicio time not null,
    hora_fim time not null,
    ordem int not null default 0
);

-- A booked meal: bought (documento_id), consumed, or cancelled (anulacao_documento_id).
create table refeicoes (
    id serial primary key,
    utilizador_id int not null references utilizadores(id),
    produto_id int not null references produtos(id),
    refeitorio_id int references refeitorios(id),
    periodo_id int not null references periodos(id),
    data_refeicao date not null,
    preco numeric(12,2) not null default 0,
    documento_id int references documentos(id),
    consumida timestamp,
    anulada boolean not null default false,
    anulacao_documento_id int references documentos(id)
);

-- A menu (sold as its product) and which kinds of component must be chosen.
create table menus (
    id serial primary key,
    nome text not null,
    produto_id int not null references produtos(id),
    prato_obrigatorio boolean not null default false,
    bebida_obrigatoria boolean not null default false,
    sopa_obrigatoria boolean not null default false,
    outro_obrigatorio boolean not null default false,
    sobremesa_obrigatoria boolean not null default false
);

-- Menus of the agenda: a menu served on a date and period (in one canteen, or all when null),
-- with its components.
create table menus_agenda (
    id serial primary key,
    data date not null,
    periodo_id int not null references periodos(id),
    menu_id int not null references menus(id),
    refeitorio_id int references refeitorios(id),
    regra_id int,
    pre_venda boolean not null default true
);

create table menus_agenda_componentes (
    id serial primary key,
    menu_agenda_id int not null references menus_agenda(id),
    tipo int not null,
    descricao text not null,
    produto_id int references produtos(id)
);

create table senhas (
    id serial primary key,
    codigo text not null unique,
    serie text,
    numero int,
    produto_id int references produtos(id),
    utilizador_id int references utilizadores(id),
    valor numeric(12,2) not null default 0,
    estado text not null default 'Valida',
    validade date,
    utilizada timestamp
);

-- Incremental deliveries: what a document paid for and what was handed out so far.
create table entregas_incrementais (
    id serial primary key,
    documento_id int references documentos(id),
    utilizador_id int references utilizadores(id),
    validade date
);

create table entregas_incrementais_detalhes (
    id serial primary key,
    entrega_id int not null references entregas_incrementais(id),
    produto_id int not null references produtos(id),
    quantidade numeric(12,3) not null,
    entregue numeric(12,3) not null default 0,
    preco numeric(12,2) not null default 0
);

create table entregas_incrementais_movimentos (
    id serial primary key,
    detalhe_id int not null references entregas_incrementais_detalhes(id),
    quantidade numeric(12,3) not null,
    data timestamp not null default localtimestamp
);

-- Bus
create table bus_zonas (
    id serial primary key,
    nome text not null,
    preco numeric(12,2) not null default 0
);

create table bus_passes (
    id serial primary key,
    produto_id int not null references produtos(id),
    descricao text not null,
    tipo text not null default 'Passe',
    viagens int not null default 0
);

create table bus_periodos (
    id serial primary key,
    passe_id int not null references bus_passes(id),
    nome text not null,
    dias_validade int not null default 30,
    preco numeric(12,2) not null,
    data_fim date                 -- fixed end of the period (a term), when it has one
);

-- Passes and parking months sold to a user.
create table bus_passes_vendidos (
    id serial primary key,
    utilizador_id int not null references utilizadores(id),
    periodo_id int not null references bus_periodos(id),
    zona_id int references bus_zonas(id),
    data_inicio date not null,
    data_fim date not null,
    preco numeric(12,2) not null
);

create table parque_mensalidades (
    id serial primary key,
    utilizador_id int not null references utilizadores(id),
    produto_id int not null references produtos(id),
    mes date not null,
    preco numeric(12,2) not null,
    unique (utilizador_id, produto_id, mes)
);

-- Orders (placed, cancelled, delivered) and deposits.
create table encomendas (
    id serial primary key,
    utilizador_id int not null references utilizadores(id),
    produto_id int not null references produtos(id),
    quantidade numeric(12,3) not null default 1,
    preco numeric(12,2) not null,
    pago numeric(12,2) not null default 0,
    estado text not null default 'Encomendada',
    data timestamp not null default localtimestamp,
    data_entrega timestamp,
    documento_id int references documentos(id)
);

create table caucoes (
    id serial primary key,
    utilizador_id int not null references utilizadores(id),
    produto_id int not null references produtos(id),
    valor_entregue numeric(12,2) not null,
    documento_id int references documentos(id),
    documento_extorno_id int references documentos(id),
    data timestamp not null default localtimestamp
);

-- Discounts (percent) on a product while the date is within the range.
create table produto_descontos (
    id serial primary key,
    produto_id int not null references produtos(id),
    percentagem numeric(5,2) not null,
    data_inicio date,
    data_fim date
);

-- Custom vouchers: one code may hold several, each valid within its own dates.
create table senhas_custom (
    id serial primary key,
    codigo text not null,
    nome text not null,
    estado text not null default 'Valida',
    data_inicio timestamp,
    data_fim timestamp,
    utilizada timestamp
);

-- Products that can be ordered and the part of the price paid when ordering (percent).
alter table produtos add column encomendavel boolean not null default false;
alter table produtos add column sinal_encomenda numeric(5,2) not null default 100;

alter table pos_paginas add column entidade_id int references entidades(id);
alter table pos_paginas add column centro_custo_id int references centros_custo(id);
alter table pos_paginas add column cor int not null default 0;
alter table restaurante_salas add column sigla text;
alter table restaurante_salas add column posto_id int references postos(id);
alter table restaurante_salas add column cor int not null default 0;
alter table vendas_suspensas add column nome text;
alter table vendas_suspensas add column utilizador_id int references utilizadores(id);
alter table vendas_suspensas add column estado text not null default 'Suspensa';
-- The lines left on a restaurant table.
create table vendas_suspensas_linhas (
    id serial primary key,
    venda_suspensa_id int not null references vendas_suspensas(id),
    produto_id int not null references produtos(id),
    quantidade numeric(12,3) not null,
    preco numeric(12,2) not null
);
-- Cost centres of a terminal (none listed: every active one).
create table centros_custo_postos (
    centro_custo_id int not null references centros_custo(id),
    posto_id int not null references postos(id),
    primary key (centro_custo_id, posto_id)
);

-- Online store sales and the state of their preparation.
create table vendas_portal (
    id serial primary key,
    utilizador_id int not null references utilizadores(id),
    numero_pedido text not null,
    documento_id int references documentos(id),
    ponto_entrega int not null default 0,
    data_compra timestamp not null default localtimestamp,
    estado int not null default 0,
    data_estado timestamp not null default localtimestamp
);

-- Takeaway: terminals that take orders and the orders (state in processing order).
create table takeaway_postos (
    id serial primary key,
    posto_id int not null references postos(id),
    nome text not null
);

create table takeaway_encomendas (
    id serial primary key,
    takeaway_posto_id int not null references takeaway_postos(id),
    utilizador_id int references utilizadores(id),
    nome text,
    observacoes text,
    data_entrega timestamp not null,
    estado int not null default 0,
    emitido boolean not null default false
);

-- Time windows of a kind of service (e.g. direct sale at the kiosk): weekday (null = every day) and hours.
create table agendas (
    id serial primary key,
    tipo text not null,
    dia_semana int,
    hora_inicio time not null,
    hora_fim time not null,
    activa boolean not null default true
);

-- Post-paid parking: each stay (entry, exit) of a user, charged per started hour and then paid.
create table acessos_parque (
    id serial primary key,
    utilizador_id int not null references utilizadores(id),
    produto_id int not null references produtos(id),
    entrada timestamp not null,
    saida timestamp,
    pago boolean not null default false
);

-- Meal subsidy levels (escalões), the level of a user over time and the meal price per level.
create table escaloes_refeicao (
    id serial primary key,
    nome text not null
);

create table utilizador_escaloes_refeicao (
    utilizador_id int not null references utilizadores(id),
    escalao_id int not null references escaloes_refeicao(id),
    data_inicio date not null,
    data_fim date
);

create table refeicao_regras (
    id serial primary key,
    produto_id int not null references produtos(id),
    escalao_id int not null references escaloes_refeicao(id),
    preco numeric(12,2) not null,
    unique (produto_id, escalao_id)
);

-- Price profiles, chosen on the sales listing.
create table planos_profile (
    id serial primary key,
    nome text not null,
    activo boolean not null default true
);

-- Takeaway pages: the dishes of each day and period, and the drinks and side dishes (tipo: TakeawayTipos).
create table takeaway_agenda (
    id serial primary key,
    data date not null,
    periodo_id int not null references periodos(id),
    produto_id int not null references produtos(id)
);

create table takeaway_produtos (
    produto_id int not null references produtos(id),
    tipo int not null,
    primary key (produto_id, tipo)
);

-- User classes whose menus are registered dish by dish.
create table menus_registo_consumo_prato (
    id serial primary key,
    utilizador_classe_id int not null references classes(id)
);

-- Allergens of a product, as shown on the menu.
create table produto_alergenicos (
    produto_id int primary key references produtos(id),
    alergenicos text not null
);
