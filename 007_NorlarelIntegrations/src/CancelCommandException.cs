/*
 * Exception type derived from ApplicationException, with an empty constructor and one that wraps
 * an inner exception with a message.
 */
using System;

namespace Norlarel.Integrations
{
    public class CancelCommandException : ApplicationException
    {
        public CancelCommandException()
        {
        }

        public CancelCommandException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
