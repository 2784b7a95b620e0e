using System;
using System.Runtime.Serialization;

namespace Norlarel
{
  /// <summary>
  /// Because it is a NorlarelWarningException, a failed initialization is caught and shown as a
  /// warning, not treated as fatal.
  /// </summary>
  [Serializable]
  public class InitializationFailedException : NorlarelWarningException
  {
    public InitializationFailedException() { }
    public InitializationFailedException(string message) : base(message) { }
    protected InitializationFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    public InitializationFailedException(string message, Exception innerException) : base(message, innerException) { }
  }
}
