/*
 * Routes a command-line argument array to the command it names. ParseCommand reads only the first
 * argument, ignoring case, and returns Invalid for an empty array or an unknown word. Run logs
 * each stage, throws on Invalid, and passes the whole array, command word included, to
 * GetXRefsCommand or UpdateFileReferencesCommand. Any exception is logged with its type, message
 * and stack trace, then rethrown so the caller still sees the failure.
 */
using System;

namespace DwgPlugin.Net
{
	public static class CommandRunner
	{
        public static void Run(string[] arguments)
        {
			try
			{
				Norlarel.DwgPlugin.Logger.Log(string.Format("CommandRunner.Run(arguments: {0}) - Start{1}", string.Join(" ", arguments), Environment.NewLine));

				CommandType cmd = ParseCommand(arguments);

				Norlarel.DwgPlugin.Logger.Log(string.Format("CommandRunner.Run(arguments: {0}) - CommandType: {1}{2}", string.Join(" ", arguments), cmd, Environment.NewLine));

				if (cmd == CommandType.Invalid)
				{
					Norlarel.DwgPlugin.Logger.Log(string.Format("CommandRunner.Run(arguments: {0}) - Invalid command{1}", string.Join(" ", arguments), Environment.NewLine));
					// Invalid is rejected here, so the switch below needs no default branch.
					throw new Exception(string.Format("Unhandled command of type: {0}", string.Join(" ", arguments)));
				}

				switch (cmd)
				{
					case CommandType.GetXRefs:
						{
							Norlarel.DwgPlugin.Logger.Log(string.Format("CommandRunner.Run(arguments: {0}) - Call GetXRefsCommand{1}", string.Join(" ", arguments), Environment.NewLine));
							GetXRefsCommand.Run(arguments);
							break;
						}
					case CommandType.UpdateFileReferences:
						{
							Norlarel.DwgPlugin.Logger.Log(string.Format("CommandRunner.Run(arguments: {0}) - Call UpdateFileReferencesCommand{1}", string.Join(" ", arguments), Environment.NewLine));
							UpdateFileReferencesCommand.Run(arguments);
							break;
						}
				}
			}
			catch (Exception ex)
			{
				Norlarel.DwgPlugin.Logger.Log(string.Format("CommandRunner.Run(arguments: {0}) - Exception: {1}{2}{3}{4}{5}{6}", string.Join(" ", arguments), ex.GetType().Name, Environment.NewLine, ex.Message, Environment.NewLine, ex.StackTrace, Environment.NewLine));
				// A bare throw keeps the original stack trace for the caller.
				throw;
			}
		}

		public static CommandType ParseCommand(string[] arguments)
		{
			if (arguments.Length == 0)
			{
				return CommandType.Invalid;
			}

			CommandType result = CommandType.Invalid;

			// IsDefined is needed because TryParse also accepts numeric text: "7" parses to
			// (CommandType)7, which IsDefined rejects.
			if (Enum.TryParse<CommandType>(arguments[0], true, out result) && Enum.IsDefined(typeof(CommandType), result))
			{
				return result;
			}
			else
			{
				return CommandType.Invalid;
			}
		}
	}
}
