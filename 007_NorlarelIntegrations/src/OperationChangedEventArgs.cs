/*
 * Event data holding the Operation value that was replaced; the new value is read from the raising
 * object.
 */
using System;

namespace Norlarel.Integrations
{
    public class OperationChangedEventArgs : EventArgs
    {
        public OperationChangedEventArgs(Operation previousOperation)
        {
            this.PreviousOperation = previousOperation;
        }

        public Operation PreviousOperation { get; private set; }
    }
}
