/*
 * Serializable exception deriving directly from Exception, offering empty, message and
 * inner-exception constructors plus one for deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace Norlarel.Integrations
{
	[Serializable]
	public class UserNotAuthenticatedException : Exception
	{
		public UserNotAuthenticatedException()
		{
		}

		public UserNotAuthenticatedException(String message)
			: base(message)
		{
		}

		protected UserNotAuthenticatedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public UserNotAuthenticatedException(String message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
