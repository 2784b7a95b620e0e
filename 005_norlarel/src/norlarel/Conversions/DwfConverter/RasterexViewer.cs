/*
 * Wraps the RXDOCCOMLib engine and the 2D and 3D display objects to open a drawing, fit it to a
 * viewport, rotate and pan it, and render it to PNG bytes. Open first passes the file through up
 * to two conversion steps, then loads it and records its size and capabilities. Rendering reads
 * state set by earlier calls: the viewport from SetViewport, Scale from the zoom methods, Rotation
 * from the rotate methods, and DocumentLeft/DocumentTop from Pan or Center3D. Vector 3D drawings
 * are drawn through a 4x4 matrix rebuilt from the stored angles, while 2D drawings take the X
 * angle directly. The engine runs from construction until ShutDown, and Close releases only the
 * current document.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace norlarel.Conversions.DwfConverter
{
    public class RasterexViewer
    {
        /// <summary>
        /// Degree-to-radian factor, so 90 degrees becomes pi/2 radians.
        /// </summary>
        private const double PI_OVER_180 = System.Math.PI / 180;

        /// <summary>
        /// The converters are tried in order on each pass in Open, and the first whose CanConvert
        /// accepts the current filename is used.
        /// </summary>
        private readonly IFileConverter[] converters =
        {
            new OfficeToPDFConverter(),
            new ZipToTxtConverter(),
            new SolidWorksToPngConverter()
        };

        /// <summary>
        /// display draws 2D documents and display3D draws vector 3D documents.
        /// </summary>
        private readonly RXVIEWCOMLib.RxDisplay display;
        private readonly RXVIEW3DCOMLib.RxDisplay3D display3D;
        /// <summary>
        /// The engine is started in the constructor and stopped in ShutDown.
        /// </summary>
        private readonly RXDOCCOMLib.RxEngine documentEngine;

        /// <summary>
        /// Holds a row-major 16-element copy of rx3DMatrix. Matrix3Dto2D fills it, and it is handed
        /// to the COM calls as an object.
        /// </summary>
        private readonly double[] rx3DMatrix2D = new double[16];

        /// <summary>
        /// Holds the current rotation matrix. SetIdentity resets it in place, and MultMatrix
        /// replaces it with a new array.
        /// </summary>
        private double[,] rx3DMatrix = new double[4, 4];

        private string activeFileName;
        private RXDOCCOMLib.RxDoc document;

        /// <summary>
        /// Backing field for Scale; the setter keeps the old value when given a non-positive input.
        /// </summary>
        private double scale;
        /// <summary>
        /// These stay zero until SetViewport is called, and zooming, centering and bitmap sizing
        /// all read them.
        /// </summary>
        private int viewportHeight;
        private int viewportWidth;

        public RasterexViewer()
        {
            DocumentInformation = new DocumentInformation();
            documentEngine = new RXDOCCOMLib.RxEngine();
            // The license text comes from an embedded resource through GetLicense, and
            // construction throws if that resource is missing.
            documentEngine.LicenseCode = GetLicense();
            documentEngine.Start(RXDOCCOMLib.RX_REGISTRY_KEY.RX_REGKEY_LOCAL_MACHINE, @"SOFTWARE\Rasterex\RxFilters");
            display = new RXVIEWCOMLib.RxDisplay();

            display3D = new RXVIEW3DCOMLib.RxDisplay3D();

            // Matches the white fill that TryRender paints under every drawing.
            display3D.BackgroundColor = Color.White.ToArgb();
        }

        /// <summary>
        /// Stays at its zero value until Open succeeds, and returns to it after Close.
        /// </summary>
        public DocumentInformation DocumentInformation { get; private set; }

        public double DocumentLeft { get; set; }

        public double DocumentTop { get; set; }

        /// <summary>
        /// Both accessors throw InvalidOperationException when no document is open.
        /// </summary>
        public int Page
        {
            get
            {
                if (document?.ActivePage is null)
                {
                    throw new System.InvalidOperationException("The viewer doesn't have an open file");
                }

                return document.ActivePage;
            }

            set
            {
                if (document == null)
                {
                    throw new System.InvalidOperationException("The viewer doesn't have an open file");
                }

                document.ActivePage = value;
            }
        }

        public Rotation Rotation { get; private set; }

        public double Scale
        {
            get => scale;
            // Zero, negative and NaN values are ignored. A failed fit, such as 0/1000 when no
            // viewport has been set, therefore leaves the scale unchanged.
            set => scale = value > 0 ? value : scale;
        }

        /// <summary>
        /// Centers a 3D drawing in the viewport. It rebuilds the matrix from the stored angles,
        /// asks the document for its rotated extents and derives the pan offsets from them.
        /// </summary>
        public void Center3D()
        {
            if (document == null)
            {
                throw new System.InvalidOperationException("The viewer doesn't have an open file");
            }

            double dleft = 0;
            double dtop = 0;
            double zextent = 0;

            // Absolute mode starts from the identity matrix, so repeated calls do not compound
            // rotations.
            RotateToAngleMatrix(this.Rotation.X, this.Rotation.Y, this.Rotation.Z, true);

            Matrix3Dto2D();

            object passMatrix = rx3DMatrix2D;

            double newLeft = 0;
            double newTop = 0;
            document.GetRotatedExtentsMatrix(ref passMatrix, ref dleft, ref dtop, ref zextent);

            // viewportWidth / 2 is integer division, so 801 gives 400. With an 800x600 viewport,
            // 1000x500 extents and scale 0.5: newLeft = 400 - 250 = 150 and newTop = 300 - 125 =
            // 175.
            newLeft = System.Math.Round((viewportWidth / 2) - (dleft * Scale / 2));
            newTop = System.Math.Round((viewportHeight / 2) - (dtop * Scale / 2));

            // The offsets are stored negated and in document units, so 150 / 0.5 gives
            // DocumentLeft = -300.
            DocumentLeft = -(newLeft / Scale);
            DocumentTop = -(newTop / Scale);
        }

        public void Close()
        {
            // Resetting the information makes TryRender fail until the next Open. Scale, Rotation,
            // the viewport and the pan are all kept.
            DocumentInformation = new DocumentInformation();
            // The null-conditional call lets Close run with no document open, including twice in a
            // row.
            document?.Close();

            document = null;
        }

        public ImageData GetImageData()
        {
            // A failed render returns an empty, zero-sized ImageData rather than null.
            if (TryRender(out var bitmap) == false)
            {
                return new ImageData(new byte[0], 0, 0);
            }

            // The bitmap is disposed once it is encoded, so only the PNG bytes and the pixel size
            // leave the method.
            using (bitmap)
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                return new ImageData(stream.ToArray(), bitmap.Width, bitmap.Height);
            }
        }

        /// <summary>
        ///     Function to multiply two 4X4 matrices
        /// </summary>
        /// <param name="pdMatrix">Current transformation matrix</param>
        public void MultMatrix(double[,] pdMatrix)
        {
            // Computes pdMatrix × rx3DMatrix, with the new matrix on the left, into a fresh array.
            // Writing to a new array means reads of the current matrix are not disturbed by the
            // writes.
            var dTemp = new double[4, 4];
            var in1 = pdMatrix;
            var in2 = rx3DMatrix;

            for (var i = 0; i < 4; i++)
            {
                dTemp[i, 0] = 0;
                dTemp[i, 1] = 0;
                dTemp[i, 2] = 0;
                dTemp[i, 3] = 0;

                for (var j = 0; j < 4; j++)
                {
                    var r1 = in1[i, j];
                    // A zero factor adds nothing to the sums, so skipping it leaves the result
                    // unchanged.
                    if (r1 == 0)
                    {
                        continue;
                    }

                    dTemp[i, 0] += r1 * in2[j, 0];
                    dTemp[i, 1] += r1 * in2[j, 1];
                    dTemp[i, 2] += r1 * in2[j, 2];
                    dTemp[i, 3] += r1 * in2[j, 3];
                }
            }

            // Only the reference is replaced; rx3DMatrix2D is not updated until Matrix3Dto2D runs.
            rx3DMatrix = dTemp;
        }

        public void Open(string filename)
        {
            // A missing file throws FileNotFoundException with the path as its message.
            if (System.IO.File.Exists(filename) == false)
            {
                throw new System.IO.FileNotFoundException(filename);
            }

            // Runs at most two passes. Each pass may replace filename through its ref argument,
            // and the loop stops early once no converter accepts the current name.
            for (int i = 0; i < 2; i++)
            {
                var converter = this.converters.FirstOrDefault(c => c.CanConvert(filename));
                if (converter == null)
                {
                    break;
                }

                converter.Convert(ref filename);
            }

            // Holds the path actually opened, which can differ from the caller's path after a
            // conversion.
            activeFileName = filename;


            document = new RXDOCCOMLib.RxDoc();
            document.Open(filename);

            // Scale is reset before ZoomToFit. If no viewport has been set, the fit yields 0 and
            // is ignored, so the scale becomes 1 rather than keeping the previous file's value.
            Scale = 1;
            int pageCount = 0;
            int unitCode = 0;
            string units = string.Empty;
            document.LoadNextPage();
            // Fills units, pageCount and unitCode by reference, but only pageCount is kept.
            document.GetLayoutInfo(ref units, ref pageCount, ref unitCode);

            // Every document gets Rotate2D, and vector 3D documents also get Rotate3D.
            Capabilities capabilities = Capabilities.Rotate2D;
            if (document.Type == RXDOCCOMLib.RX_DOCUMENT_TYPE.RX_DOCTYPE_VECTOR_3D)
            {
                capabilities |= Capabilities.Rotate3D;
                double left = 0;
                double top = 0;
                double right = 0;
                double bottom = 0;
                double front = 0;
                double back = 0;

                double x = 0;
                double y = 0;
                double z = 0;

                document.GetMediaExtents(ref left, ref top, ref right, ref bottom, ref front, ref back);
                // For 3D documents this resets the stored rotation to 0, 0, 0 and the matrix to
                // the identity. A 2D document keeps whatever rotation was stored before.
                RotateToAngleMatrix(0, 0, 0, true);
                Matrix3Dto2D();
                object passMatrix = rx3DMatrix2D;
                document.GetRotatedExtentsMatrix(ref passMatrix, ref x, ref y, ref z);
            }


            // ZoomToFit runs before DocumentInformation is replaced. It reads the extents from the
            // document itself, so the stale information does not affect it.
            ZoomToFit();

            // The recorded sizes are the document's unrotated Width and Height.
            DocumentInformation = new DocumentInformation(
                capabilities, pageCount, document.Width, document.Height);
        }

        public void Pan(Point position)
        {
            // The point is stored as given, with no division by Scale, unlike
            // RasterexRenderDevice, which converts pixels to document units first.
            DocumentLeft = position.X;
            DocumentTop = position.Y;
        }

        /// <summary>
        ///     Function to rotate about the three axis
        /// </summary>
        /// <param name="dRotation">Rotation angle in degrees</param>
        /// <param name="bX">Boolean_X axis rotation</param>
        /// <param name="bY">Boolean_Y axis rotation</param>
        /// <param name="bZ">Boolean_Z axis rotation</param>
        public void RotateAxis(double dRotation, int bX, int bY, int bZ)
        {
            double dSin, dCos;
            var dTemp = new double[4, 4];
            // A zero angle returns before any multiplication, leaving the matrix as it is.
            if (dRotation == 0)
            {
                return;
            }

            // Converts degrees to radians: 90 degrees becomes about 1.5708, giving sin 1 and cos
            // about 0.
            dRotation = PI_OVER_180 * dRotation;
            dSin = System.Math.Sin(dRotation);
            dCos = System.Math.Cos(dRotation);
            dTemp[0, 0] = 1;
            dTemp[0, 1] = 0;
            dTemp[0, 2] = 0;
            dTemp[0, 3] = 0;
            dTemp[1, 0] = 0;
            dTemp[1, 1] = 1;
            dTemp[1, 2] = 0;
            dTemp[1, 3] = 0;
            dTemp[2, 0] = 0;
            dTemp[2, 1] = 0;
            dTemp[2, 2] = 1;
            dTemp[2, 3] = 0;
            dTemp[3, 0] = 0;
            dTemp[3, 1] = 0;
            dTemp[3, 2] = 0;
            dTemp[3, 3] = 1;

            // Only the first flag equal to 1 is honoured, checked in the order X, Y, Z. With no
            // flag set, the identity is multiplied in and nothing changes.
            if (bX == 1)
            {
                dTemp[1, 1] = dCos;
                dTemp[1, 2] = dSin;
                dTemp[2, 1] = -dSin;
                dTemp[2, 2] = dCos;
            }
            else if (bY == 1)
            {
                dTemp[0, 0] = dCos;
                dTemp[0, 2] = dSin;
                dTemp[2, 0] = -dSin;
                dTemp[2, 2] = dCos;
            }
            else if (bZ == 1)
            {
                // For example, 90 degrees about Z sets [0,1] to 1 and [1,0] to -1, with [0,0] and
                // [1,1] near 0.
                dTemp[0, 0] = dCos;
                dTemp[0, 1] = dSin;
                dTemp[1, 0] = -dSin;
                dTemp[1, 1] = dCos;
            }

            MultMatrix(dTemp);
        }

        /// <summary>
        ///     Function to set the X rotation value based on the document type
        /// </summary>
        /// <param name="rotation">The amount to rotate</param>
        public void RotateX(double rotation)
        {
            // Unlike RotateY and RotateZ, this method checks for an open document and recomputes
            // the view, so it is the call that makes a new rotation take effect.
            if (document == null)
            {
                throw new System.InvalidOperationException("The viewer doesn't have an open file");
            }

            this.Rotation = new Rotation
            {
                X = rotation, Y = this.Rotation.Y, Z = this.Rotation.Z
            };

            if (document.Type == RXDOCCOMLib.RX_DOCUMENT_TYPE.RX_DOCTYPE_VECTOR_3D)
            {
                // Center3D rebuilds the matrix from all three stored angles and overwrites
                // DocumentLeft and DocumentTop.
                Center3D();
            }
            else
            {
                double width = 0;
                double height = 0;

                // 2D documents use only the X angle here. The rotated width and height replace the
                // stored sizes, which CreateBitmap and TryRender then read.
                document.GetRotatedExtents(this.Rotation.X, ref width, ref height);
                this.DocumentInformation = new DocumentInformation(
                    this.DocumentInformation.Capabilities, this.DocumentInformation.PageCount, width, height);
            }
        }

        /// <summary>
        /// Only records the angle. It affects 3D drawing at the next Center3D or TryRender, and the
        /// 2D display never receives it.
        /// </summary>
        public void RotateY(double rotation)
        {
            this.Rotation = new Rotation
            {
                X = this.Rotation.X, Y = rotation, Z = this.Rotation.Z
            };
        }

        /// <summary>
        /// Records the angle only, in the same way as RotateY.
        /// </summary>
        public void RotateZ(double rotation)
        {
            this.Rotation = new Rotation
            {
                X = this.Rotation.X, Y = Rotation.Y, Z = rotation
            };
        }

        public void SetViewport(int width, int height)
        {
            viewportWidth = width;
            viewportHeight = height;

            // 3D drawings are recentered here because Center3D depends on the viewport size.
            if (DocumentInformation.Capabilities.HasFlag(Capabilities.Rotate3D))
            {
                Center3D();
            }
        }

        public bool TryRender(out Bitmap bitmap)
        {
            bitmap = null;

            // With no document, or with a zero width or height (before Open or after Close),
            // nothing is drawn and bitmap stays null.
            if (document == null || DocumentInformation.DocumentWidth == 0 || DocumentInformation.DocumentHeight == 0)
            {
                return false;
            }


            bitmap = CreateBitmap(document.Type == RXDOCCOMLib.RX_DOCUMENT_TYPE.RX_DOCTYPE_VECTOR_3D);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                // The bitmap is filled white first because the drawing need not cover all of it.
                graphics.FillRectangle(Brushes.White, new Rectangle(0, 0, bitmap.Width, bitmap.Height));

                var ptr = graphics.GetHdc();
                // The device context goes to COM as a 32-bit int, which is consistent with Main
                // refusing to run as a 64-bit process.
                var hdcView = ptr.ToInt32();

                if (document.Type == RXDOCCOMLib.RX_DOCUMENT_TYPE.RX_DOCTYPE_VECTOR_3D)
                {
                    // The matrix is rebuilt in absolute mode on each render, so repeated renders
                    // draw the same angles instead of compounding them.
                    RotateToAngleMatrix(
                        this.Rotation.X, this.Rotation.Y, this.Rotation.Z,
                        true);
                    Matrix3Dto2D();
                    object passMatrix = rx3DMatrix2D;
                    display3D.Draw2(
                        hdcView, document, ref passMatrix,
                        0, 0, 0, 0, viewportWidth, viewportHeight,
                        DocumentLeft, DocumentTop, Scale);

                    // Draws the axis marker 50 pixels in from the bottom-left corner, at scale
                    // 1.0.
                    display3D.DrawAxis(
                        hdcView, document, ref passMatrix,
                        50, bitmap.Height - 50, 1.0);
                }
                else
                {
                    // 2D drawing takes the X angle directly, with the same Scale passed for both
                    // scale arguments.
                    display.Draw(
                        hdcView, document, this.Rotation.X,
                        0, 0, viewportWidth, viewportHeight,
                        DocumentLeft, DocumentTop, Scale, Scale);
                }

                // The HDC must be released before the Graphics is used again or disposed.
                graphics.ReleaseHdc(ptr);
            }

            return true;
        }

        public void ZoomToFit()
        {
            if (document == null)
            {
                throw new System.InvalidOperationException("The viewer doesn't have an open file");
            }

            // With no viewport set the fit gives 0, which the Scale setter ignores.
            ZoomToRect(viewportWidth, viewportHeight);
            if (document.Type == RXDOCCOMLib.RX_DOCUMENT_TYPE.RX_DOCTYPE_VECTOR_3D)
            {
                Center3D();
            }
        }

        /// <summary>
        ///     This function calculates what the scaling needs to be in orer to fit it in teh correct viewport
        /// </summary>
        public void ZoomToRect(int width, int height)
        {
            if (document == null)
            {
                throw new System.InvalidOperationException("The viewer doesn't have an open file");
            }

            double xRported = 0;
            double yRported = 0;

            // The extents reflect the current X rotation only.
            document.GetRotatedExtents(this.Rotation.X, ref xRported, ref yRported);

            // Taking the smaller ratio makes the whole drawing fit: an 800x600 rectangle against
            // 1000x500 extents gives min(0.8, 1.2) = 0.8.
            var x = width / xRported;
            var y = height / yRported;
            Scale = System.Math.Min(x, y);
        }

        public void ZoomWidth()
        {
            if (document == null)
            {
                throw new System.InvalidOperationException("The viewer doesn't have an open file");
            }

            double xRported = 0;
            double yRported = 0;

            document.GetRotatedExtents(this.Rotation.X, ref xRported, ref yRported);

            // Fits the width alone, so the scaled height may exceed the viewport; CreateBitmap
            // then clips 2D output to the viewport.
            var x = viewportWidth / xRported;
            Scale = x;
        }

        private static string GetLicense()
        {
            var assembly = typeof(RasterexViewer).Assembly;

            // Reads the license text from the embedded resource, and throws ArgumentNullException
            // if the resource is absent.
            using (var licenseStream = assembly.GetManifestResourceStream(
                "norlarel.Conversions.DwfConverter.Rasterex.RasterexLicense.txt"))
            {
                if (licenseStream == null)
                {
                    throw new System.ArgumentNullException("Could not read licnse file");
                }

                using (var reader = new StreamReader(licenseStream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        private Bitmap CreateBitmap(bool is3D)
        {
            double width;
            double height;
            // 3D output fills the whole viewport. 2D output shrinks to the scaled drawing when
            // that is smaller: an 800x600 viewport with a 1000x500 drawing at 0.5 gives a 500x250
            // bitmap.
            if (is3D)
            {
                width = viewportWidth;
                height = viewportHeight;
            }
            else
            {
                width = System.Math.Min(viewportWidth, this.DocumentInformation.DocumentWidth * Scale);
                height = System.Math.Min(viewportHeight, this.DocumentInformation.DocumentHeight * Scale);
            }

            // A zero dimension, as when no viewport has been set, makes the Bitmap constructor
            // throw ArgumentException.
            return new Bitmap((int) System.Math.Round(width), (int) System.Math.Round(height));
        }

        private void Matrix3Dto2D()
        {
            var counter = 0;
            for (var i = 0; i < 4; i++)
            {
                for (var j = 0; j < 4; j++)
                {
                    // Copies in row-major order: element [i,j] lands at index i*4+j, so [1,2] goes
                    // to index 6.
                    rx3DMatrix2D[counter] = rx3DMatrix[i, j];
                    counter++;
                }
            }
        }

        /// <summary>
        /// Sets the stored angles without touching the matrix.
        /// </summary>
        private void RotateToAngle(double xrotate, double yrotate, double zrotate)
        {
            this.Rotation = new Rotation
            {
                X = xrotate, Y = yrotate, Z = zrotate
            };
        }

        /// <summary>
        /// Absolute mode rebuilds the matrix as Rz·Ry·Rx from the identity and stores the given
        /// angles. Relative mode multiplies the same three rotations onto the current matrix and
        /// adds the angles to the stored ones.
        /// </summary>
        private void RotateToAngleMatrix(double dXRot, double dYRot, double dZRot, bool bAbsolute)
        {
            double x = this.Rotation.X;
            double y = Rotation.Y;
            double z = Rotation.Z;

            if (bAbsolute)
            {
                SetIdentity();
                RotateAxis(dXRot, 1, 0, 0);
                RotateAxis(dYRot, 0, 1, 0);
                RotateAxis(dZRot, 0, 0, 1);

                x = dXRot;
                y = dYRot;
                z = dZRot;
            }
            else
            {
                RotateAxis(dXRot, 1, 0, 0);
                RotateAxis(dYRot, 0, 1, 0);
                RotateAxis(dZRot, 0, 0, 1);

                x += dXRot;
                y += dYRot;
                z += dZRot;

                //make sure the angles stay within 360 degrees
                if (x > 360)
                {
                    // Only one 360 is removed: 350 + 30 = 380 becomes 20, but 1050 becomes 690.
                    // Exactly 360 and -360 are left as they are.
                    x -= 360;
                }

                if (y > 360)
                {
                    y -= 360;
                }

                if (z > 360)
                {
                    z -= 360;
                }

                if (x < -360)
                {
                    // Mirrors the positive case: -350 - 30 = -380 becomes -20.
                    x += 360;
                }

                if (y < -360)
                {
                    y += 360;
                }

                if (z < -360)
                {
                    z += 360;
                }
            }

            this.Rotation = new Rotation
            {
                X = x, Y = y, Z = z
            };
        }

        /// <summary>
        /// Writes the identity into the existing array in place.
        /// </summary>
        private void SetIdentity()
        {
            rx3DMatrix[0, 0] = 1;
            rx3DMatrix[0, 1] = 0;
            rx3DMatrix[0, 2] = 0;
            rx3DMatrix[0, 3] = 0;
            rx3DMatrix[1, 0] = 0;
            rx3DMatrix[1, 1] = 1;
            rx3DMatrix[1, 2] = 0;
            rx3DMatrix[1, 3] = 0;
            rx3DMatrix[2, 0] = 0;
            rx3DMatrix[2, 1] = 0;
            rx3DMatrix[2, 2] = 1;
            rx3DMatrix[2, 3] = 0;
            rx3DMatrix[3, 0] = 0;
            rx3DMatrix[3, 1] = 0;
            rx3DMatrix[3, 2] = 0;
            rx3DMatrix[3, 3] = 1;
        }

        /// <summary>
        /// Stops the engine started in the constructor, whereas Close deals only with the document.
        /// </summary>
        public void ShutDown()
        {
            documentEngine.Stop();
        }
    }
}
