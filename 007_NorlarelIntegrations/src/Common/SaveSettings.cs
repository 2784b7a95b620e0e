/*
 * Whether an operation requires no save, a save of all documents, or of compilation documents
 * only.
 */
namespace Norlarel.Integrations.Common
{
    public enum SaveSettings
    {
        NotRequired,
        RequireSaveAllDocuments,
        RequireSaveCompilationDocuments,
    }
}
