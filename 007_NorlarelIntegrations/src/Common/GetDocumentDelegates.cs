/*
 * Callback signatures that supply, when asked, document selectors, compilations, document ids,
 * parent drawings, recent files and updated file names.
 */
using Norlarel.Client;
using Norlarel.Compilations;
using Norlarel.Integrations.Compilations;

namespace Norlarel.Integrations.Common
{
    public delegate CompilationSelector<string, IDocumentInformation> GetDocumentCompilationDelegate();
    public delegate ApplicationIntegrationDocumentCompilation GetDocumentInformationDelegate(string filename);
    public delegate IDocumentId[] GetDocumentsDelegate();
    public delegate NorlarelFileInfo[] GetParentDrawingsDelegate(ITreeNode<IDocumentInformation> di);
    /// <summary>
    /// Implementations must assign available before returning, as any out parameter requires,
    /// alongside the file info returned for index.
    /// </summary>
    public delegate NorlarelFileInfo GetRecentFileDelegate(int index, out bool available);
    public delegate string GetUpdatedFileName(string sourceFilename);
}
