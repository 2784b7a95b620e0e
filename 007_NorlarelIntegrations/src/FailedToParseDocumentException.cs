/*
 * Serializable exception derived from NorlarelWarningException with message, inner-exception and
 * empty constructors; the protected constructor rebuilds an instance during deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace Norlarel.Integrations
{
    [Serializable]
    public class FailedToParseDocumentException : NorlarelWarningException
    {
        public FailedToParseDocumentException()
        {
        }

        public FailedToParseDocumentException(string message)
            : base(message)
        {
        }

        protected FailedToParseDocumentException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public FailedToParseDocumentException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
