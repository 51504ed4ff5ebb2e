/*
 * Lists consumption process kinds; Cancelado is the only negative value.
 */
namespace QuabeLor.SIGE3.POS.App.Main2.Consumo
{
    public enum ProcessoConsumoTipos
    {
        Cancelado = -1,
        Consumo_refeicao = 1,
        Consumo_menu  =2,
        Toraca_menu = 3,
    }
}
