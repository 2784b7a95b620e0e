/*
 * Parameterless callback producing a TemplateComponentConsistencyCheckResult for the selection
 * dialog.
 */
namespace Norlarel.Integrations.Common
{
    public delegate TemplateComponentConsistencyCheckResult TemplateComponentConsistencyCheckDelegate();
}
