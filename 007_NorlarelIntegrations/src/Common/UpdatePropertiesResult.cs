/*
 * Outcome of a properties update, including user cancellation and unregistered files.
 */
namespace Norlarel.Integrations.Common
{
    public enum UpdatePropertiesResult
    {
        PropertiesUpdated,
        PropertiesNotUpdated,
        UserCancelled,
        FileNotRegistered,
    }
}
