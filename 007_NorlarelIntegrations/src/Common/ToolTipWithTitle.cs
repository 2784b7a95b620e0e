using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Norlarel.Integrations.Common
{
    // This custom tooltip adds the option to set a custom toolip title

    public class ToolTipWithTitle : ToolTip
    {
        private IContainer components;
        /// <summary>
        /// Title per control. A control set through the base SetToolTip has no entry and gets an
        /// empty title.
        /// </summary>
        private Dictionary<Control, string> _titles = new Dictionary<Control, string>();
        
        public ToolTipWithTitle() : base()
        {
            InitializeComponent();
            InitializeToolTip();
        }

        /// <summary>
        /// The container must not be null. The tooltip is added to it so it is disposed along with
        /// the container.
        /// </summary>
        public ToolTipWithTitle(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            InitializeToolTip();
        }

        private void InitializeToolTip()
        {
            this.AutoPopDelay = 25000;                  // Time how long the tooltip should be displayed
            this.InitialDelay = 300;                    // Time to wait before the tooltip should be shown
            this.IsBalloon = true;                      // Display the tooltip in ballon mode
            this.ReshowDelay = 100;                     // Time to wait before a following tooltip is shown when moving to another control
            this.ToolTipIcon = ToolTipIcon.Info;        // Tooltip type
            this.Popup += ToolTipWithTitle_Popup;       // To specify custom tooltip title
        }

        /// <summary>
        /// One instance serves every control, so the shared ToolTipTitle is replaced on each popup;
        /// otherwise the previous control's title would stay.
        /// </summary>
        void ToolTipWithTitle_Popup(object sender, PopupEventArgs e)
        {
            string title;
            if (e.AssociatedControl == null || !_titles.TryGetValue(e.AssociatedControl, out title))
                title = string.Empty;

            this.ToolTipTitle = title;      // Set the title of the tooltip
        }

        /// <summary>
        /// Hides the base overload. Calling it again for the same control replaces the title, and a
        /// null control makes the dictionary throw before the text is set.
        /// </summary>
        public void SetToolTip(Control control, string title, string text)
        {
            _titles[control] = title;
            base.SetToolTip(control, text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
