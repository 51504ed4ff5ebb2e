using System.Xml.Serialization;

using System.Windows.Forms;
using QuabeLor;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    /// <summary>
    /// Define o número de vezes que o botão de caução será pressionado para devolver o dinheiro.
    /// </summary>
    public enum CaucaoDevolverTipo
    {
        /// <summary>
        /// Devolve o caução para a conta do utilizador após 1 vez que o botção de caucão for pressionado.
        /// </summary>
        /// <remarks>
        /// Da proxima vez que o utilizador colocar o caucão poderá usufruir do saldo.
        /// </remarks>
        DevolverParaAConta = 1,

        /// <summary>
        /// Devolve o caução em dinheiro após ter 2 vezes o botão do caução pressionado.
        /// </summary>
        /// <remarks>O utilizador terá o saldo disponível de imediato.</remarks>
        DevolverEmDinheiro = 2,

        /// <summary>
        /// Só devolve o caução após 3 vezes o botão do caução pressionado.
        /// </summary>
        /// <remarks> O caucão será faturado.</remarks>
        Faturar = 3,

        /// <summary>
        /// Só devolve o caução após 4 vezes o botão do caução pressionado.
        /// </summary>
        /// <remarks> Será aberto o img e o utilizador poderá fazer a devolução do caução em dinheiro.</remarks>
        Pagameto = 4
    }
    /// <summary>
    /// None is the zero value and therefore the default for an unassigned AcaoMenu.
    /// CaucaoDevolverTipo above starts at 1, so its default of 0 matches no named member.
    /// </summary>
    public enum AcaoMenu
    {
        None,
        ConsumoMenu,
        TrocarMenu,
        Venda,
    }
    

}
