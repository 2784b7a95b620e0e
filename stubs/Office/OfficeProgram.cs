// Stand-in for the Office program that saves an Office document as PDF: it runs LibreOffice
// headless (`soffice`, found on PATH) to convert the file, and fails when none is installed.
using System.Diagnostics;
using System.IO;

namespace Office
{
    public static class OfficeProgram
    {
        public static void SaveAsPdf(string source, string pdf)
        {
            var outputFolder = Path.GetDirectoryName(Path.GetFullPath(pdf));
            var startInfo = new ProcessStartInfo("soffice", $"--headless --convert-to pdf --outdir \"{outputFolder}\" \"{source}\"")
            {
                UseShellExecute = false
            };
            using (var process = Process.Start(startInfo))
            {
                process.WaitForExit();
            }

            var written = Path.Combine(outputFolder, Path.GetFileNameWithoutExtension(source) + ".pdf");
            if (!File.Exists(written))
            {
                throw new IOException($"Office could not save '{source}' as PDF");
            }

            if (written != Path.GetFullPath(pdf))
            {
                File.Copy(written, pdf, true);
            }
        }
    }
}
