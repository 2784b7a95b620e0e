/*
 * Builds a fixed progress window whose public properties are written on the caller's thread and
 * copied to the controls only in UpdateForm. UpdateReport hands that copy to
 * ParallelDialog.RefreshParallel. The Cancel click and CancelButtonEnabled cross threads through
 * volatile fields, and the caller polls CancelIsRequested to stop.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Norlarel.Common.Resources;

namespace Norlarel.Integrations.Common.Forms
{
    /// <summary>
    /// Progress window of a check-in, shown on its own thread through ParallelDialog. The caller
    /// sets the values on its thread; RefreshParallel (or UpdateReport) puts them on screen.
    /// Cancel only records the request; the caller decides where to honour it.
    /// </summary>
    public class ProcessingForm : ParallelDialog, IProgressReport
    {
        private readonly Label labelHeader_ = new Label();
        private readonly Label labelDescription_ = new Label();
        private readonly ProgressBar progressBar_ = new ProgressBar();
        private readonly Button buttonCancel_ = new Button();
        /// <summary>
        /// Volatile because the Cancel click writes these on the dialog's thread while the caller
        /// reads and writes them on its own thread.
        /// </summary>
        private volatile bool cancelIsRequested_;
        private volatile bool cancelButtonEnabled_ = true;

        public ProcessingForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            // Without a control box the window offers no close button, so the Cancel request is
            // the only way the user can act.
            ControlBox = false;
            ClientSize = new Size(420, 130);

            labelHeader_.SetBounds(12, 10, 396, 20);
            labelHeader_.Font = new Font(Font, FontStyle.Bold);
            labelDescription_.SetBounds(12, 34, 396, 20);
            labelDescription_.AutoEllipsis = true;
            progressBar_.SetBounds(12, 60, 396, 20);
            buttonCancel_.SetBounds(318, 92, 90, 28);
            buttonCancel_.Text = "Cancel";
            buttonCancel_.Click += (sender, e) =>
            {
                // The request stays set until the caller clears it through CancelIsRequested.
                // Disabling the button prevents a second click.
                cancelIsRequested_ = true;
                buttonCancel_.Enabled = false;
            };
            Controls.AddRange(new Control[] { labelHeader_, labelDescription_, progressBar_, buttonCancel_ });
        }

        protected override Size FormMinSize { get { return new Size(300, 150); } }

        public int DocumentCount { get; set; }

        public int StepCount { get; set; }

        public int CurrentStep { get; set; }

        public string HeaderText { get; set; }

        public string Description { get; set; }

        public bool CancelButtonEnabled
        {
            set { cancelButtonEnabled_ = value; }
        }

        public bool CancelIsRequested
        {
            get { return cancelIsRequested_; }
            set { cancelIsRequested_ = value; }
        }

        public void UpdateReport()
        {
            RefreshParallel();
        }

        protected override void UpdateForm()
        {
            labelHeader_.Text = HeaderText;
            labelDescription_.Text = Description;
            // A floor of 1 keeps the bar valid when StepCount is 0. Maximum is set before Value so
            // the clamp uses the new maximum: CurrentStep 7 with StepCount 5 shows 5, and -1 shows
            // 0. ProgressBar throws on a value outside its range.
            progressBar_.Maximum = Math.Max(StepCount, 1);
            progressBar_.Value = Math.Max(0, Math.Min(CurrentStep, progressBar_.Maximum));
            // Once Cancel is requested, a refresh can't re-enable the button, whatever
            // CancelButtonEnabled says.
            buttonCancel_.Enabled = cancelButtonEnabled_ && !cancelIsRequested_;
        }

        protected override void Localize(NorlarelFileResourceManager rm)
        {
            buttonCancel_.Text = rm.GetString("Dialog.ButtonCancel");
        }
    }
}
