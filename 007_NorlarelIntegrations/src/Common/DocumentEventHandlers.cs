/*
 * Handler for document events that returns a bool to the code that raised the event.
 */
namespace Norlarel.Integrations.Common
{
    public delegate bool DocumentEventHanlder(object sender, DocumentEventArgs e);
}
