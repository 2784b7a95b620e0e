using Norlarel.Compilations;

namespace Norlarel.Integrations.Compilations
{
    /// <summary>
    /// Compilation selector used to select documents to checkin for documents.
    /// </summary>
    public class ImportNewVersionCompilationSelector : CheckInCompilationSelector<string, IDocumentInformation>
    {
        /// <summary>
        /// Runs through the checkin base, but nodes are marked GetInformation, not Checkin.
        /// </summary>
        public ImportNewVersionCompilationSelector(ApplicationNodeCompilation<string, IDocumentInformation> compilation) :
            base(
                compilation,
                new ImportNewVersionNodeSelector())
        {
        }
    }
}
