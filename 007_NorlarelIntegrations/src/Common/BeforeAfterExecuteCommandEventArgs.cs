/*
 * Event data for command execution. The before-event carries only the command, and the after-event
 * adds the SelectedCommandResult. Both values are set once in the constructor and are read-only
 * afterwards.
 */
using System;

namespace Norlarel.Integrations.Common
{
    public class AfterExecuteCommandEventArgs : EventArgs
    {
        public AfterExecuteCommandEventArgs(Command command, SelectedCommandResult result)
        {
            Command = command;
            Result = result;
        }

        public Command Command { get; private set; }
        public SelectedCommandResult Result { get; private set; }

    }

    public class BeforeExecuteCommandEventArgs : EventArgs
    {
        public BeforeExecuteCommandEventArgs(Command command)
        {
            Command = command;
        }

        public Command Command { get; private set; }
    }
}
