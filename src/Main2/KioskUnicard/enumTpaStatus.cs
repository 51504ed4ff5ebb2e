/*
 * Two parallel status enums with the same three values, each defaulting to Escondido at zero.
 */
namespace QuabeLor.SIGE3.POS.App.Main2.KioskUnicard
{
    // TPA e Impressora da Caixa

    public enum ImpressoraStatus
    {
        Escondido = 0,
        OK = 1,
        NOTOK = 2,

    }

    public enum TpaStatus
    {
        Escondido = 0,
        OK = 1,
        NOTOK = 2,

    }

}
