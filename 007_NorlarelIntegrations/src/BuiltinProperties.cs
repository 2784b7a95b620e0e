/*
 * Compile-time constant names of the properties in the Builtin category; being const, each value
 * is copied into every assembly that uses it, so changing one means rebuilding those callers too.
 */
namespace Norlarel.Integrations
{
    /// <summary>
    /// Property names in the Builtin category (WellKnownPropertyCategoryNames.Builtin).
    /// </summary>
    public static class BuiltinProperties
    {
        public const string DisplayName = "DisplayName";
        public const string OriginalName = "OriginalName";
        public const string OriginalFullPath = "OriginalFullPath";
        public const string CheckinDirectory = "CheckinDirectory";
        public const string ApplicationVersion = "ApplicationVersion";
        public const string FileVersion = "FileVersion";
    }
}
