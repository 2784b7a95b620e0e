/*
 * Adapts RasterexViewer to IRenderDevice. Render fits the drawing to the requested size, sets
 * page, rotation and pan, renders a PNG and packages it with the resulting view state as
 * RenderData. Open, Close and ShutDown pass straight through; ShutDown stops the engine the viewer
 * started in its constructor.
 */
using System;

namespace norlarel.Conversions.DwfConverter
{
    public class RasterexRenderDevice : IRenderDevice
    {
        private readonly RasterexViewer viewer;

        public RasterexRenderDevice()
        {
            viewer = new RasterexViewer();
        }

        public void Close()
        {
            viewer.Close();
        }

        public void Open(string filename)
        {
            viewer.Open(filename);
        }

        public RenderData Render(
            int height, double viewportHeight, double viewportWidth, int viewportX,
            int viewportY, int width, int rotationX, int rotationY, int rotationZ, int pageIndex)
        {
            // DocumentInformation is a struct, so info is a copy. The scale below and the source
            // size returned use the extents as they stood when Render began, even after RotateX
            // changes them.
            var info = viewer.DocumentInformation;
            // A zero viewport dimension falls back to the output size; otherwise the double is
            // truncated to an int.
            viewer.SetViewport(
                viewportWidth == 0 ? width : (int) viewportWidth,
                viewportHeight == 0 ? height : (int) viewportHeight);

            var aspectRatio = (double) width / (double) height;
            var drawingAspectRatio = info.DocumentWidth / info.DocumentHeight;
            // Picks the tighter axis so the whole drawing fits. For example, an 800x600 output
            // (ratio 1.33) against a 1000x500 drawing (ratio 2.0) takes the width branch, giving
            // scale 800/1000 = 0.8.
            if (aspectRatio > drawingAspectRatio)
            {
                viewer.Scale = height / info.DocumentHeight;
            }
            else
            {
                viewer.Scale = width / info.DocumentWidth;
            }

            if (info.PageCount > 1)
            {
                viewer.Page = pageIndex;
            }

            //STEP 5 : Orient the drawing as needed 
            viewer.RotateY(rotationY);
            // RotateX runs after Y and Z because only RotateX recomputes the view. It recenters 3D
            // drawings or refreshes 2D extents, reading the Y and Z angles that RotateY and
            // RotateZ merely record.
            viewer.RotateZ(rotationZ);
            viewer.RotateX(rotationX);

            //STEP 6 : Pan the drawing as needed 
            viewer.DocumentLeft = viewportX / viewer.Scale;
            // Panning comes after rotation because RotateX on a 3D drawing recenters and
            // overwrites DocumentLeft and DocumentTop. Pixel offsets become document units here:
            // viewportY 200 at scale 0.5 gives 400.
            viewer.DocumentTop = viewportY / viewer.Scale;

            var imageData = viewer.GetImageData();
            // Rotation angles are rounded to whole degrees, and Is3DPicture comes from the
            // Rotate3D capability flag.
            return new RenderData(
                imageData.Data,
                info.DocumentWidth, info.DocumentHeight, imageData.ImageWidth, imageData.ImageHeight, info.PageCount,
                viewer.Scale, viewer.Page,
                (int) Math.Round(viewer.Rotation.X), (int) Math.Round(viewer.Rotation.Y), (int) Math.Round(viewer.Rotation.Z),
                viewer.DocumentLeft, viewer.DocumentTop,
                info.Capabilities.HasFlag(Capabilities.Rotate3D));
        }

        public void ShutDown()
        {
            viewer.ShutDown();
        }
    }
}
