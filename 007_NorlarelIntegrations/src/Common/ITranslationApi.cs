/*
 * Supplies display texts for template definitions and template instances.
 */
namespace Norlarel.Integrations.Common
{
    public interface ITranslationApi
    {
        string TemplateDefinitionTranslationText { get; }
        string TemplateInstanceTranslationText { get; }
    }
}
