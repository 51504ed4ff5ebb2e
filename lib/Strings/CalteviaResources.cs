namespace QuabeLor.Strings
{
    /// <summary>Second name of the text table: the same strings and Culture as MioResources.</summary>
    public class CalteviaResources : MioResources { }
}
