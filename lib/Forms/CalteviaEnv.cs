using System.ComponentModel;

namespace QuabeLor.Forms
{
    /// <summary>Where the program runs: inside the forms designer or for real.</summary>
    public static class CalteviaEnv
    {
        public static bool InDesignMode
        {
            get { return LicenseManager.UsageMode == LicenseUsageMode.Designtime; }
        }
    }
}
