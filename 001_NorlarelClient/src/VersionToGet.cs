/*
 * Chooses which version INorlarelClient.GetFileFromServer fetches for an identifier.
 */
namespace Norlarel.Client
{
    public enum VersionToGet
    {
        Exact,
        MostRecent
    }
}
