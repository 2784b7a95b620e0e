/*
 * Builds the open dialog in code: a column of three buttons on the left and, to the right, a
 * scrolling list of recent vault files fetched once from the caller's delegate. Every button and
 * list entry funnels through Choose, which records what was picked in the four read-only
 * properties and closes with OK. The caller reads those properties after the dialog returns; only
 * the Cancel button skips Choose.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Norlarel.Common.Resources;
using Norlarel.Client;
using Norlarel.Integrations.Common.Properties;

namespace Norlarel.Integrations.Common
{
    /// <summary>
    /// Open dialog of the integration: the recent files of the vault (a click copies the file
    /// out, a right click checks it out), open from the vault, or the host's built-in open.
    /// Any choice closes the dialog with OK; Cancel and closing the window give Cancel.
    /// </summary>
    public class FileOpenDialog : ModalBaseForm
    {
        private readonly OfficeButton buttonCustomOpen_ = new OfficeButton();
        private readonly OfficeButton buttonBuiltInOpen_ = new OfficeButton();
        private readonly OfficeButton buttonCancel_ = new OfficeButton();
        private readonly Label labelRecentFiles_ = new Label();
        private readonly FlowLayoutPanel panelRecentFiles_ = new FlowLayoutPanel();

        /// <param name="getRecentFileDelegate">Asked for index 0, 1, … until it reports no
        /// further entry; null lists no recent files.</param>
        public FileOpenDialog(GetRecentFileDelegate getRecentFileDelegate)
        {
            Text = "Open";
            ClientSize = new Size(640, 420);

            var panelButtons = new Panel { Dock = DockStyle.Left, Width = 184, Padding = new Padding(6) };
            // Docked-Top controls stack in reverse order of adding, so the last one added ends up
            // at the very top: Open from vault, then Open local file, then Cancel.
            AddButton(panelButtons, buttonCancel_, "Cancel", Resources.ExitIcon);
            AddButton(panelButtons, buttonBuiltInOpen_, "Open local file", Resources.OfficeTransition);
            AddButton(panelButtons, buttonCustomOpen_, "Open from vault", Resources.OpenIcon);
            // An id of 0 and a null name mark that no recent file was picked.
            buttonCustomOpen_.ButtonClick += (sender, e) => Choose(true, 0, null, false);
            buttonBuiltInOpen_.ButtonClick += (sender, e) => Choose(false, 0, null, false);
            buttonCancel_.ButtonClick += (sender, e) =>
            {
                DialogResult = DialogResult.Cancel;
                Close();
            };

            labelRecentFiles_.Dock = DockStyle.Top;
            labelRecentFiles_.Height = 24;
            labelRecentFiles_.Text = "Recent files";
            labelRecentFiles_.Font = new Font(Font, FontStyle.Bold);
            panelRecentFiles_.Dock = DockStyle.Fill;
            panelRecentFiles_.FlowDirection = FlowDirection.TopDown;
            panelRecentFiles_.WrapContents = false;
            panelRecentFiles_.AutoScroll = true;
            panelRecentFiles_.BackColor = Color.White;

            // The Fill panel is added first so it is docked last and takes only the space the
            // label and the left button column leave. The button column, added last, spans the
            // full height.
            Controls.Add(panelRecentFiles_);
            Controls.Add(labelRecentFiles_);
            Controls.Add(panelButtons);

            if (getRecentFileDelegate != null)
            {
                AddRecentFiles(getRecentFileDelegate);
            }
        }

        protected override Size FormMinSize { get { return new Size(500, 300); } }

        /// <summary>
        /// True for the vault: a recent file (SelectedRecentFileId &gt; 0) or the vault's own
        /// browser; false for the host's built-in open.
        /// </summary>
        public bool UseCustomOpen { get; private set; }

        /// <summary>
        /// Stays 0 unless a recent file was picked.
        /// </summary>
        public int SelectedRecentFileId { get; private set; }

        public string SelectedRecentFileName { get; private set; }

        /// <summary>
        /// True only for the alternative click on a recent file.
        /// </summary>
        public bool SelectedRecentFileDoCheckout { get; private set; }

        private static void AddButton(Panel panel, OfficeButton button, string text, Image image)
        {
            button.ButtonText = text;
            button.Image = image;
            button.Dock = DockStyle.Top;
            panel.Controls.Add(button);
        }

        private void AddRecentFiles(GetRecentFileDelegate getRecentFile)
        {
            bool available;
            // The loop ends only when the delegate reports no further entry. A null entry that is
            // still reported as available is skipped, but the index still advances.
            for (int index = 0; ; index++)
            {
                var file = getRecentFile(index, out available);
                if (!available)
                {
                    break;
                }
                if (file == null)
                {
                    continue;
                }

                var control = new RecentFileControl();
                control.FileId = file.VersionId;
                control.FileName = file.Name;
                control.Title = file.FriendlyName;
                // "g" is the short date and short time in the current culture.
                control.FileDescription = file.Modified.ToString("g");
                // When Size is an integer, adding 1023 before dividing rounds up to whole
                // kilobytes: 1 byte gives 1 KB, 1024 gives 1 KB, 1025 gives 2 KB and 0 gives 0 KB.
                // N0 adds digit grouping and no decimals.
                control.FileDescription2 = string.Format("{0:N0} KB", (file.Size + 1023) / 1024);
                control.IsCheckedOut = file.CheckoutInfo != null;
                if (file.CheckoutInfo != null)
                {
                    control.CheckedOutTo = file.CheckoutInfo.LoginName;
                }
                try
                {
                    // GetIconForExtension throws for a name without an extension and when the
                    // shell has no icon, and both cases land in the catch.
                    control.Image = IconTools.GetIconForExtension(Path.GetExtension(file.Name), ShellIconSize.LargeIcon).ToBitmap();
                }
                catch
                {
                    // Without a shell icon the entry is listed without one.
                }
                // Leaves room for a vertical scroll bar plus a margin, so entries don't force
                // horizontal scrolling. The width is taken once, when the entry is added.
                control.Width = panelRecentFiles_.ClientSize.Width - SystemInformation.VerticalScrollBarWidth - 8;
                // The control is declared inside the loop, so each handler captures its own entry.
                control.ButtonClick += (sender, e) => Choose(true, control.FileId, control.FileName, false);
                control.ButtonClickAlternative += (sender, e) => Choose(true, control.FileId, control.FileName, true);
                panelRecentFiles_.Controls.Add(control);
            }
        }

        /// <summary>
        /// All four properties are written together, so nothing from an earlier pick can remain.
        /// </summary>
        private void Choose(bool useCustomOpen, int recentFileId, string recentFileName, bool doCheckout)
        {
            UseCustomOpen = useCustomOpen;
            SelectedRecentFileId = recentFileId;
            SelectedRecentFileName = recentFileName;
            SelectedRecentFileDoCheckout = doCheckout;
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Localize(NorlarelFileResourceManager rm)
        {
            // Only the Cancel caption is localized; the other captions stay in English.
            buttonCancel_.ButtonText = rm.GetString("Dialog.ButtonCancel");
        }
    }
}
