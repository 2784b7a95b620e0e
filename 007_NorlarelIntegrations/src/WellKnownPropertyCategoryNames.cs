namespace Norlarel.Integrations
{
    /// <summary>
    /// Names of the property categories the integration itself fills or reads; the vault links
    /// its fields to them by these names.
    /// </summary>
    public static class WellKnownPropertyCategoryNames
    {
        public const string Builtin = "Builtin";
        public const string LibraryComponent = "LibraryComponent";
    }
}
