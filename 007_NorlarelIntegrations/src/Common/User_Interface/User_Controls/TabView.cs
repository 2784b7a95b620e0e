using System;
using System.Windows.Forms;

namespace Norlarel.Integrations.Common.User_Interface.User_Controls
{
    public class TabView : TabControl
    {
        public TabView()
        {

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
