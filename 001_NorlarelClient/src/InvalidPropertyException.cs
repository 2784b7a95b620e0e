using System;
using System.Runtime.Serialization;

namespace Norlarel.Client
{
    /// <summary>
    /// The server refused a property value; FileName names the document when it is known.
    /// </summary>
    [Serializable]
    public class InvalidPropertyException : NorlarelWarningException
    {
        public InvalidPropertyException() { }
        public InvalidPropertyException(string message) : base(message) { }
        public InvalidPropertyException(string message, string fileName) : base(message) { FileName = fileName; }
        protected InvalidPropertyException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public string FileName { get; private set; }
    }
}
