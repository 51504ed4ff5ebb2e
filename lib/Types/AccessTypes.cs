namespace QuabeLor.Types.Enums2
{
    /// <summary>Kind of access registered: a plain pass, or attendance in and out.</summary>
    public enum AccessTypes
    {
        Open,
        AssiduidadeIn,
        AssiduidadeOut
    }
}
