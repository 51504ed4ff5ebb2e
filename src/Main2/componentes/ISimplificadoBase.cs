/*
 * Contract for a component that can be shown, hidden, run through RunTester and refreshed through
 * RefreshUser.
 */
namespace QuabeLor.SIGE3.POS.App.Main2.componentes
{
    public interface ISimplificadoBase
    {
        void Show();
        void Hide();
        void RunTester();
        void RefreshUser();
    }
}
