using Norlarel.Compilations;

namespace Norlarel.Integrations.Compilations
{
    /// <summary>
    /// Compilation selector used to select documents for checkout for documents.
    /// </summary>
    public class CheckoutDocumentsCompilationSelector : 
        CheckoutCompilationSelector<string, IDocumentInformation>
    {
        /// <summary>
        /// Pairs the compilation with a fresh checkout node selector.
        /// </summary>
        public CheckoutDocumentsCompilationSelector(ApplicationNodeCompilation<string, IDocumentInformation> compilation) : 
            base(
                compilation,
                new CheckoutDocumentNodeSelector())
        {
        }
    }
}
