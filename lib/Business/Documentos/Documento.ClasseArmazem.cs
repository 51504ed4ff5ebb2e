namespace QuabeLor.Business.Documentos
{
    public partial class Documento
    {
        private int? _refUtilizadorClasse, _refArmazem;

        /// <summary>The class of the user the document was made for (0 when none); read from a saved document.</summary>
        public int refUtilizadorClasse
        {
            get { return _refUtilizadorClasse ?? (_refUtilizadorClasse = Ler("select utilizador_classe_id from documentos where id = @p0")).Value; }
            set { _refUtilizadorClasse = value; }
        }

        /// <summary>The warehouse the document's products leave (0 when none); read from a saved document.</summary>
        public int refArmazem
        {
            get { return _refArmazem ?? (_refArmazem = Ler("select armazem_id from documentos where id = @p0")).Value; }
            set { _refArmazem = value; }
        }

        /// <summary>The class of the user the document was made for (null when none).</summary>
        public QuabeLor.Business.Utilizadores.UtilizadorClasse UtilizadorClasse
        {
            get { return QuabeLor.Business.Utilizadores.UtilizadorClasse.Select(Database, refUtilizadorClasse); }
        }

        /// <summary>The account the document was paid from (its conta).</summary>
        public int refUtilizadorConta
        {
            get { return refConta; }
        }

        private int Ler(string sql)
        {
            if (ID == 0) return 0;
            object v = Database.Scalar(sql, ID);
            return v is int ? (int)v : 0;
        }

        /// <summary>Saves the class and warehouse of a document just inserted.</summary>
        private void InsertRefeicao()
        {
            if (refUtilizadorClasse == 0 && refArmazem == 0) return;
            Database.Execute("update documentos set utilizador_classe_id = @p1, armazem_id = @p2 where id = @p0",
                ID, refUtilizadorClasse == 0 ? null : (object)refUtilizadorClasse, refArmazem == 0 ? null : (object)refArmazem);
        }
    }
}
