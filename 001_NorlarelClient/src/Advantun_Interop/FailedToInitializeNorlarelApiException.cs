using System;
using System.Runtime.Serialization;

namespace Norlarel.Client.Advantun_Interop
{
    /// <summary>
    /// The vault API could not be created (not installed or not registered).
    /// </summary>
    [Serializable]
    public class FailedToInitializeNorlarelApiException : InitializationFailedException
    {
        public FailedToInitializeNorlarelApiException() { }
        public FailedToInitializeNorlarelApiException(string message) : base(message) { }
        protected FailedToInitializeNorlarelApiException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
