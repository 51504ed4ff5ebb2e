-- Example customers (cards: 1001 good, 1002 blocked, 1003 expired; Carla suspended), their
-- accounts and balances, and the groups: the operator (admin) is in Operadores, which holds every
-- grant the program checks but the one that lifts the meal rules (MarcarRefeicoesEDesmarcar...).
insert into grupos (nome, administrador, tipo) values ('Operadores', false, 0), ('Alunos', false, 1);
insert into grupo_permissoes (grupo_id, accao) values
    (1, 'Acessos.Assiduidade'),
    (1, 'ComprasVendasCarregamentos.AnularEncomenda'),
    (1, 'ComprasVendasCarregamentos.Caixa.FecharCaixa'),
    (1, 'ComprasVendasCarregamentos.Caixa.ImprimirFecho'),
    (1, 'ComprasVendasCarregamentos.Caixa.POSAbrirGaveta'),
    (1, 'ComprasVendasCarregamentos.CarregarContas'),
    (1, 'ComprasVendasCarregamentos.Caucoes'),
    (1, 'ComprasVendasCarregamentos.Documentos.Anular'),
    (1, 'ComprasVendasCarregamentos.Documentos.AnularDocumento'),
    (1, 'ComprasVendasCarregamentos.Documentos.AnularExtorno'),
    (1, 'ComprasVendasCarregamentos.Documentos.AnularVD'),
    (1, 'ComprasVendasCarregamentos.Documentos.CorrigirVenda'),
    (1, 'ComprasVendasCarregamentos.Documentos.Imprimir'),
    (1, 'ComprasVendasCarregamentos.Documentos.POSReturnVale'),
    (1, 'ComprasVendasCarregamentos.Documentos.ParcialCorrigirVenda'),
    (1, 'ComprasVendasCarregamentos.Documentos.RetornarSaldo'),
    (1, 'ComprasVendasCarregamentos.Documentos.VerDocumentos'),
    (1, 'ComprasVendasCarregamentos.Documentos.VerSaldo'),
    (1, 'ComprasVendasCarregamentos.Encomendar'),
    (1, 'ComprasVendasCarregamentos.Entregar'),
    (1, 'ComprasVendasCarregamentos.ImprimirExtracto'),
    (1, 'ComprasVendasCarregamentos.Listagens.ImprimirPrimeiroDocumento'),
    (1, 'ComprasVendasCarregamentos.Listagens.ImprimirUltimoDocumento'),
    (1, 'ComprasVendasCarregamentos.Listagens.ListagemVendas'),
    (1, 'ComprasVendasCarregamentos.Listagens.NovaListagemZ'),
    (1, 'ComprasVendasCarregamentos.Listagens.PrintListagemZ'),
    (1, 'ComprasVendasCarregamentos.MudarEntidade'),
    (1, 'ComprasVendasCarregamentos.POS.CashlogyBackoffice'),
    (1, 'ComprasVendasCarregamentos.POS.KIOSKAcessos'),
    (1, 'ComprasVendasCarregamentos.POS.KIOSKAlterarPIN'),
    (1, 'ComprasVendasCarregamentos.POS.KIOSKCarregamentos'),
    (1, 'ComprasVendasCarregamentos.POS.KIOSKEncomendas'),
    (1, 'ComprasVendasCarregamentos.POS.KIOSKMovimentos'),
    (1, 'ComprasVendasCarregamentos.POS.KIOSKSaldo'),
    (1, 'ComprasVendasCarregamentos.POS.KIOSKVendas'),
    (1, 'ComprasVendasCarregamentos.POS.POSReimprimir'),
    (1, 'ComprasVendasCarregamentos.POS.VendaPortalEstado'),
    (1, 'ComprasVendasCarregamentos.POSAlterarPreco'),
    (1, 'ComprasVendasCarregamentos.POSAlterarQTD'),
    (1, 'ComprasVendasCarregamentos.POSEntrada'),
    (1, 'ComprasVendasCarregamentos.PedidoDocumento'),
    (1, 'ComprasVendasCarregamentos.Produtos.Bonificacoes'),
    (1, 'ComprasVendasCarregamentos.Refeicoes.AnularRefeicao'),
    (1, 'ComprasVendasCarregamentos.Refeicoes.AnularRefeicoes'),
    (1, 'ComprasVendasCarregamentos.Refeicoes.ConsumirRefeicoes'),
    (1, 'ComprasVendasCarregamentos.Refeicoes.EscolherPeriodo'),
    (1, 'ComprasVendasCarregamentos.Refeicoes.MarcarRefeicoes'),
    (1, 'ComprasVendasCarregamentos.Takeaway.AlterarEstado'),
    (1, 'ComprasVendasCarregamentos.VerExtracto'),
    (1, 'ComprasVendasCarregamentos.VerHistoricoPedidosDocumentos'),
    (1, 'NotasFaltasHorarios.VerHorario'),
    (1, 'Sistema.Mensagens.EliminarMensagens'),
    (1, 'Sistema.Mensagens.VerMensagens'),
    (1, 'Sistema.Sair.Desligar'),
    (1, 'Sistema.Sair.Logout'),
    (1, 'Sistema.Sair.Minimizar'),
    (1, 'Sistema.Sair.Windows'),
    (1, 'Utilizadores.AlterarPasswordOperadorDentroApplicacao'),
    (1, 'Utilizadores.Cartoes.AtribuirCartaoRF'),
    (1, 'Utilizadores.PIN'),
    (1, 'Utilizadores.Turma');
