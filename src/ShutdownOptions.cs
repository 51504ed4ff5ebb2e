using System.Windows.Forms;

using QuabeLor.Strings;
using QuabeLor.Business;
using QuabeLor.Framework;
using QuabeLor.Framework.Utils;
using QuabeLor.Forms.Common;
using QuabeLor.Framework.Results;
using QuabeLor.Framework.Operacoes;

using QuabeLor.SIGE3.POS.App.Util;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.NotaDebitos;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.SIGE3.POS.App.Main2.FastKey;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.SIGE3.POS.App.Main2.KioskUnicard;
using QuabeLor.SIGE3.POS.App.Main2.CaucaoDevolver;

using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.SIGE3.POS.App.Main2.Devolucao;
using QuabeLor.SIGE3.POS.App.Main2.Reimpressao;
using QuabeLor.SIGE3.POS.App.NivelRelatorios;

using QuabeLor.SIGE3.POS.App.Main2.OpcoesTecnico;
using QuabeLor.Hardware.TPAIngenico;
using System.Data.SqlClient;
using System.IO.Ports;


using QuabeLor.SIGE3.POS.App.APICarregamento;

using QuabeLor.SIGE3.POS.App.CodigoBarras;
using QuabeLor.SIGE3.POS.App.Main2.NotaEncomenda;

namespace QuabeLor.SIGE3.POS.App
{
    #region Enums

    /// <summary>
    /// Opções de finalizar o programa
    /// </summary>
    public enum ShutdownOptions
    {
        /// <summary>
        /// none is the zero value, so a field of this type that is never assigned holds none.
        /// </summary>
        none,
        Shutdown,
        Restart,
        Windows
    }

    #endregion
}
