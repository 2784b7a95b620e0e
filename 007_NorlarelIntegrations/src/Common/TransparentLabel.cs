using System.Drawing;
using System.Windows.Forms;

namespace Norlarel.Integrations.Common
{
    /// <summary>
    /// Label without a background of its own, so the picture or panel behind it shows through
    /// (same approach as TransparentPictureBox).
    /// </summary>
    public class TransparentLabel : Label
    {
        public TransparentLabel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            BackColor = Color.Transparent;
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
    }
}
