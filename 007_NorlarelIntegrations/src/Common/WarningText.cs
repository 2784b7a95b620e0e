/*
 * Immutable description of one warning line: its text, an optional hint shown as a tooltip, and
 * whether to show the error icon.
 */
namespace Norlarel.Integrations.Common
{
    public class WarningText
    {
        public WarningText(string text, string hintText, bool displayErrorIcon)
        {
            Text = text;
            HintText = hintText;
            DisplayErrorIcon = displayErrorIcon;
        }

        public string Text { get; }
        public string HintText { get; }
        public bool DisplayErrorIcon { get; }
    }
}
