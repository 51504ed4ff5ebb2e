using QuabeLor.Business.Utilizadores;

namespace QuabeLor.Business.Documentos
{
    public partial class Documento
    {
        /// <summary>A classe (de preço) do cliente do documento; 0 sem cliente ou sem classe.</summary>
        public int refUtilizadorClasse
        {
            get
            {
                Utilizador ut = Utilizador;
                return ut == null || ut.UtilizadorClasse == null ? 0 : ut.UtilizadorClasse.ID;
            }
        }

        public UtilizadorClasse UtilizadorClasse
        {
            get { return refUtilizadorClasse == 0 ? null : UtilizadorClasse.Select(Database, refUtilizadorClasse); }
        }
    }
}
