/*
 * Serializable exception derived from NorlarelWarningException, offering empty, message and
 * message-with-inner constructors plus the protected constructor used to rebuild it during
 * deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace Norlarel.Integrations
{
    [Serializable]
    public class InvalidTemplateHierarcyException : NorlarelWarningException
    {
        public InvalidTemplateHierarcyException()
        {
        }

        public InvalidTemplateHierarcyException(string message)
            : base(message)
        {
        }

        protected InvalidTemplateHierarcyException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public InvalidTemplateHierarcyException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
