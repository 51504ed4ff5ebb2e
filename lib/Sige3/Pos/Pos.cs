using System;
using QuabeLor.Business;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Sige3.Pos
{
    /// <summary>The POS operations that work on a customer's documents.</summary>
    public static partial class Pos
    {
        /// <summary>
        /// The customer's sales (from the account given, or any) of the last ExtornarDias days
        /// (of this terminal only with ExtornarSoDoPosto) that still have something to refund.
        /// </summary>
        public static DocumentoList GetDocumentosParaAnular(Utilizador utilizador, UtilizadorConta conta)
        {
            if (utilizador == null) return new DocumentoList(Sige3AppBase.Database);
            DateTime hoje = Sige3AppBase.Now.Date;
            return DocumentoList.SelectByUtilizadorNaoExtornados(Sige3AppBase.Database, utilizador, conta, hoje.AddDays(-Math.Max(0, MioApplication.SIGE.POS.Params.ExtornarDias)), hoje.AddDays(1),
                MioApplication.SIGE.POS.Params.ExtornarSoDoPosto ? Sige3AppBase.Info.Computer : null);
        }
    }
}
