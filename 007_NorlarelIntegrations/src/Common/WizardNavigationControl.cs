/*
 * Draws a wizard's steps as a horizontal strip of labels joined by arrow-shaped separators. Each
 * step is coloured as completed, current or upcoming relative to SelectedIndex. Changes to
 * properties appear only when CreateChildControls runs, which discards every child control and
 * rebuilds the strip. Until the first rebuild, the design-time placeholder label fills the
 * control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Norlarel.Integrations.Common
{
    public class WizardNavigationControl : UserControl
    {
        private IContainer components = null;
        private Label labelDesignHelp;

        /// <summary>
        /// Keyed by text alone and never cleared, so sizes measured with an earlier Font are reused
        /// after Font changes.
        /// </summary>
        private readonly Dictionary<string, SizeF> sizeDictionary_ = new Dictionary<string, SizeF>();

        public WizardNavigationControl()
        {
            InitializeComponent();

            // Defaults: no steps, three style objects with unset colours, 20-pixel arrows, no
            // padding, and separator lines in the control's own back colour.
            Steps = new string[0];

            CurrentStepStyle = new WizardNavigationStepStyle();
            CompletedSteoStyle = new WizardNavigationStepStyle();
            UpcomingStepStyle = new WizardNavigationStepStyle();

            StepTransitionWidth = 20;
            SeparatorColor = BackColor;
            HorisontalStepPadding = 0;

            DoubleBuffered = true;
        }

        public int SelectedIndex { get; set; }
        public WizardNavigationStepStyle CurrentStepStyle { get; private set; }
        public WizardNavigationStepStyle CompletedSteoStyle { get; private set; }
        public WizardNavigationStepStyle UpcomingStepStyle { get; private set; }

        public string[] Steps { get; set; }

        public int StepTransitionWidth { get; set; }

        public Color SeparatorColor { get; set; }

        public int HorisontalStepPadding { get; set; }

        /// <summary>
        /// Measures with a Graphics from this control and the label's font, then caches the result.
        /// </summary>
        private SizeF Measure(Label lbl)
        {
            if (sizeDictionary_.ContainsKey(lbl.Text)) return sizeDictionary_[lbl.Text];

            using (var g = CreateGraphics())
            {
                var result = g.MeasureString(lbl.Text, lbl.Font);
                sizeDictionary_.Add(lbl.Text, result);
                return result;
            }
        }

        private Panel AddSeparatorPanel()
        {
            var result = new Panel();
            result.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            result.Dock = DockStyle.Left;

            Controls.Add(result);

            return result;
        }

        public void CreateChildControls()
        {
            labelDesignHelp.Visible = false;

            while (Controls.Count > 0) Controls[0].Dispose();

            WizardNavigationStepStyle prevStepStyle = null;

            // Steps are added last to first, each separator before its label. Left-docked controls
            // with a higher collection index take the edge first, so the strip reads label 0,
            // separator 0, label 1, and so on. Each arrow therefore points from its own step into
            // the next one.
            for (var i = Steps.Length - 1; i >= 0; i--)
            {
                var step = Steps[i];
                // With three steps and SelectedIndex 1, step 0 is completed, step 1 current and
                // step 2 upcoming.
                var stepStyle = i > SelectedIndex ? UpcomingStepStyle : (i == SelectedIndex ? CurrentStepStyle : CompletedSteoStyle);

                var lbl = new Label();
                lbl.AutoSize = false;
                lbl.Text = step;
                lbl.Font = Font;
                lbl.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                lbl.Dock = DockStyle.Left;
                lbl.TextAlign = ContentAlignment.MiddleCenter;
                lbl.BackColor = stepStyle.BackgroundColor;
                lbl.ForeColor = stepStyle.TextColor;

                var size = Measure(lbl);
                // For a measured width of 53.2 and padding 4, the label gets 54 + 2 × 4 = 62
                // pixels.
                lbl.Width = (int)Math.Ceiling(size.Width) + 2 * HorisontalStepPadding;

                var pnl = AddSeparatorPanel();
                pnl.Width = StepTransitionWidth;
                pnl.BackColor = stepStyle.BackgroundColor;
                // Tag holds the colour right of the arrow: the next step's background, or the
                // control's BackColor after the last step.
                pnl.Tag = prevStepStyle == null ? BackColor : prevStepStyle.BackgroundColor;
                pnl.Paint += (sender, e) =>
                {
                    var panel = sender as Panel;

                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

                    var g = e.Graphics;
                    {
                        var penBorder = new Pen(SeparatorColor, 2);
                        var brush = new SolidBrush(panel.BackColor);
                        var brushPrev = new SolidBrush((Color)panel.Tag);

                        // The first polygon fills the arrow triangle in this step's colour. The
                        // second fills the two corners outside it in the Tag colour, and the two
                        // lines outline the arrow. For width 20 and height 30 the tip is at (19,
                        // 15).
                        g.FillPolygon(brush, new[] { new Point(0, 0), new Point(panel.Width - 1, panel.Height / 2), new Point(0, panel.Height), new Point(0, 0) });
                        g.FillPolygon(brushPrev, new[] { new Point(0, 0), new Point(panel.Width, 0), new Point(panel.Width, panel.Height), new Point(0, panel.Height), new Point(panel.Width, panel.Height / 2), new Point(0, 0) });
                        g.DrawLine(penBorder, new Point(0, 0), new Point(panel.Width - 1, panel.Height / 2));
                        g.DrawLine(penBorder, new Point(panel.Width - 1, panel.Height / 2), new Point(0, panel.Height));

                        penBorder.Dispose();
                        brush.Dispose();
                        brushPrev.Dispose();
                    }
                };

                Controls.Add(lbl);

                prevStepStyle = stepStyle;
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
            this.labelDesignHelp = new Label();
            this.SuspendLayout();
            // 
            // labelDesignHelp
            // 
            this.labelDesignHelp.BorderStyle = BorderStyle.FixedSingle;
            this.labelDesignHelp.Dock = DockStyle.Fill;
            this.labelDesignHelp.Location = new Point(0, 0);
            this.labelDesignHelp.Name = "labelDesignHelp";
            this.labelDesignHelp.Size = new Size(547, 150);
            this.labelDesignHelp.TabIndex = 0;
            this.labelDesignHelp.Text = "Wizard Navigation Control";
            this.labelDesignHelp.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // WizardNavigationControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.labelDesignHelp);
            this.Name = "WizardNavigationControl";
            this.Size = new Size(547, 150);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Mutable pair of text and background colours; both stay at the default Color until set.
    /// </summary>
    public class WizardNavigationStepStyle
    {
        public Color TextColor { get; set; }
        public Color BackgroundColor { get; set; }
    }
}
