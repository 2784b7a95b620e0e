/*
 * User control showing a document's icon, type name and display name, plus a localized line that
 * includes the parent's name. DataBind fills all of these from AssociatedFileInfo lookups and a
 * resource string.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Norlarel.Common.Resources;

namespace Norlarel.Integrations.Common
{
    public class DocumentDetailsCopyStructure : UserControl
    {
        private IContainer components = null;
        private TextBox textBoxName;
        private Label labelFileTypeName;
        private PictureBox pictureBoxIcon;
        private Label labelCopyStructureInfo;

        public DocumentDetailsCopyStructure()
        {
            InitializeComponent();
        }

        /// <summary>
        /// May be called repeatedly. The picture is replaced only when an icon is found, so a file
        /// type without one keeps the previous image.
        /// </summary>
        public void DataBind(IDocumentInformation di, string parentName)
        {
            var icon = AssociatedFileInfo.GetIcon(di.FileName);
            if (icon != null)
            {
                // The icon is converted to a Bitmap, then both the icon and the displaced image
                // are disposed. Each rebind therefore leaves only the current bitmap alive.
                var replaced = pictureBoxIcon.Image;
                pictureBoxIcon.Image = icon.ToBitmap();
                icon.Dispose();
                if (replaced != null) replaced.Dispose();
            }

            labelFileTypeName.Text = AssociatedFileInfo.GetFileTypeName(di.FileName);
            textBoxName.Text = di.DisplayName;
            labelCopyStructureInfo.Text = NorlarelFileResourceManager.Get().GetString("CopyStructure.DocumentDetails.FileInVault", parentName);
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DocumentDetailsCopyStructure));
            this.textBoxName = new TextBox();
            this.labelFileTypeName = new Label();
            this.pictureBoxIcon = new PictureBox();
            this.labelCopyStructureInfo = new Label();
            ((ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxName.BackColor = SystemColors.Control;
            this.textBoxName.BorderStyle = BorderStyle.None;
            this.textBoxName.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.textBoxName.Location = new Point(48, 6);
            this.textBoxName.MaxLength = 0;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.ReadOnly = true;
            this.textBoxName.Size = new Size(207, 16);
            this.textBoxName.TabIndex = 19;
            // 
            // labelFileTypeName
            // 
            this.labelFileTypeName.AutoSize = true;
            this.labelFileTypeName.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelFileTypeName.Location = new Point(45, 25);
            this.labelFileTypeName.Name = "labelFileTypeName";
            this.labelFileTypeName.Size = new Size(83, 13);
            this.labelFileTypeName.TabIndex = 17;
            this.labelFileTypeName.Text = "Document Type";
            // 
            // pictureBoxIcon
            // 
            this.pictureBoxIcon.Location = new Point(7, 6);
            this.pictureBoxIcon.Name = "pictureBoxIcon";
            this.pictureBoxIcon.Size = new Size(32, 32);
            this.pictureBoxIcon.TabIndex = 18;
            this.pictureBoxIcon.TabStop = false;
            // 
            // labelCopyStructureInfo
            // 
            this.labelCopyStructureInfo.Location = new Point(4, 64);
            this.labelCopyStructureInfo.Name = "labelCopyStructureInfo";
            this.labelCopyStructureInfo.Size = new Size(380, 142);
            this.labelCopyStructureInfo.TabIndex = 20;
            this.labelCopyStructureInfo.Text = resources.GetString("labelCopyStructureInfo.Text");
            // 
            // DocumentDetailsCopyStructure
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.labelCopyStructureInfo);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelFileTypeName);
            this.Controls.Add(this.pictureBoxIcon);
            this.Name = "DocumentDetailsCopyStructure";
            this.Size = new Size(400, 211);
            ((ISupportInitialize)(this.pictureBoxIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
