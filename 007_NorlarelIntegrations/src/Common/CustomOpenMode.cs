/*
 * Outcome of an open dialog: custom open, recent file, built-in open, or cancelled.
 */
namespace Norlarel.Integrations.Common
{
    public enum CustomOpenMode
    {
        CustomOpen,
        RecentFile,
        BuiltInOpen,
        UserCancelled
    }
}
