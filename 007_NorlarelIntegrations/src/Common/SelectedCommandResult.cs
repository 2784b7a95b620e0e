/*
 * Outcome of a command. Success is 0, so an unassigned default value reads as success.
 */
namespace Norlarel.Integrations.Common
{
    public enum SelectedCommandResult
    {
        Success,
        Failure,
        Cancelled
    }
}
