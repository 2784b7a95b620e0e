/*
 * Turns retaining files for checkout off or on. Disabled is the default value 0.
 */
namespace Norlarel.Integrations.Common
{
    public enum RetainSetting
    {
        Disabled,
        RetainFilesForCheckout
    }
}
