using System;
using System.Windows.Forms;
using QuabeLor.Forms.SIGE3;
using QuabeLor.Funcoes;
using QuabeLor.SIGE3.BusinessLayer;
using QuabeLor.SIGE3.Classes;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE3.POS.App.ProductPages;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    /// <summary>
    /// Contract the MB WAY payment dialog exposes so payment logic can drive it without depending
    /// on the concrete form.
    /// </summary>
    public interface IfrmPagamentoMBWay
    {
        String GetMessage(String erro);
        Boolean IsErro(String erro);
        void TimeOutOff();
        void TimeOutOn();
        long TransferenciaID { get; set; }
        void Close();
        Boolean Enabled { get; set; }
        bool Stopwait { get; set; }
        QuabeLor.Forms.Common.MioBotao OkBtn { get; set; }
        /// <summary>
        /// Read-only so callers can start or stop the shared timer but never replace it.
        /// </summary>
        System.Windows.Forms.Timer Waittimer { get; }
    }
}
