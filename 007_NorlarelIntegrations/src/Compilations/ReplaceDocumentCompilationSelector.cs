using Norlarel.Compilations;

namespace Norlarel.Integrations.Compilations
{
    /// <summary>
    /// Compilation selector used to select documents to replace for documents.
    /// </summary>
    public class ReplaceDocumentCompilationSelector : ReplaceCompilationSelector<string, IDocumentInformation>
    {
        /// <summary>
        /// Pairs the compilation with a replace node selector.
        /// </summary>
        public ReplaceDocumentCompilationSelector(ApplicationNodeCompilation<string, IDocumentInformation> compilation) :
            base(
                compilation,
                new ReplaceDocumentNodeSelector())
        {
        }
    }
}
