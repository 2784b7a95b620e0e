/*
 * Selects whether parsing collects external references, properties, or both.
 */
namespace Norlarel.Integrations.Common
{
    public enum DocumentParsingMethod
    {
        ExternalReferences,
        ExternalReferencesAndProperties,
        Properties
    }
}
