/*
 * Holds an immutable snapshot of an opened drawing: its capability flags, page count, width and
 * height. RasterexViewer.Open builds it, and RotateX replaces it for 2D documents.
 */
namespace norlarel.Conversions.DwfConverter
{
    public struct DocumentInformation
    {
        public DocumentInformation(Capabilities capabilities, int pageCount, double documentWidth,
            double documentHeight)
        {
            // The whole struct is zeroed before the get-only properties are assigned. A default
            // instance therefore has zero sizes, which TryRender treats as nothing to draw.
            this = new DocumentInformation();
            Capabilities = capabilities;
            PageCount = pageCount;
            DocumentWidth = documentWidth;
            DocumentHeight = documentHeight;
        }

        public Capabilities Capabilities { get; }

        public int PageCount { get; }

        public double DocumentWidth { get; }

        public double DocumentHeight { get; }
    }
}
