using System.IO;
using System.Linq;

namespace norlarel.Conversions.DwfConverter
{
    /// <summary>
    /// Saves an Office document as a PDF beside it, so the viewer opens the PDF in its place.
    /// </summary>
    internal class OfficeToPDFConverter : IFileConverter
    {
        private static readonly string[] Extensions = { ".doc", ".docx", ".rtf", ".xls", ".xlsx", ".ppt", ".pptx" };

        public bool CanConvert(string filename)
        {
            return Extensions.Contains(Path.GetExtension(filename).ToLower());
        }

        public void Convert(ref string filename)
        {
            var pdfFilename = Path.ChangeExtension(filename, ".pdf");
            Office.OfficeProgram.SaveAsPdf(filename, pdfFilename);
            filename = pdfFilename;
        }
    }
}
