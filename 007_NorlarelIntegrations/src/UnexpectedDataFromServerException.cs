/*
 * Serializable exception deriving directly from Exception, with empty, message, inner-exception
 * and deserialization constructors.
 */
using System;
using System.Runtime.Serialization;

namespace Norlarel.Integrations
{
	[Serializable]
	public class UnexpectedDataFromServerException : Exception
	{
		public UnexpectedDataFromServerException()
		{
		}

		public UnexpectedDataFromServerException(String message)
			: base(message)
		{
		}

		protected UnexpectedDataFromServerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public UnexpectedDataFromServerException(String message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
