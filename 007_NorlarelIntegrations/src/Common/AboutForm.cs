/*
 * Builds the About dialog in code. Each write-only property stores its part and rebuilds the
 * header label at once, so the parts can be set in any order, and parts not yet set show as empty
 * text. The description is kept apart in a read-only, scrollable text box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Norlarel.Common.Resources;

namespace Norlarel.Integrations.Common.Forms
{
    /// <summary>
    /// About box of the integration: the add-in's name, version, file and copyright above the
    /// description text the client composed (system, configuration, user, checkout folder).
    /// </summary>
    public class AboutForm : ModalBaseForm
    {
        private readonly Label labelAddin_ = new Label();
        private readonly TextBox textBoxDescription_ = new TextBox();
        private readonly Button buttonOk_ = new Button();
        private string addinName_, addinVersion_, addinFileName_, copyright_;

        public AboutForm()
        {
            ClientSize = new Size(480, 360);

            // The anchors let the label widen, the text box grow in both directions and the OK
            // button stay in the bottom-right corner when the dialog is resized.
            labelAddin_.SetBounds(12, 12, 456, 80);
            labelAddin_.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxDescription_.SetBounds(12, 100, 456, 210);
            textBoxDescription_.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            textBoxDescription_.Multiline = true;
            textBoxDescription_.ReadOnly = true;
            textBoxDescription_.ScrollBars = ScrollBars.Vertical;
            buttonOk_.SetBounds(378, 320, 90, 28);
            buttonOk_.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOk_.Text = "OK";
            buttonOk_.DialogResult = DialogResult.OK;
            AcceptButton = buttonOk_;
            Controls.AddRange(new Control[] { labelAddin_, textBoxDescription_, buttonOk_ });
            // Focus starts on OK rather than in the text box, so the keyboard acts on the button
            // straight away.
            ActiveControl = buttonOk_;
        }

        protected override Size FormMinSize { get { return new Size(400, 300); } }

        public string AddinName { set { addinName_ = value; UpdateAddinText(); } }

        public string AddinVersion { set { addinVersion_ = value; UpdateAddinText(); } }

        public string AddinFileName { set { addinFileName_ = value; UpdateAddinText(); } }

        public string Copyright { set { copyright_ = value; UpdateAddinText(); } }

        public string Description
        {
            // First turning CRLF into LF keeps CRLF from being doubled, then every LF becomes
            // Environment.NewLine, which a multiline TextBox needs to break lines: "a\nb\r\nc"
            // becomes "a", "b", "c" on three lines. Null shows as empty.
            set { textBoxDescription_.Text = (value ?? string.Empty).Replace("\r\n", "\n").Replace("\n", Environment.NewLine); }
        }

        private void UpdateAddinText()
        {
            // Null parts join as empty strings: with only AddinName "X" set, the label reads "X "
            // followed by two empty lines.
            labelAddin_.Text = string.Join(Environment.NewLine, new[] { addinName_ + " " + addinVersion_, addinFileName_, copyright_ });
        }

        protected override void Localize(NorlarelFileResourceManager rm)
        {
            // Only the OK caption is localized; every other text stays as set in code.
            buttonOk_.Text = rm.GetString("Dialog.ButtonOK");
        }
    }
}
