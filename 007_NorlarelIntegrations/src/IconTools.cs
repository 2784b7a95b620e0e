using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using Norlarel.Integrations.Common;

/// <summary>
/// Icons the shell shows for a file type, looked up by extension alone (the file need not
/// exist).
/// </summary>
public static class IconTools
{
    private const int FILE_ATTRIBUTE_NORMAL = 0x80;

    /// <summary>
    /// The icon for files with the extension (".dwg" or "dwg"), in the given size. The caller
    /// owns the returned icon.
    /// </summary>
    public static Icon GetIconForExtension(string extension, ShellIconSize size)
    {
        if (string.IsNullOrEmpty(extension))
            throw new ArgumentException("An extension is required", "extension");
        if (!extension.StartsWith("."))
            extension = "." + extension;

        AssociatedFileInfo.SHFILEINFO info;
        AssociatedFileInfo.SHGetFileInfo("file" + extension, FILE_ATTRIBUTE_NORMAL, out info, Marshal.SizeOf(typeof(AssociatedFileInfo.SHFILEINFO)), (AssociatedFileInfo.FileInfoFlags)size | AssociatedFileInfo.FileInfoFlags.SHGFI_USEFILEATTRIBUTES);
        if (info.hIcon == IntPtr.Zero)
            throw new FileNotFoundException("The shell has no icon for " + extension);

        return AssociatedFileInfo.IconFromHandle(info.hIcon);
    }
}
