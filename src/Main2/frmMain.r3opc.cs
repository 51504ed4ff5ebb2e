using QuabeLor.Business;
using QuabeLor.Types.Enums;
using SecurityNS;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    /// <summary>Members of the main form that the till and refund screens call.</summary>
    public partial class frmMain
    {
        /// <summary>Set by the till screen when the operator changed entity: the next session starts in the new one.</summary>
        internal static bool ForceChangeEntidadeNoSession { get; set; }

        /// <summary>The operator may cancel (refund) documents.</summary>
        internal static bool ExtornarDocumentosTest()
        {
            return CalteviaApplication.Instance.CheckSecurity(ActionType.Utilizador, Securities.ComprasVendasCarregamentos.Documentos.AnularDocumento.ActionName).Ok;
        }
    }
}
