using Norlarel.Compilations;

namespace Norlarel.Integrations.Compilations
{
    /// <summary>
    /// A compilation selector for selecting document to copy structures for.
    /// </summary>
    public class CopyStructureDocumentSelector : CopyStructureCompilationSelector<string, IDocumentInformation>
    {
        /// <summary>
        /// Uses CopyStructureNodeSelector, which marks nodes with Operation.GetInformation.
        /// </summary>
        public CopyStructureDocumentSelector(ApplicationNodeCompilation<string, IDocumentInformation> compilation) :
            base(compilation,
                 new CopyStructureNodeSelector())
        {
        }
    }
}
