/*
 * Holds a document's ServerStatus, which can be read and set.
 */
using Norlarel.Client;

namespace Norlarel.Integrations
{
    public interface IDocumentSessionData
    {
        ServerStatus ServerStatus { get; set; }
    }
}
