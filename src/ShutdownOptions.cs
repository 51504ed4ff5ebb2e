/*
 * Lists the ways the program can finish: none, Shutdown, Restart and Windows. It is set out as an
 * enum that other code can use to choose what happens when the application closes.
 */
using System.Windows.Forms;

using QuabeLor.Strings;
using QuabeLor.Business;
using QuabeLor.Forms.Common;

using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.SIGE3.POS.App.Main2.KioskUnicard;

using QuabeLor.SIGE3.POS.App.Main2;

using QuabeLor.Hardware.TPAIngenico;
using System.Data.SqlClient;
using System.IO.Ports;


using QuabeLor.SIGE3.POS.App.APICarregamento;

using QuabeLor.SIGE3.POS.App.CodigoBarras;

namespace QuabeLor.SIGE3.POS.App
{
    #region Enums

    /// <summary>
    /// Opções de finalizar o programa
    /// </summary>
    public enum ShutdownOptions
    {
        /// <summary>
        /// none is the default value of the enum, so an unassigned ShutdownOptions field reads as
        /// none.
        /// </summary>
        none,
        Shutdown,
        Restart,
        Windows
    }

    #endregion
}
