namespace Norlarel.Integrations
{
    /// <summary>
    /// Property names in the LibraryComponent category (WellKnownPropertyCategoryNames.LibraryComponent).
    /// </summary>
    public static class LibraryComponentProperties
    {
        public const string FileName = "FileName";
    }
}
