/*
 * Serializable NorlarelWarningException subtype with empty, message and message-with-inner
 * constructors, and a protected constructor that restores it during deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace Norlarel.Integrations
{
    [Serializable]
    public class MissingReferencesException : NorlarelWarningException
    {
        public MissingReferencesException()
        {
        }

        public MissingReferencesException(string message)
            : base(message)
        {
        }

        protected MissingReferencesException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public MissingReferencesException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
