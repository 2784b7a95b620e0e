/*
 * Two compilation selectors built on GetLatestVersionCompilationSelector. They differ only in the
 * node selector they hand to the base class, which decides what is selectable and which Operation
 * value marks a node.
 */
using Norlarel.Compilations;

namespace Norlarel.Integrations.Compilations
{
    /// <summary>
    /// Compilation selector used to select documents for latest version.
    /// </summary>
    public class GetLatestVersionDocumentsCompilationSelector : GetLatestVersionCompilationSelector<string, IDocumentInformation>
    {
        public GetLatestVersionDocumentsCompilationSelector(ApplicationNodeCompilation<string, IDocumentInformation> compilation) :
            base(
                compilation,
                new GetLatestVersionDocumentNodeSelector())
        {
        }
    }

    public class GetSpecificVersionDocumentsCompilationSelector : GetLatestVersionCompilationSelector<string,
        IDocumentInformation>
    {
        /// <summary>
        /// Uses the stricter specific-version node selector, which admits only the topmost
        /// qualifying node.
        /// </summary>
        public GetSpecificVersionDocumentsCompilationSelector(ApplicationNodeCompilation<string, IDocumentInformation> compilation)
            : base(
                compilation,
                new GetSpecificVersionDocumentNodeSelector())
        {
        }
    }
}
