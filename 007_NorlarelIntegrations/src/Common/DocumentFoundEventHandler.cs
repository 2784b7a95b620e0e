/*
 * Event signature carrying DocumentFoundEventArgs. IDocumentParser.OnDocumentFound uses it.
 */
namespace Norlarel.Integrations.Common
{
    public delegate void DocumentFoundEventHandler(object source, DocumentFoundEventArgs args);
}
