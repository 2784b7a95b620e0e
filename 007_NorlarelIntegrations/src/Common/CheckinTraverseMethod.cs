/*
 * Chooses whether check-in walks documents generically or through application-specific traversal.
 */
namespace Norlarel.Integrations.Common
{
    public enum CheckinTraverseMethod
    {
        GenericDocumentTraversion,
        ApplicationSpecificDocumentTraversion
    }
}
