/*
 * Contract for a page whose size can be read and set, and which can be opened and closed.
 */
namespace QuabeLor.SIGE3.POS.App.Main2.Desktop
{
    public interface IPageBase
    {
        int Width { get; set; }
        int Height { get; set; }
        void Open();
        void Close();
    }
}
