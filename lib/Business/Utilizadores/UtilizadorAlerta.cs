using System;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Utilizadores
{
    /// <summary>A notice to a user, e.g. the state of an online purchase (table alertas).</summary>
    public class UtilizadorAlerta : BusinessBase
    {
        public UtilizadorAlerta(Sige3Database db) : base(db) { }

        public int ID { get; set; }
        public int refUtilizador { get; set; }
        public string Assunto { get; set; }
        public string Texto { get; set; }
        public DateTime Data { get; set; }
        public bool Lida { get; set; }

        /// <summary>Saves the alert, inserting it the first time.</summary>
        public void UpdateOrInsert()
        {
            if (ID == 0)
                ID = Database.Insert("insert into alertas (utilizador_id, assunto, texto, data, lida) values (@p0, @p1, @p2, @p3, @p4) returning id", refUtilizador, Assunto, Texto, Data, Lida);
            else
                Database.Execute("update alertas set assunto = @p1, texto = @p2, data = @p3, lida = @p4 where id = @p0", ID, Assunto, Texto, Data, Lida);
        }
    }
}
