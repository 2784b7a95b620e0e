/*
 * Contract for looking up localized strings by key, in the current Culture or a given one,
 * optionally with placeholder arguments.
 */
using System.Globalization;

namespace Norlarel.Common.Resources
{
  public interface INorlarelResourceManager
  {
    CultureInfo Culture { get; set; }

    string GetString( string key );
    string GetString( string key, params string[] format );
    string GetString( string key, CultureInfo culture );
    string GetString( string key, CultureInfo culture, params string[] format );
  }
}
