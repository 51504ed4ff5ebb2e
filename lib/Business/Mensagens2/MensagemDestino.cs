/*
 * Reads a user's inbox by joining mensagem_destinos to mensagens, building one Mensagem and one
 * MensagemDestino per row, and lets each entry be marked read or hidden. Every Select call on
 * MensagemDestinoList clears the list before refilling it, so a second call replaces the first
 * result. Each entry keeps the list's database so that SetLida and Delete write back through it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Mensagens2
{
    /// <summary>A message as it was sent (table mensagens).</summary>
    public class Mensagem
    {
        public int ID { get; set; }
        public DateTime DataEnvio { get; set; }
        public string refMensagemTipoAsStr { get; set; }
        public string Text { get; set; }
    }

    /// <summary>A message in one user's inbox (table mensagem_destinos).</summary>
    public class MensagemDestino : BusinessBase
    {
        public MensagemDestino(Sige3Database db) : base(db) { }

        public int ID { get; set; }
        public Mensagem Origem { get; set; }
        public string NomeDe { get; set; }
        public string Assunto { get; set; }
        public DateTime Recebido { get; set; }
        public DateTime? Lida { get; set; }
        public bool Obrigatoria { get; set; }

        /// <summary>A mark for unread messages, blank once read.</summary>
        public string Estado
        {
            // An unread message (Lida null) shows "●"; once read it shows an empty string.
            get { return Lida == null ? "●" : ""; }
        }

        public void SetLida(DateTime quando)
        {
            // Already read: the first read time is kept and no update runs, so a second call with
            // a later time changes nothing.
            if (Lida != null) return;
            Lida = quando;
            Database.Execute("update mensagem_destinos set lida = @p1 where id = @p0", ID, quando);
        }

        /// <summary>Removes the message from the inbox.</summary>
        public void Delete()
        {
            // The row stays in the table; both Select queries skip it through "not d.apagada", but
            // an entry already in a loaded list stays there until the next Select.
            Database.Execute("update mensagem_destinos set apagada = true where id = @p0", ID);
        }
    }

    /// <summary>A user's inbox.</summary>
    public class MensagemDestinoList : List<MensagemDestino>
    {
        private readonly Sige3Database _db;

        public MensagemDestinoList(Sige3Database db)
        {
            _db = db;
        }

        /// <summary>The list itself, for binding to a grid.</summary>
        public List<MensagemDestino> AsGeneric
        {
            get { return this; }
        }

        /// <summary>The user's messages not deleted, newest first.</summary>
        public void SelectByDestinatario(Utilizador ut)
        {
            Select("select d.id, d.lida, m.* from mensagem_destinos d join mensagens m on m.id = d.mensagem_id where d.utilizador_id = @p0 and not d.apagada order by m.data_envio desc, d.id desc", ut.ID);
        }

        /// <summary>The mandatory messages the user has not read yet: shown before serving them.</summary>
        public void SelectObrigatoriasPorLer(Utilizador ut)
        {
            // Oldest first, unlike the inbox, so mandatory messages come up in the order they were
            // sent.
            Select("select d.id, d.lida, m.* from mensagem_destinos d join mensagens m on m.id = d.mensagem_id where d.utilizador_id = @p0 and not d.apagada and m.obrigatoria and d.lida is null order by m.data_envio, d.id", ut.ID);
        }

        private void Select(string sql, int utilizador)
        {
            Clear();
            foreach (DataRow r in _db.Query(sql, utilizador).Rows)
            {
                // The query returns both d.id and m.*, so two columns are named id; the message's
                // id is read as "id1".
                Mensagem m = new Mensagem { ID = (int)r["id1"], DataEnvio = (DateTime)r["data_envio"], refMensagemTipoAsStr = (string)r["tipo"], Text = (string)r["texto"] };
                // Recebido is the send date; Lida becomes null when the column holds no DateTime.
                Add(new MensagemDestino(_db) { ID = (int)r["id"], Origem = m, NomeDe = (string)r["remetente"], Assunto = (string)r["assunto"], Recebido = m.DataEnvio, Lida = r["lida"] as DateTime?, Obrigatoria = (bool)r["obrigatoria"] });
            }
        }
    }
}
