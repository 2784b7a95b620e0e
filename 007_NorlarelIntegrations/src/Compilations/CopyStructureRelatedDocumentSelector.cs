using Norlarel.Compilations;

namespace Norlarel.Integrations.Compilations
{
    /// <summary>
    /// A compilation selector for selecting related documents to copy structures for.
    /// </summary>
    public class CopyStructureRelatedDocumentSelector : CopyStructureRelatedCompilationSelector<string, IDocumentInformation>
    {
        /// <summary>
        /// Uses the related-node selector, which takes only documents not yet in the vault.
        /// </summary>
        public CopyStructureRelatedDocumentSelector(ApplicationNodeCompilation<string, IDocumentInformation> compilation) :
            base(
                compilation,
                new CopyStructureRelatedNodeSelector())
        {
        }
    }
}
