/*
 * Carries encoded PNG bytes together with their pixel size. A failed render gives an empty array
 * and zero sizes, and the array is stored as given, not copied.
 */
namespace norlarel.Conversions.DwfConverter
{
    public class ImageData
    {
        public ImageData(byte[] data, int imageWidth, int imageHeight)
        {
            Data = data;
            ImageWidth = imageWidth;
            ImageHeight = imageHeight;
        }

        public int ImageWidth { get; }
        public int ImageHeight { get; }
        public byte[] Data { get; }
    }
}
