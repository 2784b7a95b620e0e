/*
 * Distinguishes standard operation from development mode. Standard is the default value 0.
 */
namespace Norlarel.Integrations.Common
{
    public enum OperationMode
    {
        Standard,
        Development
    }
}
