/*
 * Parameterless callback that produces an ApplicationIntegrationDocumentCompilation.
 * IUserInteraction receives it for document selection.
 */
using Norlarel.Integrations.Compilations;

namespace Norlarel.Integrations.Common
{
    public delegate ApplicationIntegrationDocumentCompilation RepackCompilation();
}
