/*
 * Progress state that a long operation updates: step, header and description, a settable cancel
 * request flag, and an UpdateReport call.
 */
namespace Norlarel.Integrations.Common
{
    public interface IProgressReport
    {
        bool CancelIsRequested { get; set; }
        int CurrentStep { get; set; }
        string HeaderText { get; set; }
        string Description { get; set; }
        void UpdateReport();
    }
}
