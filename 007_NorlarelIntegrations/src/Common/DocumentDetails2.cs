/*
 * Shows details for one document described by IDocumentInformation: its icon, name, type text,
 * local path, an optional shell thumbnail, server state and version, local dates, unique name and
 * status. Localize fills the fixed captions, and DataBind fills every value from a document.
 * DataBind resets colours and visibility at its start, so the same control can be bound again to
 * another document. DataBind also stores the file's folder in currentFolder, which the open-folder
 * icon's click handler passes to Explorer.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Norlarel.Client;
using Norlarel.Common;
using Norlarel.Common.Resources;
using Norlarel.Integrations.Common.Properties;
using Microsoft.WindowsAPICodePack.Shell;

namespace Norlarel.Integrations.Common
{
    public class DocumentDetails2 : UserControl
    {
        /// <summary>
        /// Set only when DataBind finds the file on disk. In every other case the open-folder icon
        /// is hidden, so a click always uses the folder of the file bound most recently.
        /// </summary>
        private string currentFolder;
        public DocumentDetails2()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Read only inside DataBind, so a change takes effect at the next bind.
        /// </summary>
        public bool DisplayPreviewImage { get; set; }

        /// <summary>
        /// Gives year-month-day followed by 24-hour time, the same in any UI culture; for example,
        /// 2:05:09 PM prints as 14:05:09.
        /// </summary>
        private static string FormatIsoDateTime(DateTime dt)
        {
            return dt.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Fills every value from di in a fixed order: icon, type text, name and path,
        /// file-existence branch, preview, server state, version, local metadata, status. A missing
        /// file stops after the existence check.
        /// </summary>
        public void DataBind(IDocumentInformation di)
        {
            // A previous bind may have left the version labels red or yellow, so they are set back
            // to neutral first.
            this.labelLocalVersion.ForeColor = Color.Black;
            this.labelLocalVersion.BackColor = SystemColors.Control;
            this.labelServerVersion.ForeColor = Color.Black;
            this.labelServerVersion.BackColor = SystemColors.Control;

            // Icon source in priority order: design library icon, then the document's own 32-pixel
            // icon delegate, then the shell icon for the file name. If the shell returns null, the
            // previous image stays.
            if (di.IsLibraryComponent)
            {
                this.pictureBoxIcon.Image = Icons.GetIcon("DesignLibrary", 32);
            }
            else
            {
                if (di.CustomIconDelegate != null)
                {
                    this.pictureBoxIcon.Image = di.CustomIconDelegate(32);
                }
                else
                {
                    var fileIcon = AssociatedFileInfo.GetIcon(di.FileName);
                    if (fileIcon != null)
                    {
                        // ToBitmap makes a separate bitmap, so the icon handle can be released
                        // right away.
                        this.pictureBoxIcon.Image = fileIcon.ToBitmap();
                        fileIcon.Dispose();
                    }
                }
            }

            // For non-library documents this joins the shell type name, a space and
            // GetDocumentTypeDescription. When that method returns null, the concatenation treats
            // it as empty and leaves a trailing space.
            var fileType = di.IsLibraryComponent ? NorlarelFileResourceManager.Get().GetString("Dialog.Information.LibraryComponent") : (AssociatedFileInfo.GetFileTypeName(di.FileName) + " " + this.GetDocumentTypeDescription(di));

            // With no distinct friendly name, the type text takes the first line and the second
            // line is hidden. Otherwise the friendly name is shown above the type.
            if (string.IsNullOrEmpty(di.FriendlyName) || di.FriendlyName == di.DisplayName)
            {
                this.labelDescription1.Text = fileType;
                this.labelDescription2.Visible = false;
            }
            else
            {
                this.labelDescription1.Text = di.FriendlyName;
                this.labelDescription2.Text = fileType;
                this.labelDescription2.Visible = true;
            }

            this.textBoxName.Text = di.DisplayName;
            // A new document has no saved path yet, so the path box stays blank.
            this.textBoxFilePath.Text = di.IsNew ? string.Empty : di.FileName;

            // Three cases: the file exists, the document is new with no file yet, or the file is
            // missing. Only a missing file returns early.
            if (System.IO.File.Exists(di.FileName))
            {
                this.currentFolder = System.IO.Path.GetDirectoryName(di.FileName);
                this.pictureboxOpenDirectory.Visible = true;
            }
            else if (di.IsNew)
            {
                this.pictureboxOpenDirectory.Visible = false;
            }
            else
            {
                // The whole details panel is hidden, so its labels keep stale text from any
                // earlier bind but are not seen.
                this.panelFileInfo.Visible = false;
                this.labelFileIsMissing.Visible = true;
                // Moves the missing-file label up into the space the hidden panel occupied.
                labelFileIsMissing.Top = this.panelFileInfo.Top;
                this.pictureBoxPreView.Image = null;
                this.labelNoPreview.Visible = this.DisplayPreviewImage;
                this.pictureboxOpenDirectory.Visible = false;
                return;
            }

            this.panelFileInfo.Visible = true;
            this.labelFileIsMissing.Visible = false;

            // Clears checkout indicators so that only the CheckedOut case below turns them on
            // again.
            this.pictureBoxCheckoutIcon.Visible = false;
            this.labelLocalVersion.ForeColor = Color.Black;
            this.labelCheckedoutTo.Text = string.Empty;

            if (this.DisplayPreviewImage && !di.IsNew)
            {
                Bitmap bitMap = null;

                // Any shell failure leaves bitMap null, and the control then shows the no-preview
                // label instead of throwing.
                try
                {
                    using (var shellFile = ShellFile.FromFilePath(di.FileName))
                    {
                        // ThumbnailOnly asks the shell for a real thumbnail rather than a file
                        // icon.
                        shellFile.Thumbnail.FormatOption = ShellThumbnailFormatOption.ThumbnailOnly;
                        bitMap = shellFile.Thumbnail.ExtraLargeBitmap;
                    }
                }
                catch
                {
                }

                this.pictureBoxPreView.Visible = true;
                // Images 100 pixels wide or narrower count as no preview; a 96-pixel result, for
                // example, shows the placeholder label.
                if (bitMap != null && bitMap.Width > 100)
                {
                    this.pictureBoxPreView.Image = bitMap;
                    this.labelNoPreview.Visible = false;
                }
                else
                {
                    this.pictureBoxPreView.Image = null;
                    this.labelNoPreview.Visible = true;
                }
            }
            else
            {
                this.pictureBoxPreView.Visible = false;
                this.labelNoPreview.Visible = false;
            }

            // Only CheckedOut and CopiedOut mark server data as present. Every other status is
            // shown as not registered.
            bool serverDataAvailable = false;

            switch (di.SessionData.ServerStatus)
            {
                case ServerStatus.CheckedOut:
                    serverDataAvailable = true;
                    this.pictureBoxCheckoutIcon.Visible = true;
                    this.labelServerState.Text = NorlarelFileResourceManager.Get().GetString("Dialog.Information2.FileCheckedout");
                    // The text was set to empty above, so this appends the user name to an empty
                    // string.
                    this.labelCheckedoutTo.Text += di.SessionData.FileFromServer.CheckedOutByUserName;
                    break;
                case ServerStatus.CopiedOut:
                    serverDataAvailable = true;
                    this.labelServerState.Text = NorlarelFileResourceManager.Get().GetString("Dialog.Information2.FileCopiedout");
                    break;
                default:
                    this.labelServerState.Text = NorlarelFileResourceManager.Get().GetString("Dialog.Information2.FileNotRegistered");
                    break;
            }

            // The latest-version line is shown only in the not-latest branch below.
            this.labelServerVersion.Visible = false;

            if (serverDataAvailable)
            {
                // Version states in precedence order: not latest (white on red, plus the latest
                // version and who has it checked out), outdated (black on yellow), current. A
                // version that is not the latest wins even if it is also marked outdated.
                if (!di.SessionData.FileFromServer.IsLatestVersion)
                {
                    this.labelLocalVersion.ForeColor = Color.White;
                    this.labelLocalVersion.BackColor = Color.Red;
                    this.labelLocalVersion.Text = di.SessionData.FileFromServer.CurrentVersionName + " (" + NorlarelFileResourceManager.Get().GetString("Dialog.Information2.FileNotLatestVersion") + ")";
                    this.labelServerVersion.ForeColor = Color.Black;
                    this.labelServerVersion.BackColor = SystemColors.Control;
                    this.labelServerVersion.Visible = true;
                    this.labelServerVersion.Text = string.Format("{0} {1}", NorlarelFileResourceManager.Get().GetString("Dialog.Information2.LatestVersionName"), di.SessionData.FileFromServer.LatestVersionName);

                    if (!string.IsNullOrEmpty(di.SessionData.FileFromServer.CheckedOutByUserName))
                    {
                        this.labelServerVersion.Text += string.Format(" {0} {1}", NorlarelFileResourceManager.Get().GetString("Dialog.Information2.LatestVersionCheckedOutBy"), di.SessionData.FileFromServer.CheckedOutByUserName);
                    }
                }
                else if (di.SessionData.FileFromServer.IsOutDated)
                {
                    this.labelLocalVersion.ForeColor = Color.Black;
                    this.labelLocalVersion.BackColor = Color.Yellow;
                    this.labelLocalVersion.Text = di.SessionData.FileFromServer.CurrentVersionName + " (" + NorlarelFileResourceManager.Get().GetString("Dialog.Information2.FileOutDated") + ")";
                }
                else
                {
                    this.labelLocalVersion.Text = di.SessionData.FileFromServer.CurrentVersionName + " (" + NorlarelFileResourceManager.Get().GetString("Dialog.Information2.FileLatestVersion") + ")";
                }
            }
            else
            {
                // Without server data there is no version to show, so a dash is displayed.
                this.labelLocalVersion.Text = this.labelLocalVersion.Text = "-";
            }

            this.labelLocalFileVersion.Text = string.IsNullOrEmpty(di.ApplicationVersion) ? "-" : di.ApplicationVersion;

            // Dates are read again from disk and shown only for saved documents whose file exists.
            var fi = new System.IO.FileInfo(di.FileName);
            if (!di.IsNew && fi.Exists)
            {
                this.labelLocalCreatedDate.Text = FormatIsoDateTime(fi.CreationTime);
                this.labelLocalModifiedDate.Text = FormatIsoDateTime(fi.LastWriteTime);
            }
            else
            {
                this.labelLocalCreatedDate.Text = "-";
                this.labelLocalModifiedDate.Text = "-";
            }

            // Falls back from UniqueName to DesignLibraryUniqueName and then to a dash.
            this.labelLocalUniqueName.Text = string.IsNullOrEmpty(di.UniqueName) ? (string.IsNullOrEmpty(di.DesignLibraryUniqueName) ? "-" : di.DesignLibraryUniqueName) : di.UniqueName;

            // Status comes from FileFromServer whenever it is set, whatever the ServerStatus.
            if (di.SessionData.FileFromServer != null)
            {
                this.labelStatus.Text = di.SessionData.FileFromServer.StatusName;
                this.pictureBoxStatus.Image = di.SessionData.FileFromServer.StatusIcon;
            }
            else
            {
                this.labelStatus.Text = "-";
                this.pictureBoxStatus.Image = null;
            }

            // Hides the status picture box when no icon was supplied, so no empty box takes up
            // space.
            this.pictureBoxStatus.Visible = this.pictureBoxStatus.Image != null;
        }

        /// <summary>
        /// Returns a localized word for template instances and template definitions, and null for
        /// any other document type.
        /// </summary>
        private string GetDocumentTypeDescription(IDocumentInformation docInfo)
        {
            if (docInfo.DocumentType == TemplateDocumentType.TemplateInstance)
                return NorlarelFileResourceManager.Get().GetString("Dialog.Information2.Instance");
            if (docInfo.DocumentType == TemplateDocumentType.TemplateDefinition)
                return NorlarelFileResourceManager.Get().GetString("Dialog.Information2.Factory");

            return null;
        }

        /// <summary>
        /// Sets only the fixed caption texts. Values written by DataBind are looked up through
        /// NorlarelFileResourceManager.Get() at bind time.
        /// </summary>
        public void Localize(NorlarelFileResourceManager rm)
        {
            this.labelNoPreview.Text = rm.GetString("Dialog.Information2.NoPreview");
            this.groupBoxFileInfo.Text = rm.GetString("Dialog.Information2.LocalFile");
            this.labelServerStateField.Text = rm.GetString("Dialog.Information2.LabelState");
            this.labelLocalVersionField.Text = rm.GetString("Dialog.Information2.LabelVersion");
            this.labelLocalCreatedDateField.Text = rm.GetString("Dialog.Information2.LabelCreated");
            this.labelLocalModifiedDateField.Text = rm.GetString("Dialog.Information2.LabelModified");
            this.labelFileIsMissing.Text = rm.GetString("Dialog.Information.FileMissing");
            this.labelLocalFileVersionDateField.Text = rm.GetString("Dialog.Information.LabelFileVersion");
            this.labelLocalFileUniqueNameField.Text = rm.GetString("Dialog.Information.UniqueName");
            // Captions only. Texts that change per document are looked up again on every DataBind.
            this.labelStatusField.Text = rm.GetString("Dialog.Information.LabelStatus");
        }

        private void pictureboxOpenDirectory_Click(object sender, EventArgs e)
        {
            // The folder is wrapped in quotes so a path containing spaces reaches Explorer as one
            // argument.
            Process.Start("explorer.exe", "\"" + this.currentFolder + "\"");
        }

        /// <summary>
        /// Disposes the designer container when it exists, then lets the base class release the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout while layout is suspended. The preview and its placeholder label are
        /// anchored top-right, and the name, path and group box stretch with the control's width.
        /// The missing-file label and the details panel share the group box, and DataBind shows one
        /// or the other.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBoxPreView = new PictureBox();
            this.labelDescription1 = new Label();
            this.textBoxFilePath = new TextBox();
            this.groupBoxFileInfo = new GroupBox();
            this.pictureboxOpenDirectory = new PictureBox();
            this.labelFileIsMissing = new Label();
            this.panelFileInfo = new Panel();
            this.pictureBoxStatus = new PictureBox();
            this.labelStatus = new Label();
            this.labelStatusField = new Label();
            this.labelServerVersion = new Label();
            this.labelLocalUniqueName = new Label();
            this.labelLocalFileUniqueNameField = new Label();
            this.labelLocalFileVersion = new Label();
            this.labelLocalFileVersionDateField = new Label();
            this.labelCheckedoutTo = new Label();
            this.labelLocalModifiedDateField = new Label();
            this.pictureBoxCheckoutIcon = new PictureBox();
            this.labelLocalModifiedDate = new Label();
            this.labelLocalVersionField = new Label();
            this.labelServerStateField = new Label();
            this.labelServerState = new Label();
            this.labelLocalVersion = new Label();
            this.labelLocalCreatedDateField = new Label();
            this.labelLocalCreatedDate = new Label();
            this.pictureBoxIcon = new PictureBox();
            this.labelNoPreview = new Label();
            this.textBoxName = new TextBox();
            this.labelDescription2 = new Label();
            ((ISupportInitialize)(this.pictureBoxPreView)).BeginInit();
            this.groupBoxFileInfo.SuspendLayout();
            ((ISupportInitialize)(this.pictureboxOpenDirectory)).BeginInit();
            this.panelFileInfo.SuspendLayout();
            ((ISupportInitialize)(this.pictureBoxStatus)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxCheckoutIcon)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxPreView
            // 
            this.pictureBoxPreView.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pictureBoxPreView.BackColor = Color.White;
            this.pictureBoxPreView.BorderStyle = BorderStyle.FixedSingle;
            this.pictureBoxPreView.Location = new Point(315, 6);
            this.pictureBoxPreView.Name = "pictureBoxPreView";
            this.pictureBoxPreView.Size = new Size(186, 129);
            this.pictureBoxPreView.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBoxPreView.TabIndex = 0;
            this.pictureBoxPreView.TabStop = false;
            // 
            // labelDescription1
            // 
            this.labelDescription1.AutoSize = true;
            this.labelDescription1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelDescription1.Location = new Point(44, 25);
            this.labelDescription1.Name = "labelDescription1";
            this.labelDescription1.Size = new Size(66, 13);
            this.labelDescription1.TabIndex = 1;
            this.labelDescription1.Text = "Description1";
            // 
            // textBoxFilePath
            // 
            this.textBoxFilePath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxFilePath.BackColor = SystemColors.Control;
            this.textBoxFilePath.BorderStyle = BorderStyle.None;
            this.textBoxFilePath.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.textBoxFilePath.Location = new Point(35, 19);
            this.textBoxFilePath.Multiline = true;
            this.textBoxFilePath.Name = "textBoxFilePath";
            this.textBoxFilePath.ReadOnly = true;
            this.textBoxFilePath.Size = new Size(453, 32);
            this.textBoxFilePath.TabIndex = 3;
            this.textBoxFilePath.Text = "File path";
            // 
            // groupBoxFileInfo
            // 
            this.groupBoxFileInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBoxFileInfo.Controls.Add(this.pictureboxOpenDirectory);
            this.groupBoxFileInfo.Controls.Add(this.labelFileIsMissing);
            this.groupBoxFileInfo.Controls.Add(this.panelFileInfo);
            this.groupBoxFileInfo.Controls.Add(this.textBoxFilePath);
            this.groupBoxFileInfo.Location = new Point(7, 141);
            this.groupBoxFileInfo.Name = "groupBoxFileInfo";
            this.groupBoxFileInfo.Size = new Size(494, 329);
            this.groupBoxFileInfo.TabIndex = 13;
            this.groupBoxFileInfo.TabStop = false;
            this.groupBoxFileInfo.Text = "Local file";
            // 
            // pictureboxOpenDirectory
            // 
            this.pictureboxOpenDirectory.Cursor = Cursors.Hand;
            this.pictureboxOpenDirectory.ErrorImage = null;
            this.pictureboxOpenDirectory.Image = Properties.Resources.OpenIcon;
            this.pictureboxOpenDirectory.InitialImage = null;
            this.pictureboxOpenDirectory.Location = new Point(13, 17);
            this.pictureboxOpenDirectory.Margin = new Padding(0);
            this.pictureboxOpenDirectory.Name = "pictureboxOpenDirectory";
            this.pictureboxOpenDirectory.Size = new Size(16, 16);
            this.pictureboxOpenDirectory.TabIndex = 18;
            this.pictureboxOpenDirectory.TabStop = false;
            this.pictureboxOpenDirectory.Click += new EventHandler(this.pictureboxOpenDirectory_Click);
            // 
            // labelFileIsMissing
            // 
            this.labelFileIsMissing.AutoSize = true;
            this.labelFileIsMissing.ForeColor = Color.Red;
            this.labelFileIsMissing.Location = new Point(10, 38);
            this.labelFileIsMissing.Name = "labelFileIsMissing";
            this.labelFileIsMissing.Size = new Size(70, 13);
            this.labelFileIsMissing.TabIndex = 17;
            this.labelFileIsMissing.Text = "File is missing";
            // 
            // panelFileInfo
            // 
            this.panelFileInfo.BackColor = Color.Transparent;
            this.panelFileInfo.Controls.Add(this.pictureBoxStatus);
            this.panelFileInfo.Controls.Add(this.labelStatus);
            this.panelFileInfo.Controls.Add(this.labelStatusField);
            this.panelFileInfo.Controls.Add(this.labelServerVersion);
            this.panelFileInfo.Controls.Add(this.labelLocalUniqueName);
            this.panelFileInfo.Controls.Add(this.labelLocalFileUniqueNameField);
            this.panelFileInfo.Controls.Add(this.labelLocalFileVersion);
            this.panelFileInfo.Controls.Add(this.labelLocalFileVersionDateField);
            this.panelFileInfo.Controls.Add(this.labelCheckedoutTo);
            this.panelFileInfo.Controls.Add(this.labelLocalModifiedDateField);
            this.panelFileInfo.Controls.Add(this.pictureBoxCheckoutIcon);
            this.panelFileInfo.Controls.Add(this.labelLocalModifiedDate);
            this.panelFileInfo.Controls.Add(this.labelLocalVersionField);
            this.panelFileInfo.Controls.Add(this.labelServerStateField);
            this.panelFileInfo.Controls.Add(this.labelServerState);
            this.panelFileInfo.Controls.Add(this.labelLocalVersion);
            this.panelFileInfo.Controls.Add(this.labelLocalCreatedDateField);
            this.panelFileInfo.Controls.Add(this.labelLocalCreatedDate);
            this.panelFileInfo.Location = new Point(7, 57);
            this.panelFileInfo.Name = "panelFileInfo";
            this.panelFileInfo.Size = new Size(429, 253);
            this.panelFileInfo.TabIndex = 4;
            // 
            // pictureBoxStatus
            // 
            this.pictureBoxStatus.Location = new Point(123, 201);
            this.pictureBoxStatus.Name = "pictureBoxStatus";
            this.pictureBoxStatus.Size = new Size(16, 16);
            this.pictureBoxStatus.TabIndex = 33;
            this.pictureBoxStatus.TabStop = false;
            this.pictureBoxStatus.Visible = false;
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new Point(145, 204);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new Size(35, 13);
            this.labelStatus.TabIndex = 32;
            this.labelStatus.Text = "status";
            // 
            // labelStatusField
            // 
            this.labelStatusField.AutoSize = true;
            this.labelStatusField.Location = new Point(5, 204);
            this.labelStatusField.Name = "labelStatusField";
            this.labelStatusField.Size = new Size(40, 13);
            this.labelStatusField.TabIndex = 31;
            this.labelStatusField.Text = "Status:";
            // 
            // labelServerVersion
            // 
            this.labelServerVersion.AutoSize = true;
            this.labelServerVersion.Location = new Point(123, 62);
            this.labelServerVersion.Name = "labelServerVersion";
            this.labelServerVersion.Size = new Size(73, 13);
            this.labelServerVersion.TabIndex = 30;
            this.labelServerVersion.Text = "server version";
            // 
            // labelLocalUniqueName
            // 
            this.labelLocalUniqueName.AutoSize = true;
            this.labelLocalUniqueName.Location = new Point(123, 174);
            this.labelLocalUniqueName.Name = "labelLocalUniqueName";
            this.labelLocalUniqueName.Size = new Size(68, 13);
            this.labelLocalUniqueName.TabIndex = 29;
            this.labelLocalUniqueName.Text = "unique name";
            // 
            // labelLocalFileUniqueNameField
            // 
            this.labelLocalFileUniqueNameField.AutoSize = true;
            this.labelLocalFileUniqueNameField.Location = new Point(5, 174);
            this.labelLocalFileUniqueNameField.Name = "labelLocalFileUniqueNameField";
            this.labelLocalFileUniqueNameField.Size = new Size(72, 13);
            this.labelLocalFileUniqueNameField.TabIndex = 28;
            this.labelLocalFileUniqueNameField.Text = "UniqueName:";
            // 
            // labelLocalFileVersion
            // 
            this.labelLocalFileVersion.AutoSize = true;
            this.labelLocalFileVersion.Location = new Point(123, 144);
            this.labelLocalFileVersion.Name = "labelLocalFileVersion";
            this.labelLocalFileVersion.Size = new Size(57, 13);
            this.labelLocalFileVersion.TabIndex = 27;
            this.labelLocalFileVersion.Text = "file version";
            // 
            // labelLocalFileVersionDateField
            // 
            this.labelLocalFileVersionDateField.AutoSize = true;
            this.labelLocalFileVersionDateField.Location = new Point(5, 144);
            this.labelLocalFileVersionDateField.Name = "labelLocalFileVersionDateField";
            this.labelLocalFileVersionDateField.Size = new Size(63, 13);
            this.labelLocalFileVersionDateField.TabIndex = 26;
            this.labelLocalFileVersionDateField.Text = "File version:";
            // 
            // labelCheckedoutTo
            // 
            this.labelCheckedoutTo.AutoSize = true;
            this.labelCheckedoutTo.Location = new Point(123, 20);
            this.labelCheckedoutTo.Name = "labelCheckedoutTo";
            this.labelCheckedoutTo.Size = new Size(79, 13);
            this.labelCheckedoutTo.TabIndex = 25;
            this.labelCheckedoutTo.Text = "checked out to";
            // 
            // labelLocalModifiedDateField
            // 
            this.labelLocalModifiedDateField.AutoSize = true;
            this.labelLocalModifiedDateField.Location = new Point(5, 114);
            this.labelLocalModifiedDateField.Name = "labelLocalModifiedDateField";
            this.labelLocalModifiedDateField.Size = new Size(74, 13);
            this.labelLocalModifiedDateField.TabIndex = 22;
            this.labelLocalModifiedDateField.Text = "Modified date:";
            // 
            // pictureBoxCheckoutIcon
            // 
            this.pictureBoxCheckoutIcon.Image = Properties.Resources.CheckedoutIcon;
            this.pictureBoxCheckoutIcon.Location = new Point(108, 2);
            this.pictureBoxCheckoutIcon.Name = "pictureBoxCheckoutIcon";
            this.pictureBoxCheckoutIcon.Size = new Size(16, 16);
            this.pictureBoxCheckoutIcon.TabIndex = 24;
            this.pictureBoxCheckoutIcon.TabStop = false;
            this.pictureBoxCheckoutIcon.Visible = false;
            // 
            // labelLocalModifiedDate
            // 
            this.labelLocalModifiedDate.AutoSize = true;
            this.labelLocalModifiedDate.Location = new Point(123, 114);
            this.labelLocalModifiedDate.Name = "labelLocalModifiedDate";
            this.labelLocalModifiedDate.Size = new Size(70, 13);
            this.labelLocalModifiedDate.TabIndex = 23;
            this.labelLocalModifiedDate.Text = "modified date";
            // 
            // labelLocalVersionField
            // 
            this.labelLocalVersionField.AutoSize = true;
            this.labelLocalVersionField.Location = new Point(5, 45);
            this.labelLocalVersionField.Name = "labelLocalVersionField";
            this.labelLocalVersionField.Size = new Size(45, 13);
            this.labelLocalVersionField.TabIndex = 20;
            this.labelLocalVersionField.Text = "Version:";
            // 
            // labelServerStateField
            // 
            this.labelServerStateField.AutoSize = true;
            this.labelServerStateField.Location = new Point(5, 5);
            this.labelServerStateField.Name = "labelServerStateField";
            this.labelServerStateField.Size = new Size(35, 13);
            this.labelServerStateField.TabIndex = 16;
            this.labelServerStateField.Text = "State:";
            // 
            // labelServerState
            // 
            this.labelServerState.AutoSize = true;
            this.labelServerState.Location = new Point(123, 5);
            this.labelServerState.Name = "labelServerState";
            this.labelServerState.Size = new Size(30, 13);
            this.labelServerState.TabIndex = 17;
            this.labelServerState.Text = "state";
            // 
            // labelLocalVersion
            // 
            this.labelLocalVersion.AutoSize = true;
            this.labelLocalVersion.Location = new Point(123, 45);
            this.labelLocalVersion.Name = "labelLocalVersion";
            this.labelLocalVersion.Size = new Size(66, 13);
            this.labelLocalVersion.TabIndex = 21;
            this.labelLocalVersion.Text = "local version";
            // 
            // labelLocalCreatedDateField
            // 
            this.labelLocalCreatedDateField.AutoSize = true;
            this.labelLocalCreatedDateField.Location = new Point(5, 84);
            this.labelLocalCreatedDateField.Name = "labelLocalCreatedDateField";
            this.labelLocalCreatedDateField.Size = new Size(71, 13);
            this.labelLocalCreatedDateField.TabIndex = 18;
            this.labelLocalCreatedDateField.Text = "Created date:";
            // 
            // labelLocalCreatedDate
            // 
            this.labelLocalCreatedDate.AutoSize = true;
            this.labelLocalCreatedDate.Location = new Point(123, 84);
            this.labelLocalCreatedDate.Name = "labelLocalCreatedDate";
            this.labelLocalCreatedDate.Size = new Size(67, 13);
            this.labelLocalCreatedDate.TabIndex = 19;
            this.labelLocalCreatedDate.Text = "created date";
            // 
            // pictureBoxIcon
            // 
            this.pictureBoxIcon.Location = new Point(7, 6);
            this.pictureBoxIcon.Name = "pictureBoxIcon";
            this.pictureBoxIcon.Size = new Size(32, 32);
            this.pictureBoxIcon.TabIndex = 14;
            this.pictureBoxIcon.TabStop = false;
            // 
            // labelNoPreview
            // 
            this.labelNoPreview.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelNoPreview.AutoSize = true;
            this.labelNoPreview.BackColor = Color.White;
            this.labelNoPreview.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.labelNoPreview.ForeColor = Color.Silver;
            this.labelNoPreview.Location = new Point(353, 61);
            this.labelNoPreview.Name = "labelNoPreview";
            this.labelNoPreview.Size = new Size(106, 13);
            this.labelNoPreview.TabIndex = 15;
            this.labelNoPreview.Text = "No preview available";
            this.labelNoPreview.Visible = false;
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxName.BackColor = SystemColors.Control;
            this.textBoxName.BorderStyle = BorderStyle.None;
            this.textBoxName.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.textBoxName.Location = new Point(44, 6);
            this.textBoxName.MaxLength = 0;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.ReadOnly = true;
            this.textBoxName.Size = new Size(261, 16);
            this.textBoxName.TabIndex = 16;
            // 
            // labelDescription2
            // 
            this.labelDescription2.AutoSize = true;
            this.labelDescription2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelDescription2.Location = new Point(4, 43);
            this.labelDescription2.Name = "labelDescription2";
            this.labelDescription2.Size = new Size(66, 13);
            this.labelDescription2.TabIndex = 17;
            this.labelDescription2.Text = "Description2";
            // 
            // DocumentDetails2
            // 
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelNoPreview);
            this.Controls.Add(this.pictureBoxIcon);
            this.Controls.Add(this.groupBoxFileInfo);
            this.Controls.Add(this.pictureBoxPreView);
            this.Controls.Add(this.labelDescription1);
            this.Controls.Add(this.labelDescription2);
            this.MinimumSize = new Size(400, 300);
            this.Name = "DocumentDetails2";
            this.Size = new Size(513, 510);
            ((ISupportInitialize)(this.pictureBoxPreView)).EndInit();
            this.groupBoxFileInfo.ResumeLayout(false);
            this.groupBoxFileInfo.PerformLayout();
            ((ISupportInitialize)(this.pictureboxOpenDirectory)).EndInit();
            this.panelFileInfo.ResumeLayout(false);
            this.panelFileInfo.PerformLayout();
            ((ISupportInitialize)(this.pictureBoxStatus)).EndInit();
            ((ISupportInitialize)(this.pictureBoxCheckoutIcon)).EndInit();
            ((ISupportInitialize)(this.pictureBoxIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private IContainer components;
        private PictureBox pictureBoxPreView;
        private Label labelDescription1;
        private TextBox textBoxFilePath;
        private GroupBox groupBoxFileInfo;
        private PictureBox pictureBoxIcon;
        private Label labelNoPreview;
        private TextBox textBoxName;
        /// <summary>
        /// Holds every server and local metadata label, so DataBind can hide them all at once for a
        /// missing file.
        /// </summary>
        private Panel panelFileInfo;
        private Label labelCheckedoutTo;
        private Label labelLocalModifiedDateField;
        private PictureBox pictureBoxCheckoutIcon;
        private Label labelLocalModifiedDate;
        private Label labelLocalVersionField;
        private Label labelServerStateField;
        private Label labelServerState;
        private Label labelLocalVersion;
        private Label labelLocalCreatedDateField;
        private Label labelLocalCreatedDate;
        private Label labelFileIsMissing;
        private Label labelLocalFileVersion;
        private Label labelLocalFileVersionDateField;
        private Label labelDescription2;
        private Label labelLocalUniqueName;
        private Label labelLocalFileUniqueNameField;
        /// <summary>
        /// Visible only after a bind that found the file, which is the only case where
        /// currentFolder is refreshed.
        /// </summary>
        private PictureBox pictureboxOpenDirectory;
        private Label labelServerVersion;
        private Label labelStatus;
        private Label labelStatusField;
        private PictureBox pictureBoxStatus;
    }
}
