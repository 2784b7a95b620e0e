/*
 * Check-in choices. Each non-zero value is a distinct bit, so KeepCheckedOut together with
 * CopyOutAfterSuccessfullCheckin gives 1 | 16 = 17.
 */
namespace Norlarel.Integrations.Common
{
    public enum CheckinOption
    {
        NotSet = 0,
        KeepCheckedOut = 1,
        DontKeepCheckedOut = 2,
        LetUserDecideSuggestKeepCheckedOut = 4,
        LetUserDecideSuggestDontKeepCheckedOut = 8,
        CopyOutAfterSuccessfullCheckin = 16,
        RemoveFileAfterSuccessfullRegister = 32,
    }
}
