insert into idiomas (sigla, nome, cultura) values ('pt', 'Português', 'pt-PT'), ('en', 'English', 'en-GB');
insert into traducoes (idioma, texto, traducao) values ('en', 'Carregamento', 'Top-up'), ('en', 'Saldo', 'Balance');
