/*
 * Actions a template consistency check may call for: continue, stop, check out, or warn.
 */
namespace Norlarel.Integrations.Common
{
    public enum TemplateComponentConsistencyCheckAction
    {
        Continue,
        Stop,
        Checkout,
        Warn
    }
}
