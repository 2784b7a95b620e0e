/*
 * Handler signature that receives the running Command and a CompilationSelector keyed by string.
 */
using Norlarel.Compilations;

namespace Norlarel.Integrations.Common
{
    public delegate void SelectDocumentsEventHandler(Command command, CompilationSelector<string, IDocumentInformation> selector);
}
