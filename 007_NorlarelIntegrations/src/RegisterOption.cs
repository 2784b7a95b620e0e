/*
 * Whether registration is mandatory or optional, and if optional whether it starts checked or
 * unchecked.
 */
namespace Norlarel.Integrations
{
    public enum RegisterOption
    {
        Register,
        RegisterOptionalChecked,
        RegisterOptionalUnchecked
    }
}
