-- Customers known to the SIGA system (meal bookings and wallet there).
create table utilizadores_siga (
    utilizador_id int primary key references utilizadores(id),
    pode_marcar_refeicoes boolean not null default true,
    tem_wallet boolean not null default false
);
