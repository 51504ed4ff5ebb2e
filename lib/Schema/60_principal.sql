-- Ecrã principal: as classes de utilizador cujo menu se regista prato a prato.
create table menus_registo_consumo_prato (
    id serial primary key,
    classe_id int not null references classes(id)
);
