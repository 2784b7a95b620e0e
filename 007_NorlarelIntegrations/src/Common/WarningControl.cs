/*
 * Shows up to two warning lines, each with its own icon; the first also has a hint icon carrying a
 * tooltip. The WarningText1 and WarningText2 setters show, hide and position these child controls
 * from a WarningText. A null WarningText, or one with empty Text, hides that line.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Norlarel.Integrations.Common.Properties;

namespace Norlarel.Integrations.Common
{
    public class WarningControl : UserControl
    {
        private IContainer components = null;
        private TransparentPictureBox icon1;
        private TransparentPictureBox icon2;
        private Panel panelWarnNotLatest;
        private Label label1;
        private Label label2;
        private TransparentPictureBox hint1;
        private ToolTipWithTitle toolTipWithTitle1;
        private ToolTip toolTip1;

        public WarningControl()
        {
            InitializeComponent();
        }

        public WarningText WarningText1
        {
            set
            {
                // The null-conditional makes a null WarningText behave like one with empty text.
                if (string.IsNullOrEmpty(value?.Text))
                {
                    label1.Visible = false;
                    hint1.Visible = false;
                    icon1.Visible = false;
                }
                else
                {
                    label1.Text = value.Text;
                    // The tooltip is set even for an empty hint, in which case the hint icon is
                    // hidden below.
                    toolTip1.SetToolTip(hint1, value.HintText);
                    label1.Visible = true;
                    icon1.Visible = true;
                    // Without a hint the label moves to x=25, just right of icon1 (x 3, width 19).
                    // With a hint it sits at x=49, right of the hint icon (x 28, width 16).
                    if (string.IsNullOrEmpty(value.HintText))
                    {
                        hint1.Visible = false;
                        label1.Left = 25;
                    }
                    else
                    {
                        hint1.Visible = true;
                        label1.Left = 49;
                    }

                    // When DisplayErrorIcon is false the icon keeps its current image. After an
                    // earlier error-icon assignment, that is still the error image.
                    if (value.DisplayErrorIcon)
                    {
                        // A fresh Bitmap copy is made on every assignment; the image it replaces
                        // is disposed.
                        var replaced = icon1.Image;
                        icon1.Image = new Bitmap(Resources.Error);
                        replaced.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Works like WarningText1 but has no hint, so label2 stays at its designer position x=25.
        /// </summary>
        public WarningText WarningText2
        {
            set
            {
                if (string.IsNullOrEmpty(value?.Text))
                {
                    label2.Visible = false;
                    icon2.Visible = false;
                }
                else
                {
                    label2.Text = value.Text;
                    label2.Visible = true;
                    icon2.Visible = true;
                    if (value.DisplayErrorIcon)
                    {
                        var replaced = icon2.Image;
                        icon2.Image = new Bitmap(Resources.Error);
                        replaced.Dispose();
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WarningControl));
            this.panelWarnNotLatest = new Panel();
            this.label2 = new Label();
            this.label1 = new Label();
            this.toolTip1 = new ToolTip(this.components);
            this.hint1 = new TransparentPictureBox();
            this.icon2 = new TransparentPictureBox();
            this.icon1 = new TransparentPictureBox();
            this.toolTipWithTitle1 = new ToolTipWithTitle(this.components);
            this.panelWarnNotLatest.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelWarnNotLatest
            // 
            this.panelWarnNotLatest.Controls.Add(this.hint1);
            this.panelWarnNotLatest.Controls.Add(this.label2);
            this.panelWarnNotLatest.Controls.Add(this.label1);
            this.panelWarnNotLatest.Controls.Add(this.icon2);
            this.panelWarnNotLatest.Controls.Add(this.icon1);
            this.panelWarnNotLatest.Dock = DockStyle.Fill;
            this.panelWarnNotLatest.Location = new Point(0, 0);
            this.panelWarnNotLatest.Name = "panelWarnNotLatest";
            this.panelWarnNotLatest.Size = new Size(243, 147);
            this.panelWarnNotLatest.TabIndex = 10;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(25, 25);
            this.label2.Name = "label2";
            this.label2.Size = new Size(35, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "label2";
            this.label2.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(49, 3);
            this.label1.Name = "label1";
            this.label1.Size = new Size(35, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "label1";
            this.label1.Visible = false;
            // 
            // hint1
            // 
            this.hint1.AutoSize = true;
            this.hint1.BackColor = Color.Transparent;
            this.hint1.Image = ((Image)(resources.GetObject("hint1.Image")));
            this.hint1.Location = new Point(28, 0);
            this.hint1.Margin = new Padding(0);
            this.hint1.Name = "hint1";
            this.hint1.Size = new Size(16, 16);
            this.hint1.TabIndex = 11;
            // 
            // icon2
            // 
            this.icon2.BackColor = Color.Transparent;
            this.icon2.Image = ((Image)(resources.GetObject("icon2.Image")));
            this.icon2.Location = new Point(3, 22);
            this.icon2.Margin = new Padding(0);
            this.icon2.Name = "icon2";
            this.icon2.Size = new Size(18, 16);
            this.icon2.TabIndex = 12;
            this.icon2.Visible = false;
            // 
            // icon1
            // 
            this.icon1.AutoSize = true;
            this.icon1.BackColor = Color.Transparent;
            this.icon1.Image = ((Image)(resources.GetObject("icon1.Image")));
            this.icon1.Location = new Point(3, 0);
            this.icon1.Margin = new Padding(0);
            this.icon1.Name = "icon1";
            this.icon1.Size = new Size(19, 16);
            this.icon1.TabIndex = 10;
            // 
            // toolTipWithTitle1
            // 
            this.toolTipWithTitle1.AutoPopDelay = 25000;
            this.toolTipWithTitle1.InitialDelay = 300;
            this.toolTipWithTitle1.IsBalloon = true;
            this.toolTipWithTitle1.ReshowDelay = 100;
            this.toolTipWithTitle1.ToolTipIcon = ToolTipIcon.Info;
            // 
            // WarningControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelWarnNotLatest);
            this.Name = "WarningControl";
            this.Size = new Size(243, 147);
            this.panelWarnNotLatest.ResumeLayout(false);
            this.panelWarnNotLatest.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
