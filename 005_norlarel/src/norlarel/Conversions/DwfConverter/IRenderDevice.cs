namespace norlarel.Conversions.DwfConverter
{
    /// <summary>
    /// Opens a file and renders its pages, or a viewport window of them, to images.
    /// </summary>
    public interface IRenderDevice
    {
        void Open(string filename);

        RenderData Render(
            int height, double viewportHeight, double viewportWidth, int viewportX,
            int viewportY, int width, int rotationX, int rotationY, int rotationZ, int pageIndex);

        void Close();

        void ShutDown();
    }
}
