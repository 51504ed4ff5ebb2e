/*
 * Loads third parties, customers or suppliers, from the terceiros table. Ler is the one mapper
 * from row to object. The lookups by id and by NIF use it, and so does the list query. GetByNIF
 * and the list methods use the application's shared database; GetByID uses the one it is given.
 */
using System.Collections.Generic;
using System.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Terceiros
{
    /// <summary>Kind of third party.</summary>
    public enum TerceiroTipos
    {
        /// <summary>
        /// The tipo column stores these values as integers, which Ler casts straight back.
        /// </summary>
        Cliente = 0,
        Fornecedor = 1
    }

    /// <summary>A third party (customer or supplier) named on documents.</summary>
    public class Terceiro : tblTerceiro
    {
        public Terceiro(Sige3Database db) : base(db) { }

        public int TerceiroID
        {
            get { return ID; }
        }

        internal static Terceiro Ler(Sige3Database db, DataRow r)
        {
            // A missing row gives null, which GetByID and GetByNIF pass on when nothing matches.
            if (r == null) return null;
            return new Terceiro(db)
            {
                ID = (int)r["id"],
                Nome = (string)r["nome"],
                NIF = r["nif"] as string,
                Morada = r["morada"] as string,
                Localidade = r["localidade"] as string,
                CodigoPostal = r["codigo_postal"] as string,
                Tipo = (TerceiroTipos)(int)r["tipo"]
            };
        }

        public static Terceiro GetByID(Sige3Database db, int id)
        {
            return Ler(db, db.QueryRow("select * from terceiros where id = @p0", id));
        }

        public static Terceiro GetByNIF(string nif)
        {
            // Uses the shared application database, not one passed in, for both the object and the
            // query.
            return Ler(Sige3AppBase.Database, Sige3AppBase.Database.QueryRow("select * from terceiros where nif = @p0", nif));
        }

        public override string ToString()
        {
            return Nome;
        }
    }

    /// <summary>A list of third parties.</summary>
    public class TerceiroList : List<Terceiro>
    {
        public static TerceiroList GetByTipo(TerceiroTipos tipo)
        {
            TerceiroList l = new TerceiroList();
            // The query has no order; GetFornecedores sorts its result afterwards.
            foreach (DataRow r in Sige3AppBase.Database.Query("select * from terceiros where tipo = @p0", (int)tipo).Rows)
                l.Add(Terceiro.Ler(Sige3AppBase.Database, r));
            return l;
        }

        /// <summary>The suppliers, by name.</summary>
        public static TerceiroList GetFornecedores()
        {
            TerceiroList l = GetByTipo(TerceiroTipos.Fornecedor);
            l.SortByNome();
            return l;
        }

        public void SortByNome()
        {
            // Compares with string.Compare under the current culture; a null name sorts before any
            // text.
            Sort((a, b) => string.Compare(a.Nome, b.Nome));
        }
    }
}
