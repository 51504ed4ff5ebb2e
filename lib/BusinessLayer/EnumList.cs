using QuabeLor.Business.Documentos.FechosCaixa;

namespace QuabeLor.BusinessLayer.Enums
{
    /// <summary>The names the screens show for the values of the business enums.</summary>
    public static class EnumList
    {
        /// <summary>The name of a kind of till record.</summary>
        public static string GetFechoCaixaTipos(FechoCaixa.Tipos tipo)
        {
            switch (tipo)
            {
                case FechoCaixa.Tipos.Abertura: return "Abertura";
                case FechoCaixa.Tipos.Levantamento: return "Levantamento";
                case FechoCaixa.Tipos.Consulta: return "Consulta de saldo";
                default: return "Fecho";
            }
        }
    }
}
