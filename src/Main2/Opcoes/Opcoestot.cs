/*
 * Two option enums, ModosFactura and TipoCarregamento, each with its cancel member at the zero
 * default.
 */
namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    public enum ModosFactura
    {
        Cancelar = 0,
        Facturar = 1,
        Consulta = 2,
        Senhas = 3
    }

    public enum TipoCarregamento
    {
        Cancel = 0,
        Notas = 1,
        MB = 2
    }
}
