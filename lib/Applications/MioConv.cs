namespace QuabeLor
{
    /// <summary>The name QuabeLor.MioConv that some callers use for <see cref="Strings.MioConv"/>.</summary>
    public class MioConv : Strings.MioConv
    {
        protected MioConv()
        {
        }
    }
}
