-- Ligação de um utilizador à carteira externa (SIGA): tem carteira, pode marcar refeições, saldo guardado.
create table if not exists utilizadores_siga (
    utilizador_id int primary key references utilizadores(id),
    tem_wallet boolean not null default false,
    pode_marcar_refeicoes boolean not null default true,
    saldo_guardado numeric(12,2) not null default 0
);
