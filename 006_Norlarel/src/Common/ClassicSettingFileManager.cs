/*
 * Reads and writes string values in a Windows INI-format file through the kernel32 profile
 * functions, one section and key per call, using the path given at construction.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Norlarel.Common
{
  public class ClassicSettingFileManager
  {
    private String fileName_;

    public ClassicSettingFileManager(string fileName)
    {
      this.fileName_ = fileName;
    }

    public void WriteValue(string section, string key, string value)
    {
      // WritePrivateProfileString returns zero on failure, and that becomes a NorlarelException.
      if (NativeMethods.WritePrivateProfileString(section, key, value, this.fileName_) == 0)
      {
        throw new NorlarelException("Unable to write config setting");
      }
    }

    public string ReadValue(string section, string key)
    {
      StringBuilder temp = new StringBuilder(255);
      // The returned count excludes the terminator, so a missing key (empty default) and a key
      // with an empty value both give 0 and thus null; longer values come back cut to 254
      // characters by the 255-character buffer.
      int i = NativeMethods.GetPrivateProfileString(section, key, string.Empty, temp, 255, this.fileName_);
      if (i > 0)
      {
        return temp.ToString();
      }

      return null;
    }
    
    private static class NativeMethods
    {
          [DllImport("kernel32", CharSet = CharSet.Unicode)]
          [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA5122:PInvokesShouldNotBeSafeCriticalFxCopRule",
	    	Justification = "This is ok")]
          public static extern int WritePrivateProfileString(string section, string key, string val, string filePath);

          [DllImport("kernel32", CharSet = CharSet.Unicode)]
          [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA5122:PInvokesShouldNotBeSafeCriticalFxCopRule",
	    	Justification = "This is ok")]
          public static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
    }
  }
}
