/*
 * Keeps one string dictionary per culture behind a single lock, filled by subclasses through
 * AddStringResource and changed at run time through Override. The GetString overloads funnel into
 * the formatting GetCachedString, which expands literal \n sequences and %s placeholders, and a
 * missing culture or key yields KeyNotFoundLiteral instead of null. Culture, the default for
 * overloads without one, starts as the invariant culture and is read without the lock.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;

namespace Norlarel.Common.Resources
{
	public abstract class SynchronizedResourceManger 
	{
		private Dictionary<CultureInfo, Dictionary<string, string>> langResource_;
    /// <summary>
    /// Guards every read and write of langResource_; the helpers nest locks on it, which Monitor
    /// allows on the same thread.
    /// </summary>
    object lockObject = new object();

		protected SynchronizedResourceManger()
			: base()
		{
			Culture = CultureInfo.InvariantCulture;
      langResource_ = new Dictionary<CultureInfo, Dictionary<string, string>>();
		}

		public static string KeyNotFoundLiteral
		{
			get
			{
				return "[KeyNotFound]";
			}
		}

		public CultureInfo Culture { get; set; }

		/// <summary>
		/// Dictionary.Add throws for a culture already present, so callers check first while
		/// holding the lock.
		/// </summary>
		private Dictionary<string, string> AddCultureDictionary(CultureInfo culture)
		{
      lock (lockObject)
      {
        Dictionary<string, string> resourceDictionary = new Dictionary<string, string>();
        langResource_.Add(culture, resourceDictionary);
        return resourceDictionary;
      }
		}

		protected void AddStringResource(CultureInfo culture, string key, string value)
		{
      lock (lockObject)
      {
        if (!langResource_.Keys.Contains(culture))
        {
          AddCultureDictionary(culture);
        }

        Dictionary<string, string> resourceDictionary = langResource_[culture];
        if (resourceDictionary.Keys.Contains(key))
        {
          resourceDictionary[key] = value;
        }
        else
        {
          resourceDictionary.Add(key, value);
        }
      }
		}

		/// <summary>
		/// A read adds no dictionary for an unknown culture, so CheckCultureLoaded stays false for it.
		/// </summary>
		protected string GetCachedString(CultureInfo culture, string key)
		{
      lock (lockObject)
      {
        if (!langResource_.Keys.Contains(culture))
        {
          return null;
        }

        Dictionary<string, string> resourceDictionary = langResource_[culture];
        if (resourceDictionary.Keys.Contains(key))
        {
          return resourceDictionary[key];
        }
      }
      return null;
		}

		/// <summary>
		/// Only keys already present are replaced; an unknown key is dropped, though the culture's
		/// dictionary is still created, so CheckCultureLoaded turns true for it.
		/// </summary>
		protected void SetCachedString(CultureInfo culture, string key, string value)
		{
      lock (lockObject)
      {
        if (!langResource_.Keys.Contains(culture))
        {
          AddCultureDictionary(culture);
        }

        Dictionary<string, string> resourceDictionary = langResource_[culture];
        if (resourceDictionary.Keys.Contains(key))
        {
          resourceDictionary[key] = value;
        }
      }
		}

		protected string GetCachedString(string key, CultureInfo culture, params string[] format)
		{
			var currentValue = GetCachedString(culture, key);

			if (currentValue != null)
			{
				// The two-character sequence backslash-n in stored text becomes a real line break.
				currentValue = currentValue.Replace("\\n", Environment.NewLine);

        if (format != null)
        {
          if (currentValue.Contains("%s"))
          {
            // Placeholders fill in order: "Open %s in %s" with the single argument "a.txt" splits
            // into "Open ", " in " and "", giving "Open a.txt in "; unmatched placeholders become
            // empty and surplus arguments are dropped.
            var parts = currentValue.Split(new string[] { "%s" }, StringSplitOptions.None);

            string newString = string.Empty;
            
            for (int i = 0; i < parts.Length; i++)
            {
              newString += parts[i];

              if (i < format.Length)
              {
                newString += format[i];
              }
            }

            return newString;
          }

        }
			}

			return currentValue;
		}

		protected bool CheckCultureLoaded(CultureInfo culture)
		{
      lock (lockObject)
      {
        return langResource_.Keys.Contains(culture);
      }
		}

    public string GetString(string key)
    {
      return GetString(key, Culture);
    }

		public string GetString(string key, params string[] format)
		{
			return GetString(key, Culture, format);
		}

		public string GetString(string key, CultureInfo culture)
		{
			// Passing null as the params array skips placeholder filling entirely.
			return GetString(key, culture, null);
		}

		public virtual string GetString(string key, CultureInfo culture, params string[] format)
		{
			return GetCachedString(key, culture, format) ?? KeyNotFoundLiteral;
		}

		public void Override(string key, string value)
		{
			Override(key, value, Culture);
		}

		public void Override(string key, string value, CultureInfo culture)
		{
			SetCachedString(culture, key, value);
		}
	}
}
