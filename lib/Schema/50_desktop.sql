-- Takeaway product pages: the agenda (products offered per day and canteen period), drinks and side dishes.
create table takeaway_agenda (
    id serial primary key,
    dia date not null,
    periodo_id int not null references periodos(id),
    produto_id int not null references produtos(id)
);

create table takeaway_bebidas (
    id serial primary key,
    produto_id int not null references produtos(id)
);

create table takeaway_acompanhamentos (
    id serial primary key,
    produto_id int not null references produtos(id)
);

-- A pass period may stop being sold after a date (null: no end).
alter table bus_periodos add column fim date;

-- Customers known to the SIGA system (meal bookings and wallet there).
create table utilizadores_siga (
    utilizador_id int primary key references utilizadores(id),
    pode_marcar_refeicoes boolean not null default true,
    tem_wallet boolean not null default false
);
