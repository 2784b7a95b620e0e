/*
 * Guard helpers: failed assertions and unreachable paths throw FatalStateException with the given
 * message, while null or empty arguments throw ArgumentNullException or ArgumentException naming
 * the variable. DebuggerHidden keeps the debugger from stepping into them.
 */
using System;

namespace Norlarel.Contracts
{
	public static class Validator
	{
		[System.Diagnostics.DebuggerHidden]
		public static void ShouldNeverReachHere(string message)
		{
			throw new FatalStateException(message);
		}

		[System.Diagnostics.DebuggerHidden]
		public static void ShouldNeverReachHere()
		{
			ShouldNeverReachHere(String.Empty);
		}

		[System.Diagnostics.DebuggerHidden]
		public static void MustNotBeNull<T>(T instance, string variableName)
		{
			// For a value-type T the comparison is always false, so only reference and nullable
			// types can fail here.
			if (instance == null)
			{
				throw new ArgumentNullException(variableName);
			}
		}

		[System.Diagnostics.DebuggerHidden]
		public static void MustNotBeNull(string instance, string variableName)
		{
			if (instance == null)
			{
				throw new ArgumentNullException(variableName);
			}
		}

		[System.Diagnostics.DebuggerHidden]
		public static void AssertFalse(bool expression)
		{
			AssertFalse(expression, string.Empty);
		}

		[System.Diagnostics.DebuggerHidden]
		public static void AssertFalse(bool expression, string message)
		{
			// Throws when the expression is true, the reverse of AssertTrue.
			if (expression)
			{
				Validator.ShouldNeverReachHere(message);
			}
		}

		[System.Diagnostics.DebuggerHidden]
		public static void AssertTrue(bool expression)
		{
			AssertTrue(expression, string.Empty);
		}

		[System.Diagnostics.DebuggerHidden]
		public static void AssertTrue(bool expression, string message)
		{
			if (!expression)
			{
				Validator.ShouldNeverReachHere(message);
			}
		}

		[System.Diagnostics.DebuggerHidden]
		public static void MustNotBeNullOrEmpty(string instance, string variableName)
		{
			if (instance == null)
			{
				throw new ArgumentNullException(variableName);
			}

			// Empty means length zero; a string of spaces passes.
			if (instance.Length < 1)
			{
				throw new ArgumentException("String must not be empty", variableName);
			}
		}
	}


}
