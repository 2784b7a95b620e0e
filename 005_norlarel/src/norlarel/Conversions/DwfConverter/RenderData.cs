/*
 * Holds an immutable result of one render: PNG bytes, the source drawing size in document units,
 * the image size in pixels, page count and page number, scale, whole-degree rotations, the pan
 * offset, a flag for 3D drawings, and an optional status string.
 */
namespace norlarel.Conversions.DwfConverter
{
    public class RenderData
    {
        public RenderData(
            byte[] data,
            double sourceWidth, double sourceHeight,
            int width, int height, int pageCount,
            double scale, int pageNumber,
            int rotationX, int rotationY, int rotationZ,
            double documentLeft, double documentTop,
            bool is3DPicture, string imageViewStatus = "")
        {
            // Clones the array so later changes to the caller's buffer do not reach this object. A
            // null data argument throws NullReferenceException at this line.
            Data = (byte[]) data.Clone();
            // The source sizes are the drawing's extents, while Width and Height below are the
            // rendered image's pixel size.
            SourceWidth = sourceWidth;
            SourceHeight = sourceHeight;
            Width = width;
            Height = height;
            PageCount = pageCount;
            Scale = scale;
            PageNumber = pageNumber;
            RotationX = rotationX;
            RotationY = rotationY;
            RotationZ = rotationZ;
            // The pan offset is in document units, as DocumentLeft and DocumentTop stood when the
            // image was rendered.
            DocumentLeft = documentLeft;
            DocumentTop = documentTop;
            Is3DPicture = is3DPicture;
            ImageViewStatus = imageViewStatus;
        }

        public byte[] Data {
            get;
        }

        public double SourceWidth {
            get;
        }

        public double SourceHeight {
            get;
        }

        public int Width {
            get;
        }

        public int Height {
            get;
        }

        public int PageCount {
            get;
        }

        public double Scale {
            get;
        }

        public int PageNumber {
            get;
        }

        /// <summary>
        /// Rotations are whole degrees; RasterexRenderDevice rounds the viewer's doubles before
        /// passing them in.
        /// </summary>
        public int RotationX {
            get;
        }

        public int RotationY {
            get;
        }

        public int RotationZ {
            get;
        }

        public double DocumentLeft {
            get;
        }

        public double DocumentTop {
            get;
        }

        public bool Is3DPicture {
            get;
        }

        public string ImageViewStatus {
            get;
        }
    }
}
