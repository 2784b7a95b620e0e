/*
 * Check-in compilation selector whose KeepCheckedOut flag is forwarded to the
 * CheckInDocumentNodeSelector it hands to the base class.
 */
using Norlarel.Compilations;

namespace Norlarel.Integrations.Compilations
{
    /// <summary>
    /// Compilation selector used to select documents to checkin documents.
    /// </summary>
    public class CheckInDocumentsCompilationSelector : CheckInCompilationSelector<string, IDocumentInformation>
    {
        public bool KeepCheckedOut
        {
            // The cast relies on NodeSelector being the CheckInDocumentNodeSelector created in the
            // constructor below.
            get { return ((CheckInDocumentNodeSelector) NodeSelector).KeepCheckedOut; }
            set { ((CheckInDocumentNodeSelector) NodeSelector).KeepCheckedOut = value; }
        }

        public CheckInDocumentsCompilationSelector(ApplicationNodeCompilation<string, IDocumentInformation> compilation, bool keepCheckedOut) :
            base(compilation,
                 new CheckInDocumentNodeSelector(keepCheckedOut))
        {
        }
    }
}
