/*
 * Holds one process-wide string table loaded from files named resourceName.locale.ini in a folder;
 * Initialize must run before Get, and calling it again replaces the table. Each file's locale part
 * picks the culture, "default" meaning the invariant culture, and its key=value lines are stored
 * through the base class, where GetString later reads them. Blank lines and lines starting with
 * "//" are skipped.
 */
using System;
using System.Globalization;
using System.IO;

namespace Norlarel.Common.Resources
{
  public class NorlarelFileResourceManager : SynchronizedResourceManger, INorlarelResourceManager
  {
    private static NorlarelFileResourceManager manager_;

    public static bool IsInitialized
    {
      get
      {
        return manager_ != null;
      }
    }

    public static void Initialize(string folder, string resourceName)
    {
      if (resourceName == null)
      {
        throw new ArgumentException("parameter resouceName cannot be null");
      }

      if (!Directory.Exists(folder))
      {
        throw new ArgumentException("The specified resource directory does not exist");
      }

      manager_ = new NorlarelFileResourceManager();

      foreach (string resourceFile in Directory.GetFiles(folder, resourceName + ".*.ini"))
      {
        CultureInfo culture = CultureInfo.InvariantCulture;
        // For resourceName "Strings" and file "...\Strings.de-DE.ini", this skips past "Strings."
        // to give "de-DE.ini", and the next line drops ".ini" to leave "de-DE".
        string localePart = resourceFile.Substring(resourceFile.LastIndexOf(resourceName, StringComparison.OrdinalIgnoreCase) + resourceName.Length + 1);
        localePart = localePart.Substring(0, localePart.Length - 4);
        if (!localePart.Equals("default", StringComparison.OrdinalIgnoreCase))
        {
          try
          {
            culture = new CultureInfo(localePart);
          }
          catch (System.ArgumentException)
          {
            // A locale part that names no culture throws ArgumentException, and that whole file is
            // skipped.
            continue;
          } 
        }

        using (StreamReader resourceReader = new StreamReader(resourceFile))
        {
          while (!resourceReader.EndOfStream)
          {
            try
            {
              var line = resourceReader.ReadLine();
              if (line.Trim().Length > 0 && !line.StartsWith("//", StringComparison.OrdinalIgnoreCase))
              {
                // Only the first "=" splits, so "Title = a=b" stores key "Title" with value "a=b";
                // a later line with the same key in the same culture overwrites the earlier one.
                int equalsPos = line.IndexOf("=", StringComparison.OrdinalIgnoreCase);
                if (equalsPos >= 0)
                {
                  string key = line.Substring(0, equalsPos).Trim();
                  string value = line.Substring(equalsPos + 1).Trim();
                  manager_.AddStringResource(culture, key, value);
                }
              }
            }
            catch (ArgumentOutOfRangeException)
            {
            }
            catch (ArgumentException)
            {
            }
          }
        }
      }
    }

    public static NorlarelFileResourceManager Get()
    {
      if (manager_ == null)
      {
        throw new ArgumentException("The resource manager is not initialized");
      }

      return manager_;
    }

    public bool SupportsCulture(CultureInfo culture)
    {
      return CheckCultureLoaded(culture);
    }
  }
}
