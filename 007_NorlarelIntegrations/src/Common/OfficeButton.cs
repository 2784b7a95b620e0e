/*
 * A composite button made of an icon and a text label that raises its own ButtonClick, BeginHover
 * and EndHover events. Clicks on the control, the icon or the label, and the Enter key, all lead
 * to OfficeButton_Click. Mouse enter and leave on any of the three parts set the shared hover flag
 * and the background colour. OnPaint reads that flag and the focus state to draw a one-pixel
 * border, and focus takes precedence over hover.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Norlarel.Integrations.Common
{
    public partial class OfficeButton : UserControl
    {
        /// <summary>
        /// Set by the enter and leave handlers and read only by OnPaint; it decides the border,
        /// while the background colour is set directly by those handlers.
        /// </summary>
        private bool isHoovering_;

        public OfficeButton()
        {
            InitializeComponent();

            // These are defaults only; the enter handler and OnPaint read the properties each
            // time, so a caller may replace them after construction.
            HighLightBackgroundColor = Color.FromArgb(255, 232, 242, 252);
            HighLightBorderColor = Color.FromArgb(255, 82, 125, 224);

            // The control needs a tab stop to take keyboard focus, which OnKeyDown's Enter
            // handling and the focus border depend on.
            this.TabStop = true;
            // A focus change must trigger a repaint so that OnPaint adds or removes the focus
            // border; the label is invalidated as well so it repaints with the control.
            this.GotFocus += (sender, e) =>
                {
                    Invalidate();
                    labelButtonText.Invalidate();
                };
            this.LostFocus += (sender, e) =>
            {
                Invalidate();
                labelButtonText.Invalidate();
            };
        }

        public event EventHandler ButtonClick;
        public event EventHandler BeginHover;
        public event EventHandler EndHover;

        public Image Image
        {
            get { return pictureBoxIcon.Image; }
            set { pictureBoxIcon.Image = value; }
        }

        public string ButtonText
        {
            get { return labelButtonText.Text; }
            set { labelButtonText.Text = value; }
        }

        public Color HighLightBackgroundColor { get; set; }
        public Color HighLightBorderColor { get; set; }

        /// <summary>
        /// Whichever part was clicked, subscribers see the button itself as the sender; with no
        /// subscribers the click does nothing.
        /// </summary>
        private void OfficeButton_Click(object sender, EventArgs e)
        {
            if (ButtonClick != null)
                ButtonClick(this, EventArgs.Empty);
        }

        private void OfficeButton_MouseLeave(object sender, EventArgs e)
        {
            isHoovering_ = false;

            this.BackColor = Color.Transparent;
            this.Invalidate();

            if (EndHover != null)
                EndHover(this, EventArgs.Empty);
        }

        private void OfficeButton_MouseEnter(object sender, EventArgs e)
        {
            isHoovering_ = true;

            this.BackColor = HighLightBackgroundColor;
            this.Invalidate();

            if (BeginHover != null)
                BeginHover(this, EventArgs.Empty);
        }

        /// <summary>
        /// Enter counts as a click and is not passed on to the base; all other keys go to the base
        /// handler.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                OfficeButton_Click(this, EventArgs.Empty);
                return;
            }

            base.OnKeyDown(e);
        }

        private void DrawBorder(Color color)
        {
            using (Graphics e = this.CreateGraphics())
            {
                Pen p = new Pen(color, 1.0f);
                // A one-pixel pen on DrawRectangle covers width+1 by height+1 pixels, so the size
                // is reduced by one; a 170x32 control gets a border from (0,0) to (169,31).
                e.DrawRectangle(p, 0, 0, this.Width - 1, this.Height - 1);
                p.Dispose();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // ContainsFocus is also true when the icon or label holds focus, and the focus border
            // replaces the hover border.
            if (this.ContainsFocus)
            {
                DrawBorder(SystemColors.ActiveBorder);
                return;
            }

            if (isHoovering_)
                DrawBorder(HighLightBorderColor);
        }
    }
}
