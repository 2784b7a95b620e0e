/*
 * Defines the program's base exception and two kinds derived from it, so a single catch of
 * NorlarelException also takes information and warning exceptions. Each type offers the four
 * standard constructors, including the protected one used when an exception is rebuilt from
 * serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace Norlarel
{
	[Serializable]
	public class NorlarelException : Exception
	{
		public NorlarelException() { }
		public NorlarelException(string message) : base(message) {}
		protected NorlarelException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		public NorlarelException(string message, System.Exception innerException) : base(message, innerException) {}
	}

	/// <summary>
	/// Adds no members; only its type separates it from the base in catch blocks.
	/// </summary>
	[Serializable]
	public class NorlarelInformationException : NorlarelException
	{
		public NorlarelInformationException() { }
		public NorlarelInformationException(string message) : base(message) { }
		protected NorlarelInformationException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
		public NorlarelInformationException(string message, System.Exception innerException) : base(message, innerException) { }
	}


	[Serializable]
	public class NorlarelWarningException : NorlarelException
	{
		public NorlarelWarningException() { }
		public NorlarelWarningException(string message) : base(message) { }
		protected NorlarelWarningException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
		public NorlarelWarningException(string message, System.Exception innerException) : base(message, innerException) { }
	}
}
