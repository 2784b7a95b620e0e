/*
 * Template role of a document: none, definition, instance, or their custom variants.
 */
namespace Norlarel.Integrations
{
    public enum TemplateDocumentType
    {
        NonTemplate,
        TemplateDefinition,
        TemplateInstance,
        CustomTemplateInstance,
        CustomTemplateDefinition
    }
}
