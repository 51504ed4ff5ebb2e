/*
 * Gives every caller one shared HardwarePosto for the terminal's devices, created on the first
 * read of Hardware.
 */
using QuabeLor.Applications.Hard;

namespace QuabeLor.Applications
{
    /// <summary>The terminal's devices (their stand-ins in stubs/Hard).</summary>
    public abstract partial class MioApplicationBase
    {
        private static HardwarePosto _hardware;

        public static HardwarePosto Hardware
        {
            get { return _hardware ?? (_hardware = new HardwarePosto()); }
        }
    }
}
