/*
 * Selects which documents parsing starts from and whether it recurses into references.
 */
namespace Norlarel.Integrations.Common
{
    public enum ParsingScope
    {
        AllTopLevelDocumentsRecursive,
        ActiveDocumentWithRecursion,
        ActiveDocumentWithoutRecursion,
        SelectedDocuments,
    }
}
