-- Example data of the products area: a bar page with products, prices and stock, a canteen with
-- its period, meal and menu, a bus pass, parking products and a customer with an account.
insert into produtos (codigo, nome, preco, iva, tipo, ean, controla_stock, stock_minimo) values
    ('CAFE', 'Café', 0.70, 23, 'Normal', '5600000000011', false, 0),
    ('SAND', 'Sanduíche mista', 1.80, 13, 'Normal', '5600000000028', true, 1),
    ('SUMO', 'Sumo de laranja', 1.20, 13, 'Normal', '5600000000035', true, 0),
    ('ALMOCO', 'Almoço', 2.50, 13, 'Refeicao', null, false, 0),
    ('MENU', 'Menu do dia', 3.00, 13, 'Menu', null, false, 0),
    ('PASSE', 'Passe escolar', 0, 6, 'Passe', null, false, 0),
    ('PARQMES', 'Parque - mensalidade', 25.00, 23, 'IPARQUE__MENSALIDADE', null, false, 0),
    ('PARQPOS', 'Parque - pós-pago', 1.00, 23, 'IPARQUE__POSPAGO', null, false, 0);

insert into stocks (produto_id, armazem_id, quantidade)
select id, (select id from armazens where nome = 'Bar'), q
from (values ('SAND', 5), ('SUMO', 10)) v(c, q) join produtos on codigo = c;

-- Students (class 1) pay less for the sandwich; juice is 10% off.
insert into produto_precos (produto_id, utilizador_classe_id, preco)
select id, 1, 1.50 from produtos where codigo = 'SAND';
insert into produto_descontos (produto_id, percentagem)
select id, 10 from produtos where codigo = 'SUMO';

insert into centros_custo (codigo, nome) values ('CC01', 'Direcção');
insert into pos_paginas (nome, ordem, centro_custo_id) values ('Bar', 1, (select id from centros_custo where codigo = 'CC01'));
insert into pos_pagina_produtos (pagina_id, produto_id, posicao)
select (select id from pos_paginas where nome = 'Bar'), id, row_number() over (order by id)
from produtos where codigo in ('CAFE', 'SAND', 'SUMO');

insert into restaurante_salas (nome, mesas) values ('Sala principal', 6);

insert into refeitorios (nome, posto_id) values ('Refeitório', (select id from postos where nome = 'POS01'));
insert into periodos (nome, hora_inicio, hora_fim, ordem) values ('Almoço', '00:00', '23:59:59', 1);
insert into menus (nome, produto_id, prato_obrigatorio) values ('Menu do dia', (select id from produtos where codigo = 'MENU'), true);
insert into menus_agenda (data, periodo_id, menu_id, refeitorio_id)
values (current_date, (select id from periodos where nome = 'Almoço'), (select id from menus where nome = 'Menu do dia'),
        (select id from refeitorios where nome = 'Refeitório'));
insert into menus_agenda_componentes (menu_agenda_id, tipo, descricao)
select m.id, t, d from menus_agenda m, (values (2, 'Sopa de legumes'), (1, 'Frango assado'), (4, 'Fruta')) v(t, d);

insert into bus_zonas (nome, preco) values ('Zona 1', 0), ('Zona 2', 5.00);
insert into bus_passes (produto_id, descricao, tipo, viagens)
select id, 'Passe escolar', 'Passe', 0 from produtos where codigo = 'PASSE';
insert into bus_periodos (passe_id, nome, dias_validade, preco)
select id, 'Mensal', 30, 20.00 from bus_passes where descricao = 'Passe escolar';
insert into bus_periodos (passe_id, nome, dias_validade, preco, data_fim)
select id, 'Ano letivo 2025/26', 365, 150.00, date '2026-07-31' from bus_passes where descricao = 'Passe escolar';

insert into utilizadores (nome, entidade_id) values ('Cliente Exemplo', 1);
insert into contas (utilizador_id, entidade_id, saldo)
select id, 1, 50.00 from utilizadores where nome = 'Cliente Exemplo';

insert into senhas (codigo, serie, numero, produto_id, valor, validade)
select 'S0001', 'SR', 1, id, 2.50, current_date + 30 from produtos where codigo = 'ALMOCO';

-- A cake to order, half paid when ordered.
insert into produtos (codigo, nome, preco, iva, encomendavel, sinal_encomenda) values ('BOLO', 'Bolo de aniversário', 12.00, 13, true, 50);

-- A deposit for borrowing a locker key.
insert into produtos (codigo, nome, preco, iva, tipo) values ('CAUCAO', 'Caução chave de cacifo', 5.00, 0, 'Caucao');

-- Escalão A eats lunch for free.
insert into escaloes_refeicao (nome) values ('Escalão A'), ('Escalão B');
insert into refeicao_regras (produto_id, escalao_id, preco)
select p.id, e.id, 0 from produtos p, escaloes_refeicao e where p.codigo = 'ALMOCO' and e.nome = 'Escalão A';

insert into planos_profile (nome) values ('Bar'), ('Refeitório');
