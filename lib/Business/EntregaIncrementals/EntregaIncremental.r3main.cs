using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.EntregaIncrementals
{
    public partial class EntregaIncremental
    {
        /// <summary>O documento de venda de onde vem a entrega (null sem documento).</summary>
        public Documentos.Documento Documento
        {
            get { return refDocumento == 0 ? null : Documentos.Documento.GetByID(Sige3AppBase.Database, refDocumento); }
        }
    }
}
