/*
 * Panel that draws one image centered while its parent shows through, via a transparent back
 * colour and the WS_EX_TRANSPARENT window style. Setting Image resizes the panel to the image and
 * repaints it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Norlarel.Integrations.Common
{
    public class TransparentPictureBox : Panel
    {
        private Image image_;
        public TransparentPictureBox()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            BackColor = Color.Transparent;
        }

        public Image Image
        {
            get
            {
                return image_;
            }
            set
            {
                // Matching the panel to the image makes OnPaint's offsets zero. If the panel is
                // later widened to 20 for a 16-pixel image, x = 20/2 - 16/2 = 2.
                image_ = value;
                Width = image_.Width;
                Height = image_.Height;
                Invalidate();
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                var ret = base.CreateParams;
                ret.ExStyle |= 0x00000020; //WS_EX_TRANSPARENT 

                return ret;
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            if (Image != null)
            {
                e.Graphics.DrawImage(Image, Width / 2 - Image.Width / 2, Height / 2 - Image.Height / 2);
            }
        }
    }
}
