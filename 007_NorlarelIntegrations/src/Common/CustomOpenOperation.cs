/*
 * Which fetch an open performs. NotSet comes first, so it is the default value 0.
 */
namespace Norlarel.Integrations.Common
{
    public enum CustomOpenOperation
    {
        NotSet,
        Copyout,
        Checkout
    }
}
