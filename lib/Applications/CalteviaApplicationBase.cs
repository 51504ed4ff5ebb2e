namespace QuabeLor.Applications
{
    /// <summary>Other name of MioApplicationBase (hardware, log) used by some forms.</summary>
    public abstract class CalteviaApplicationBase : MioApplicationBase { }
}
