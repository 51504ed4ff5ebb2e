-- Example data of the sales area: document types, the series of the POS jobs (invoices asked for
-- a named customer in FR2026), payment modes,
-- the bar's till and card terminal account, and a discount bought with points.
insert into tipos_documento (codigo, nome, tipo, sinal) values
    ('FS', 'Fatura simplificada', 1, 1),
    ('NC', 'Nota de crédito', 5, -1),
    ('PP', 'Pedido de pagamento', 24, 1),
    ('RC', 'Recibo', 4, 1),
    ('CR', 'Carregamento', 17, 1),
    ('RS', 'Retorno de saldo', 26, -1),
    ('CE', 'Transferência Equitrac', 29, 1),
    ('FR', 'Fatura-recibo', 3, 1);

-- The account series of the users area: top-ups, returned balances, print quota transfers.
update series s set tipo_documento_id = t.id from tipos_documento t where t.codigo = s.tipo_documento and s.tipo_documento in ('CR', 'RS', 'CE');

update series set tipo_documento_id = (select id from tipos_documento where codigo = 'FS'), tipo_configuracao = 1 where codigo = 'FS2026';
insert into series (tipo_documento, codigo, entidade_id, tipo_documento_id, tipo_configuracao) values
    ('NC', 'NC2026', 1, (select id from tipos_documento where codigo = 'NC'), 10),
    ('PP', 'PP2026', 1, (select id from tipos_documento where codigo = 'PP'), 5),
    ('RC', 'RC2026', 1, (select id from tipos_documento where codigo = 'RC'), 6),
    ('FR', 'FR2026', 1, (select id from tipos_documento where codigo = 'FR'), 11);

insert into modos_pagamento (codigo, nome, tipo, ordem) values
    ('NU', 'Numerário', 1, 1),
    ('MB', 'Multibanco', 2, 2),
    ('CH', 'Cheque', 3, 3),
    ('MBW', 'MB WAY', 4, 4);

insert into planos (codigo, nome, tipo, entidade_id) values
    ('CX01', 'Caixa do bar', 'Caixa', 1),
    ('TPA01', 'Terminal de pagamento do bar', 'TPA', 1);

insert into bonificacoes_desconto (designacao, pontos, desconto) values ('Desconto de 1 euro', 100, 1.00);
