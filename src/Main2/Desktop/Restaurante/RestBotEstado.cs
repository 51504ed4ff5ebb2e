/*
 * Two-state status whose zero value, Livre, is the enum's default.
 */
namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Restaurante
{
    public enum RestBotEstado
    {
        Livre = 0,
        Ocupada = 1,
    }
}
