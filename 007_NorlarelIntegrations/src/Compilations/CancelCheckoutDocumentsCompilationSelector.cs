using Norlarel.Compilations;

namespace Norlarel.Integrations.Compilations
{
    /// <summary>
    /// Compilation selector used to select documents for cancel checkout.
    /// </summary>
    public class CancelCheckoutDocumentsCompilationSelector : 
        CancelCheckoutCompilationSelector<string, IDocumentInformation>
    {
        /// <summary>
        /// Pairs the compilation with a fresh cancel-checkout node selector.
        /// </summary>
        public CancelCheckoutDocumentsCompilationSelector(ApplicationNodeCompilation<string, IDocumentInformation> compilation) :
            base (compilation,
                  new CancelCheckOutDocumentNodeSelector())
        {
        }
    }
}
