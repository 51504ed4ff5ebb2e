-- Example data: one entity, one terminal (POS01, the name in App.config), one operator
-- (login admin, password 1234).
insert into entidades (nome, nif, morada) values ('Escola Exemplo', '500000000', 'Rua da Escola, 1');
insert into armazens (nome, entidade_id) values ('Bar', 1);
insert into postos (nome, descricao, armazem_id) values ('POS01', 'Bar da escola', 1);
insert into utilizadores (nome, login, password, salt, operador, entidade_id)
values ('Administrador', 'admin', 'e536201dcd9f7265596d34d484edfb35fc507ac8a7c79cc6d21527aa320d64bc', 'c2lnZTNleGVtcGxv', true, 1);
insert into series (tipo_documento, codigo, entidade_id) values ('FS', 'FS2026', 1);
