/*
 * Immutable pair of a consistency-check action and an optional message, which stays null when the
 * constructor is given none.
 */
namespace Norlarel.Integrations.Common
{
    public class TemplateComponentConsistencyCheckResult
    {
        public TemplateComponentConsistencyCheckResult(TemplateComponentConsistencyCheckAction action, string message = null)
        {
            Action = action;
            Message = message;
        }

        public TemplateComponentConsistencyCheckAction Action { get;  }
        public string Message { get; }
    }
}
