/*
 * Looks up display texts for a Command in the Norlarel resource file, building each key from
 * command.ToString(). The menu name reuses the plain name and appends an ellipsis.
 */
using Norlarel.Common.Resources;

namespace Norlarel.Integrations.Common
{
    public static class CommandTranslations
    {
        public static string GetCommandHint(Command command)
        {
            return NorlarelFileResourceManager.Get().GetString(
                "Command." + command.ToString() + ".Hint");
        }

        public static string GetCommandMenuName(Command command)
        {
            return GetCommandName(command) + "...";
        }

        public static string GetCommandName(Command command)
        {
            return GetCommandName(command, false);
        }

        /// <summary>
        /// GetString receives either a newline or a space as its only argument.
        /// </summary>
        public static string GetCommandName(Command command, bool allowLineBreak)
        {
            return NorlarelFileResourceManager.Get().GetString(
                "Command." + command.ToString(), new string[] { allowLineBreak ? "\n" : " " });
        }
    }
}
