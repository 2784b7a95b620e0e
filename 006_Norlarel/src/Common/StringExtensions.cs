/*
 * Adds a Replace overload taking a StringComparison that replaces only the first match; a null
 * source returns null, and a null oldValue or newValue returns source unchanged.
 */
using System;
using System.Collections.Generic;

namespace Norlarel.Common
{
	public static class StringExtensions
	{
		public static string Replace(this string source, string oldValue, string newValue, System.StringComparison comp)
		{
			if (source == null)
			{
				return null;
			}

			if (oldValue == null)
			{
				return source;
			}

			if (newValue == null)
			{
				return source;
			}

			int index = source.IndexOf(oldValue, comp);
			if (index >= 0)
			{
				source = source.Remove(index, oldValue.Length);
				source = source.Insert(index, newValue);
			}

			return source;
		}
	}
}
