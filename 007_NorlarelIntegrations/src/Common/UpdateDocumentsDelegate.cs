/*
 * Updates a compilation's documents, optionally reusing renamed documents, and reports progress
 * and cancellation through IProgressReport.
 */
using Norlarel.Integrations.Compilations;

namespace Norlarel.Integrations.Common
{
    public delegate void UpdateDocumentsDelegate(ApplicationIntegrationDocumentCompilation compilation, bool allowReuseOfRenamedDocument, IProgressReport progressReport);
}
