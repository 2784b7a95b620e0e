using System;
using System.Runtime.Serialization;

namespace Norlarel
{
  /// <summary>
  /// Derives from Exception directly, so handlers for NorlarelException never catch it.
  /// </summary>
  [Serializable]
  public class FatalStateException : Exception
  {
    public FatalStateException() { }
    public FatalStateException(string message) : base(message) { }
    protected FatalStateException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    public FatalStateException(string message, Exception innerException) : base(message, innerException) { }
  }
}
