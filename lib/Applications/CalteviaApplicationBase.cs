namespace QuabeLor.Applications
{
    /// <summary>The other name of MioApplicationBase.</summary>
    public abstract class CalteviaApplicationBase : MioApplicationBase { }
}
