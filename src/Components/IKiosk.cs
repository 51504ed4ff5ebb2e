/*
 * Sets out what the POS expects from a kiosk screen: printer state it can read and write, TPA
 * state it can only write, the VD button flag, show/hide/resize/refresh, and a user lookup.
 */
using QuabeLor.SIGE3.POS.App.Main2.KioskUnicard;
using System.Windows.Forms;

namespace QuabeLor.SIGE3.POS.App.Components
{
    /// <summary>
    /// Interface para todos os kiosks
    /// </summary>
    public interface IKiosk
    {
        ImpressoraStatus StatusImpressora
        {
            get;
            set;
        }

        TpaStatus StatusTpa
        {
            set;
        }

        bool StatusBotaoVD
        {
            get;
            set;
        }

        void Show();
        void Hide();
        void ResizePanel();
        void RefreshControl();
        QuabeLor.Business.Utilizadores.Utilizador GetUtilizador(QuabeLor.Business.Utilizadores.Utilizador ut);
    }
}
