/*
 * Contract for a Windows Forms product page that can be sized, opened and closed, exposes its
 * child controls, and takes the Product chosen on it.
 */
using QuabeLor.SIGE3.POS.App.ProductPages;
using System.Windows.Forms;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Products
{
    public interface IPageProductos
    {
        void Close();
        void Open();
        Control.ControlCollection Controls { get; }
        int Width { get; set; }
        int Height { get; set; }
        void SelectedProduct(Product product);
    }
}
