/*
 * Checks that a host can find the library's resources, resource texts and shell file-type data. A
 * log-on dialog gets its caption and icon, a file extension gets its type name, and an icon is
 * read from a DefaultIcon registry value. The second test writes registry keys under
 * HKEY_CLASSES_ROOT and a PNG file, and its finally block removes both, so a failing assertion
 * leaves neither behind.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Microsoft.Win32;
using Norlarel.Common.Resources;
using Norlarel.Integrations.Common;
using Xunit;

namespace Norlarel.Integrations.Tests
{
    /// <summary>The library's resources, resource texts and shell calls, found as a host finds them.</summary>
    public class ResourceTests
    {
        [Fact]
        public void LogOnDialogAndDocumentTypeNameFindTheirResources()
        {
            NorlarelFileResourceManager.Initialize(AppDomain.CurrentDomain.BaseDirectory, "Norlarel.Integrations");
            // The logo and the icon come from the assembly's resources, the captions from the .ini.
            using (var form = new LogOnForm(null, null, new string[0]))
            {
                Assert.Equal("Log On", form.Text);
                Assert.NotNull(form.Icon);
            }

            // A GUID file name keeps runs apart; the empty file exists only so the type-name
            // lookup has a real path with the .dwg extension.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dwg");
            File.WriteAllText(file, string.Empty);
            try
            {
                Assert.Equal("DWG File", AssociatedFileInfo.GetFileTypeName(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void IconOfAQuotedDefaultIconValueIsFound()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            using (var bitmap = new Bitmap(16, 16))
                bitmap.Save(file, ImageFormat.Png);
            // Maps the .nxq extension to the class NxqFile, whose DefaultIcon value is the quoted
            // PNG path followed by ",0"; the test expects GetIcon to cope with both the quotes and
            // the index.
            using (var key = Registry.ClassesRoot.CreateSubKey(".nxq"))
                key.SetValue("", "NxqFile");
            using (var key = Registry.ClassesRoot.CreateSubKey(@"NxqFile\DefaultIcon"))
                key.SetValue("", "\"" + file + "\",0");
            try
            {
                // No file exists at this path, so the icon has to be found from the extension
                // alone; the assertion checks it has the PNG's 16-pixel width.
                using (var icon = AssociatedFileInfo.GetIcon("/w/a.nxq"))
                    Assert.Equal(16, icon.ToBitmap().Width);
            }
            finally
            {
                Registry.ClassesRoot.DeleteSubKeyTree(".nxq");
                Registry.ClassesRoot.DeleteSubKeyTree("NxqFile");
                File.Delete(file);
            }
        }
    }
}
