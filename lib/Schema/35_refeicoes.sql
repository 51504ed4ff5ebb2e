-- Meals and menus consumed are written as documents: a line keeps the menu of the agenda and the
-- period it was served in; a document keeps the user's class and the warehouse of the terminal.
alter table documento_linhas add column menu_agenda_id int references menus_agenda(id);
alter table documento_linhas add column periodo_id int references periodos(id);
alter table documentos add column utilizador_classe_id int;
alter table documentos add column armazem_id int references armazens(id);
