-- Example data of the till and stock screens: a second warehouse, the other end of stock transfers.
insert into armazens (nome, entidade_id) values ('Armazém central', 1);
