/*
 * Event signature carrying ParsingTopLevelDocumentEventArgs from a source object.
 */
namespace Norlarel.Integrations.Common
{
    public delegate void ParsingTopLevelDocumentEventHandler(object source, ParsingTopLevelDocumentEventArgs args);
}