insert into utilizador_grupos (utilizador_id, grupo_id) values (1, 1);
insert into turmas (nome, ano, grupo_id) values ('7A', '7', 2);
insert into series (tipo_documento, codigo, entidade_id) values ('CR', 'CR2026', 1), ('RS', 'RS2026', 1), ('CE', 'CE2026', 1);
-- PINs 1234 (salt c2FsMQ==).
insert into utilizadores (nome, nome_completo, processo, tipo, nif, entidade_id, turma_id, pin, pin_salt, suspensao) values
    ('Ana', 'Ana Silva', 101, 1, '123456789', 1, 1, '6277979686c37af9341fa2759bebc09b1bdb39959e8c7fdd849a1370de5d1976', 'c2FsMQ==', 0),
    ('Bruno', 'Bruno Costa', 102, 1, '111111111', 1, 1, null, null, 0),
    ('Carla', 'Carla Dias', 103, 1, null, 1, 1, null, null, 1);
insert into utilizador_grupos (utilizador_id, grupo_id) values (2, 2), (3, 2), (4, 2);
insert into cartoes (numero, serial, utilizador_id, bloqueado, estado, validade) values
    ('1001', 'A1001', 2, false, 1, '2030-12-31'),
    ('1002', 'A1002', 3, true, 2, '2030-12-31'),
    ('1003', 'A1003', 3, false, 1, '2020-01-31'),
    ('1004', 'A1004', 4, false, 1, null);
insert into contas (utilizador_id, entidade_id, tipo, saldo) values (2, 1, 'Normal', 25.50), (3, 1, 'Normal', 3.00), (4, 1, 'Normal', 0);
insert into terceiros (nome, nif, morada, localidade, codigo_postal) values ('Cliente Final', '999999990', 'Rua A, 2', 'Lisboa', '1000-001');
insert into sectores_equitrac (nome, entidade_id) values ('Reprografia', 1);
insert into mensagens (remetente, assunto, texto) values ('Secretaria', 'Visita de estudo', 'A visita de estudo é na sexta-feira.');
insert into mensagem_destinos (mensagem_id, utilizador_id) values (1, 2);
insert into horarios (turma_id, dia_semana, hora_inicio, hora_fim, disciplina, sala) values
    (1, 1, '08:30', '10:00', 'Matemática', 'S1'), (1, 1, '10:15', '11:45', 'Português', 'S2');
insert into pontos_movimentos (utilizador_id, nome, ganhos, descontados, validade) values
    (2, 'Compra no bar', 30, 0, '2030-12-31'), (2, 'Desconto', 0, 10, null), (2, 'Campanha antiga', 50, 0, '2020-01-01');
insert into acesso_pontos (nome, local) values ('Quiosque', 'Entrada principal');
insert into movimentos_conta (conta_id, valor, descricao) select id, saldo, 'Saldo inicial' from contas where saldo <> 0;
insert into mensagens (remetente, assunto, texto, obrigatoria) values ('Direcção', 'Regulamento', 'Leia o regulamento do bar.', true);
insert into mensagem_destinos (mensagem_id, utilizador_id) values (2, 3);
insert into classes (nome) values ('Aluno'), ('Professor');
insert into classe_postos (classe_id, posto_id) values (1, 1), (2, 1);
insert into requisicoes_utilizadores (utilizador_id, nome, estado, data_prevista_entrega, levantada) values
    (2, 'Certificado de matrícula', 'Pronto', '2026-12-20', false), (2, 'Declaração', 'Entregue', '2026-01-10', true);
insert into grupo_armazens (grupo_id, armazem_id) values (1, 1);
insert into produtos (nome, preco, iva) values ('Certificado de matrícula', 2.50, 0);
insert into requisicoes (nome, produto_id, dias_entrega) select 'Certificado de matrícula', id, 3 from produtos where nome = 'Certificado de matrícula';
