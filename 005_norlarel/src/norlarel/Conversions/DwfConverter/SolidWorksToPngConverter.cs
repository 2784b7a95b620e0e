using System.IO;
using System.Linq;

namespace norlarel.Conversions.DwfConverter
{
    /// <summary>
    /// Writes the preview image of a SolidWorks part, assembly or drawing to a PNG beside it, so
    /// the viewer opens the image in its place.
    /// </summary>
    internal class SolidWorksToPngConverter : IFileConverter
    {
        private static readonly string[] Extensions = { ".sldprt", ".sldasm", ".slddrw" };

        public bool CanConvert(string filename)
        {
            return Extensions.Contains(Path.GetExtension(filename).ToLower());
        }

        public void Convert(ref string filename)
        {
            var pngFilename = Path.ChangeExtension(filename, ".png");
            File.WriteAllBytes(pngFilename, SolidWorks.SolidWorksPreview.GetPreviewPng(filename));
            filename = pngFilename;
        }
    }
}
