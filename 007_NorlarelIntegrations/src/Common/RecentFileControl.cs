/*
 * One row in a list of files, showing an icon, the file name, a title, two description lines and
 * an optional checked-out marker with a user name. The control and every child route MouseDown,
 * MouseEnter and MouseLeave to the same three handlers, so the whole row acts as one target. A
 * right-button press raises ButtonClickAlternative, while any other button and the Enter key raise
 * ButtonClick. The hover flag and the focus state drive the border drawn in OnPaint, and focus,
 * resize and hover changes each invalidate the control so that the border is redrawn.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Norlarel.Integrations.Common
{
    public partial class RecentFileControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Written only by the enter and leave handlers and read by OnPaint to choose the hover
        /// border.
        /// </summary>
        private bool isHoovering_;

        public RecentFileControl()
        {
            InitializeComponent();

            HighLightBackgroundColor = Color.FromArgb(255, 232, 242, 252);
            HighLightBorderColor = Color.FromArgb(255, 82, 125, 224);

            this.TabStop = true;
            this.GotFocus += (sender, e) =>
                {
                    Invalidate();
                };
            this.LostFocus += (sender, e) =>
            {
                Invalidate();
            };
            // The border rectangle uses the current Width and Height, so a resize needs a repaint
            // to put it on the new edges.
            this.Resize += (sender, e) =>
                {
                    Invalidate();
                };
        }

        #region Properties

        /// <summary>
        /// This value is stored only; no child control shows it.
        /// </summary>
        public int FileId { get; set; }

        public string FileName
        { 
            get { return labelFileName.Text; }
            set
            {
                labelFileName.Text = value;
                // The file name and the title share one line. When the name's measured width would
                // reach past the title's X, the title is pushed to five pixels after it: with the
                // name at X 40 and a width of 150.0, 190 > 157, so the title moves to X 195. The
                // title is only ever moved right, never back.
                var size = Measure(labelFileName);
                if (labelFileName.Location.X + size.Width > labelTitle.Location.X)
                    labelTitle.Location = new Point((int)(labelFileName.Location.X + size.Width + 5.0f), labelTitle.Location.Y);
            }
        }

        public string Title
        {
            get { return labelTitle.Text; }
            set { labelTitle.Text = value; }
        }

        public string FileDescription
        {
            get { return labelFileDesc.Text; }
            set { labelFileDesc.Text = value; }
        }

        public string FileDescription2
        {
            get { return labelFileDesc2.Text; }
            set { labelFileDesc2.Text = value; }
        }

        public Image Image 
        {
            get { return pictureBoxIcon.Image; }
            set { pictureBoxIcon.Image = value; } 
        }

        /// <summary>
        /// The getter reads only the icon's visibility, while the setter shows or hides the icon
        /// and the user-name label together.
        /// </summary>
        public bool IsCheckedOut
        {
            get { return pictureBoxCheckedOut.Visible; }
            set { pictureBoxCheckedOut.Visible = labelCheckOutUserName.Visible = value; }
        }

        /// <summary>
        /// This sets only the text; the label is shown only while IsCheckedOut is true.
        /// </summary>
        public string CheckedOutTo
        {
            get { return labelCheckOutUserName.Text; }
            set { labelCheckOutUserName.Text = value; }
        }

        public Color HighLightBackgroundColor { get; set; }
        public Color HighLightBorderColor { get; set; }

        #endregion

        #region Events

        public event EventHandler ButtonClick;

        /// <summary>
        /// Raised for right-button presses, whereas ButtonClick covers all other buttons and the
        /// Enter key.
        /// </summary>
        public event EventHandler ButtonClickAlternative;

        #endregion

        #region Events

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Taking focus first gives the row its focus border before subscribers run; Enter
                // is not passed on to the base handler.
                Focus();

                if (ButtonClick != null)
                    ButtonClick(this, EventArgs.Empty);

                return;
            }

            base.OnKeyDown(e);
        }

        private void RecentFileControl_MouseEnter(object sender, EventArgs e)
        {
            isHoovering_ = true;

            this.BackColor = HighLightBackgroundColor;
            this.Invalidate();
        }

        private void RecentFileControl_MouseLeave(object sender, EventArgs e)
        {
            isHoovering_ = false;

            // White matches the designer's BackColor, so leaving the row restores its resting
            // look.
            this.BackColor = Color.White;
            this.Invalidate();
        }

        private void DrawBorder(Color color)
        {
            using (Graphics e = this.CreateGraphics())
            {
                Pen p = new Pen(color, 1.0f);
                // Width-1 and Height-1 keep the one-pixel outline inside the control's client
                // area.
                e.DrawRectangle(p, 0, 0, this.Width - 1, this.Height - 1);
                p.Dispose();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // ContainsFocus also covers a focused child, and the focus border takes the place of
            // the hover border.
            if (this.ContainsFocus)
            {
                DrawBorder(SystemColors.ActiveBorder);
                return;
            }

            if (isHoovering_)
                DrawBorder(HighLightBorderColor);
        }

        /// <summary>
        /// The row reacts on press rather than on click, and it takes focus first so that the focus
        /// border appears at once.
        /// </summary>
        private void RecentFileControl_MouseDown(object sender, MouseEventArgs e)
        {
            Focus();

            if (e.Button == MouseButtons.Right)
            {
                if (ButtonClickAlternative != null)
                    ButtonClickAlternative(this, EventArgs.Empty);
            }
            else
            {
                if (ButtonClick != null)
                    ButtonClick(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Measures the label's text in the label's own font and returns a float size; the Graphics
        /// object is disposed after the measurement.
        /// </summary>
        private SizeF Measure(Label lbl)
        {
            using (Graphics e = this.CreateGraphics())
            {
                return e.MeasureString(lbl.Text, lbl.Font);
            }
        }

        #endregion
    }
}
