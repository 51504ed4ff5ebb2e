using System.Drawing;

namespace QuabeLor.Resources
{
    /// <summary>The framework's icons by name (blank placeholders until the artwork is added).</summary>
    public static class Resources
    {
        /// <summary>The icon named <paramref name="nome"/> (Ok, Cancel, find, navigate_left ...).</summary>
        public static Icon GetIcon(string nome)
        {
            return Properties.Resources.Icone();
        }
    }
}
