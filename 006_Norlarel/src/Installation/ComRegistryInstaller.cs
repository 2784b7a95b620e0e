/*
 * Manages one COM class registration under HKEY_LOCAL_MACHINE\Software\Classes\CLSID\{guid}, the
 * guid taken from the type's GuidAttribute. The constructor opens or creates that key and keeps it
 * open; Register writes the assembly title as the key's default value and, if an InprocServer32
 * subkey exists, points its CodeBase at the assembly and removes its subkeys. Dispose closes the
 * key and sets it to null, so later calls on the instance throw.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Norlarel.Installation
{
  public class ComRegistryInstaller : IDisposable
  {
    private const string CategoryRegistryKeyName = "Implemented Categories\\{39AD2B5C-7A29-11D6-8E0A-0010B541CAA8}";

    public ComRegistryInstaller(Type type)
    {
      this.InstalledType = type;
      this.ClsidRegistryKey = OpenOrCreateRegistryBaseKey(this.InstalledType);

      if (this.ClsidRegistryKey == null)
      {
        throw new NorlarelWarningException(string.Format(CultureInfo.InvariantCulture, "Failed to access registry key {0}", GetRegistryKeyName(this.InstalledType)));
      }
    }

    #region Properties

    public Type InstalledType { get; private set; }

    private RegistryKey ClsidRegistryKey { get; set; }

    public Assembly Assembly
    {
      get
      {
        return this.InstalledType.Assembly;
      }
    }

    public string FileName
    {
      get
      {
        return this.Assembly.Location;
      }
    }

    public string Title
    {
      get
      {
        // Throws NullReferenceException when the assembly has no AssemblyTitleAttribute.
        return ((AssemblyTitleAttribute)Attribute.GetCustomAttribute(this.Assembly, typeof(AssemblyTitleAttribute))).Title;
      }
    }

    #endregion

    #region Interface

    private static string GetAddInGuidAsString(Type type)
    {
      // Only attributes declared on the type itself count; a type without GuidAttribute makes the
      // [0] index throw, and a guid value X becomes "{X}".
      var attribute = (GuidAttribute)type.GetCustomAttributes(typeof(GuidAttribute), false)[0];
      return "{" + attribute.Value + "}";
    }

    private static string GetRegistryKeyName(Type type)
    {
      return string.Format(CultureInfo.InvariantCulture, "Software\\Classes\\CLSID\\{0}", GetAddInGuidAsString(type));
    }

    private static RegistryKey OpenOrCreateRegistryBaseKey(Type type)
    {
      RegistryKey registryKey;
      using (RegistryKey lmKey = Registry.LocalMachine)
      {
        registryKey = lmKey.CreateSubKey(GetRegistryKeyName(type));
      }

      return registryKey;
    }

    /// <summary>
    /// Does nothing unless InprocServer32 exists already, for example made through CreateSubkey;
    /// values on that key other than CodeBase are kept.
    /// </summary>
    private void UpdateAssemblyLocation()
    {
      using (RegistryKey registryKey = this.ClsidRegistryKey.OpenSubKey("InprocServer32", true))
      {
        if (registryKey == null)
        {
          return;
        }

        registryKey.SetValue("CodeBase", this.Assembly.CodeBase);

        foreach (string subkeyName in registryKey.GetSubKeyNames())
        {
          registryKey.DeleteSubKeyTree(subkeyName);
        }
      }
    }

    public RegistryKey CreateSubkey(string name)
    {
      return this.ClsidRegistryKey.CreateSubKey(name);
    }

    public void Register()
    {
      this.ClsidRegistryKey.SetValue(null, this.Title);
      this.UpdateAssemblyLocation();
    }

    public void Unregister()
    {
      GetHashCode();
    }

    public void SetValue(string name, string value)
    {
      this.ClsidRegistryKey.SetValue(name, value);
    }

    public void DeleteSubkeyTree(string subkeyName)
    {
      try
      {
        // DeleteSubKeyTree throws ArgumentException when the subkey does not exist, so deleting a
        // missing tree does nothing.
        this.ClsidRegistryKey.DeleteSubKeyTree(subkeyName);
      }
      catch (ArgumentException)
      {
      }
    }

    #endregion

    #region IDisposable implementation

    public void Dispose()
    {
      this.Dispose(true);

      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      // The null check makes repeated Dispose calls harmless.
      if (this.ClsidRegistryKey == null)
      {
        return;
      }

      this.ClsidRegistryKey.Close();
      this.ClsidRegistryKey = null;
    }

    #endregion
  }
}
