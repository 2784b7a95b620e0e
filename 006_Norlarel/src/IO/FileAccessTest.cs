/*
 * Checks the ReadOnly attribute of a file. FileIsReadOnly lets File.GetAttributes throw for a
 * missing path, while FileExistsAndIsReadOnly tests existence first and returns false for a
 * missing file.
 */
using System.IO;

namespace Norlarel.IO
{
  public static class FileAccessTest
  {
    public static bool FileIsReadOnly(string path)
    {
      if ((File.GetAttributes(path) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
      {
        return true;
      }

      return false;
    }

    public static bool FileExistsAndIsReadOnly(string fileName)
    {
      if (!File.Exists(fileName))
      {
        return false;
      }

      FileAttributes attr = File.GetAttributes(fileName);
      try
      {
        if ((attr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
        {
          return true;
        }

        return false;
      }
      catch (System.IO.FileNotFoundException)
      {
        return false;
      }
    }
  }
}
