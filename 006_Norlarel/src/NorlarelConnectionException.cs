/*
 * Exception for connection failures, with a helper that turns a matching exception into one.
 * RethrowIfConnectionError returns normally for null or for messages containing none of the known
 * error codes; otherwise it throws a NorlarelConnectionException carrying the localized
 * NorlarelError.ConnectionError text, with the original as inner exception.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Norlarel.Common.Resources;

namespace Norlarel
{
  [Serializable]
  public class NorlarelConnectionException : NorlarelException
  {
    private static readonly string[] knownConnectionErrors = new string[] {
      "0x8004024B"
    };

    public NorlarelConnectionException()
    {
    }

    public NorlarelConnectionException(string message)
      : base(message)
    {
    }

    protected NorlarelConnectionException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    public NorlarelConnectionException(string message, Exception innerException)
      : base(message, innerException)
    {
    }

    public static void RethrowIfConnectionError(Exception exception)
    {
      if (exception == null)
      {
        return;
      }

      foreach (string known in knownConnectionErrors)
      {
        if (exception.Message.Contains(known))
        {
          // Needs NorlarelFileResourceManager.Initialize to have run, or Get throws
          // ArgumentException; a missing key gives "[KeyNotFound]" as the message.
          string resourceMessage = NorlarelFileResourceManager.Get().GetString("NorlarelError.ConnectionError", NorlarelFileResourceManager.Get().Culture);
          throw new NorlarelConnectionException(resourceMessage, exception);
        }
      }
    }
  }
}
