/*
 * Wraps a SelectDocumentsEventHandler as ICommandParameters. The handler has a public setter, so
 * it can be replaced after construction.
 */
namespace Norlarel.Integrations.Common
{
    public class SelectDocumentsCommandParameters : ICommandParameters
    {
        public SelectDocumentsCommandParameters(SelectDocumentsEventHandler selectDocumentsEventHandler)
        {
            SelectDocumentsEventHandler = selectDocumentsEventHandler;
        }

        public SelectDocumentsEventHandler SelectDocumentsEventHandler { get; set; }
    }
}
