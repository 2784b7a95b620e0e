/*
 * Minimal document identity: file name, display name and internal identifier.
 */
namespace Norlarel.Integrations
{
    public interface IDocumentId
    {
        string FileName { get; }
        string DisplayName { get; }
        string InternalIdentifier { get; }
    }
}
