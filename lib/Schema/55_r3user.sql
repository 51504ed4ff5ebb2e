-- Customers known to the external wallet (SIGA): the balance last stored for each (shown with the user).
create table if not exists utilizadores_siga (
    utilizador_id int primary key references utilizadores(id),
    pode_marcar_refeicoes boolean not null default true,
    tem_wallet boolean not null default false
);
alter table utilizadores_siga add column if not exists saldo_guardado numeric(12,2) not null default 0;
