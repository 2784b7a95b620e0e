using Norlarel.Compilations;

namespace Norlarel.Integrations.Compilations
{
    /// <summary>
    /// Contains functionality to select documents for update links.
    /// </summary>
    public class UpdateLinksCompilationSelector : PropertiesCompilationSelector<string, IDocumentInformation>
    {
        /// <summary>
        /// Uses the properties base with an update-links node selector.
        /// </summary>
        public UpdateLinksCompilationSelector(ApplicationNodeCompilation<string, IDocumentInformation> compilation) :
            base(
                compilation,
                new UpdateLinksNodeSelector())
        {
        }
    }
}
