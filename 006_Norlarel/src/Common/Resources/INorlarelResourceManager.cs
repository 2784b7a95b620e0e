using System.Globalization;

namespace Norlarel.Common.Resources
{
  public interface INorlarelResourceManager
  {
    /// <summary>
    /// The culture used when a lookup does not name one.
    /// </summary>
    CultureInfo Culture { get; set; }
  }
}
