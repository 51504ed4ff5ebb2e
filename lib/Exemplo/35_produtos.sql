-- Example data of the products area that needs the sales area's document types: the series of
-- meal bookings (sold as simplified invoices), of menus consumed without extras, and of deposits
-- (invoice, return, refund).
insert into series (tipo_documento, codigo, entidade_id, tipo_documento_id, tipo_configuracao) values
    ('FS', 'RF2026', 1, (select id from tipos_documento where codigo = 'FS'), 3),
    ('FS', 'RM2026', 1, (select id from tipos_documento where codigo = 'FS'), 2),
    ('FS', 'CF2026', 1, (select id from tipos_documento where codigo = 'FS'), 7),
    ('NC', 'CD2026', 1, (select id from tipos_documento where codigo = 'NC'), 8),
    ('NC', 'CN2026', 1, (select id from tipos_documento where codigo = 'NC'), 9);
-- The note of a meal voucher consumed at the canteen (frmConsumo), priced at zero.
insert into tipos_documento (codigo, nome, tipo, sinal) values ('NR', 'Nota de refeição', 28, 1);
insert into series (tipo_documento, codigo, entidade_id, tipo_documento_id, tipo_configuracao) values
    ('NR', 'NR2026', 1, (select id from tipos_documento where codigo = 'NR'), 4);
