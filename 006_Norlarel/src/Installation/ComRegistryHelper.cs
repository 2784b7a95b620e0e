/*
 * Deletes COM registration version subkeys for a type's class id under HKEY_CLASSES_ROOT, in both
 * the native and Wow6432Node views, when their names sort after the file version of the type's
 * assembly.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using Microsoft.Win32;

namespace Norlarel.Installation
{
  public static class ComRegistryHelper
  {
    public static void RemoveInterferingVersions(Type type)
    {
      if (type == null)
      {
        throw new ArgumentException("parameter type cannot be null", "type");
      }

      RegistryKey classesRootKey = Registry.ClassesRoot;

      var paths = new string[] { string.Format(CultureInfo.InvariantCulture, "CLSID\\{{{0}}}\\InprocServer32", type.GUID),
        string.Format(CultureInfo.InvariantCulture, "Wow6432Node\\CLSID\\{{{0}}}\\InprocServer32", type.GUID)};

      foreach (var path in paths)
      {
        RegistryKey registryKey = classesRootKey.OpenSubKey(path, true);
        if (registryKey == null)
        {
          continue;
        }

        string assemblyVersion = FileVersionInfo.GetVersionInfo(@type.Assembly.Location).FileVersion;
        foreach (string registeredVersion in registryKey.GetSubKeyNames())
        {
          if (string.Compare(assemblyVersion, registeredVersion, StringComparison.OrdinalIgnoreCase) < 0)
          {
            registryKey.DeleteSubKey(registeredVersion);
          }
        }

        registryKey.Close();
      }
    }
  }
}
