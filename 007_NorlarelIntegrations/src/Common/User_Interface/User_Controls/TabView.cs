using System;
using System.Windows.Forms;

namespace Norlarel.Integrations.Common.User_Interface.User_Controls
{
    public class TabView : TabControl
    {
        public TabView()
        {

        }

        /// <summary>
        /// Where no TCM_ADJUSTRECT is sent (Mono), the pages fill the control and so cover the tab strip.
        /// </summary>
        public override System.Drawing.Rectangle DisplayRectangle
        {
            get { return DesignMode ? base.DisplayRectangle : new System.Drawing.Rectangle(0, 0, Width, Height); }
        }

        private const int TCM_ADJUSTRECT = 0x1328;
        protected override void WndProc(ref Message m)
        {
            // Swallowing TCM_ADJUSTRECT hides the tab strip at run time, while the designer still
            // shows the tabs.
            if (m.Msg == TCM_ADJUSTRECT && !this.DesignMode)
            {
                m.Result = (IntPtr)1;
                return;
            }
            base.WndProc(ref m);
        }
    }
}
