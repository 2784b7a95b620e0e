using System;
using System.IO;
using Norlarel.Common.Resources;
using Norlarel.Integrations.Common;
using Xunit;

// The tests create windows, and the resource texts are one per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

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
    }
}
