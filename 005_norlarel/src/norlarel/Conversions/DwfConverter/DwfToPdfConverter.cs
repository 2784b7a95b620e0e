using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Office.Interop.Word;

namespace norlarel.Conversions.DwfConverter
{
    /// <summary>
    /// Renders every page of the input, or each section of a page, to PNG through the Rasterex
    /// device, and places the images through Word into each PDF output.
    /// </summary>
    internal class DwfToPdfConverter
    {
        private readonly ConverterCommandLineParser commandLine;
        private readonly ConverterSettings settings;

        public DwfToPdfConverter(ConverterCommandLineParser commandLine, ConverterSettings settings)
        {
            this.commandLine = commandLine;
            this.settings = settings;
        }

        public void CreatePdf()
        {
            IRenderDevice device = new RasterexRenderDevice();
            var images = new List<string>();
            try
            {
                device.Open(commandLine.InputFile);
                foreach (var output in commandLine.PdfOutputs)
                {
                    var width = settings.Width;
                    var height = settings.Height;
                    if (output.HasPaperSize)
                    {
                        // The image fills the paper inside the margins, which are in points.
                        var pointsPerUnit = output.PageUnits == Units.Metric ? 72 / 25.4 : 72;
                        width = (int) Math.Round((output.Width * pointsPerUnit - settings.LeftMargin - settings.RightMargin) / 72 * settings.Dpi);
                        height = (int) Math.Round((output.Height * pointsPerUnit - settings.TopMargin - settings.BottomMargin) / 72 * settings.Dpi);
                    }

                    var first = images.Count;
                    RenderPages(device, width, height, output.NumberOfSections, images);
                    SaveAsPdf(images.GetRange(first, images.Count - first), width > height, output.FileName);
                }
            }
            finally
            {
                device.Close();
                device.ShutDown();
                foreach (var image in images)
                {
                    File.Delete(image);
                }
            }
        }

        /// <summary>
        /// Each section is a horizontal strip of the page, so a large page is drawn in smaller
        /// bitmaps; Word places the strips one under the other again.
        /// </summary>
        private static void RenderPages(IRenderDevice device, int width, int height, int sections, List<string> images)
        {
            var pageCount = 1;
            for (var page = 0; page < pageCount; page++)
            {
                for (var section = 0; section < sections; section++)
                {
                    var sectionHeight = (double) height / sections;
                    var renderData = device.Render(
                        height, sectionHeight, width, 0, (int) Math.Round(section * sectionHeight), width, 0, 0, 0, page);
                    pageCount = renderData.PageCount;

                    var image = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
                    images.Add(image);
                    File.WriteAllBytes(image, renderData.Data);
                }
            }
        }

        private void SaveAsPdf(List<string> images, bool landscape, string fileName)
        {
            var word = new Application();
            try
            {
                var document = word.Documents.Add();
                var pageSetup = document.PageSetup;
                pageSetup.TopMargin = settings.TopMargin;
                pageSetup.BottomMargin = settings.BottomMargin;
                pageSetup.LeftMargin = settings.LeftMargin;
                pageSetup.RightMargin = settings.RightMargin;
                pageSetup.Orientation = landscape ? WdOrientation.wdOrientLandscape : WdOrientation.wdOrientPortrait;

                // An inline picture takes one character position, so picture i goes in at
                // position i, after the pictures before it.
                for (var i = 0; i < images.Count; i++)
                {
                    document.Range(i, i).InlineShapes.AddPicture(images[i]);
                }

                document.SaveAs2(Path.GetFullPath(fileName), WdSaveFormat.wdFormatPDF);
                document.Close(false);
            }
            finally
            {
                word.Quit(false);
            }
        }
    }
}
