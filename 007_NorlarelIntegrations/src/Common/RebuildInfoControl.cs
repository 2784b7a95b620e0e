/*
 * Shows one document's rebuild progress as a text line with a status icon beside it. SetState is
 * the only public way to change State. Each call first resets the label to FileName in black with
 * the icon visible. It then applies the look for the chosen state and moves the icon to sit just
 * after the label.
 */
using System.Drawing;
using System.Windows.Forms;
using Norlarel.Common.Resources;
using Norlarel.Integrations.Common.Properties;

namespace Norlarel.Integrations.Common
{
    public partial class RebuildInfoControl : UserControl
    {
        public RebuildInfoControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// SetState matches exact values, so a combined value such as 6 matches no case and keeps
        /// the reset look: FileName in black, with the icon visible and showing its last image.
        /// </summary>
        public enum RebuildState
        {
            Waiting = 0,
            Rebuilding = 1,
            Failed = 2,
            Successful = 4
        }

        #region Properties

        public string FileName { get; set; }

        public string DisplayName { get; set; }

        /// <summary>
        /// Before the first SetState call this reads Waiting (0), while the label still shows its
        /// designer text and the loader icon.
        /// </summary>
        public RebuildState State { get; protected set; }

        #endregion

        #region Functions

        public void SetState(RebuildState state)
        {
            // The reset comes first so that every state starts from the plain file name rather
            // than from a previously wrapped message.
            labelFileName.Text = FileName;
            labelFileName.ForeColor = Color.Black;
            pictureBoxState.Visible = true;

            switch (state)
            {
                case RebuildState.Waiting:
                    pictureBoxState.Visible = false;
                    labelFileName.ForeColor = Color.Gray;
                    break;
                case RebuildState.Rebuilding:
                    // The label text passed here is FileName, set just above, and goes to the
                    // resource lookup together with the key; the string returned replaces the
                    // label text.
                    labelFileName.Text = NorlarelFileResourceManager.Get().GetString("Dialog.Select.RebuildingDocument.InProgress", labelFileName.Text);
                    labelFileName.ForeColor = Color.Black;
                    pictureBoxState.Image = Resources.ajax_loader;
                    break;
                case RebuildState.Successful:
                    labelFileName.Text = NorlarelFileResourceManager.Get().GetString("Dialog.Select.RebuildingDocument.Completed", labelFileName.Text);
                    pictureBoxState.Image = Resources.Ok;
                    labelFileName.ForeColor = Color.Black;
                    break;
                case RebuildState.Failed:
                    labelFileName.Text = NorlarelFileResourceManager.Get().GetString("Dialog.Select.RebuildingDocument.Failed", labelFileName.Text);
                    pictureBoxState.Image = Resources.Error;
                    labelFileName.ForeColor = Color.Red;
                    break;
            }

            // The label sizes itself to its new text, so the icon follows its right edge; with
            // Left 3 and Width 120 the icon moves to Left 123.
            pictureBoxState.Left = labelFileName.Left + labelFileName.Width;
            State = state;
        }

        #endregion
    }
}
