namespace Norlarel.Integrations.Common
{
    partial class RecentFileControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.labelFileName = new System.Windows.Forms.Label();
            this.labelFileDesc = new System.Windows.Forms.Label();
            this.labelFileDesc2 = new System.Windows.Forms.Label();
            this.labelCheckOutUserName = new System.Windows.Forms.Label();
            this.pictureBoxCheckedOut = new System.Windows.Forms.PictureBox();
            this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
            this.labelTitle = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCheckedOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // labelFileName
            // 
            this.labelFileName.AutoSize = true;
            this.labelFileName.Location = new System.Drawing.Point(40, 4);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(51, 13);
            this.labelFileName.TabIndex = 1;
            this.labelFileName.Text = "FileName";
            this.labelFileName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RecentFileControl_MouseDown);
            this.labelFileName.MouseEnter += new System.EventHandler(this.RecentFileControl_MouseEnter);
            this.labelFileName.MouseLeave += new System.EventHandler(this.RecentFileControl_MouseLeave);
            // 
            // labelFileDesc
            // 
            this.labelFileDesc.AutoSize = true;
            this.labelFileDesc.ForeColor = System.Drawing.Color.Gray;
            this.labelFileDesc.Location = new System.Drawing.Point(40, 21);
            this.labelFileDesc.Name = "labelFileDesc";
            this.labelFileDesc.Size = new System.Drawing.Size(49, 13);
            this.labelFileDesc.TabIndex = 2;
            this.labelFileDesc.Text = "File desc";
            this.labelFileDesc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RecentFileControl_MouseDown);
            this.labelFileDesc.MouseEnter += new System.EventHandler(this.RecentFileControl_MouseEnter);
            this.labelFileDesc.MouseLeave += new System.EventHandler(this.RecentFileControl_MouseLeave);
            // 
            // labelFileDesc2
            // 
            this.labelFileDesc2.AutoSize = true;
            this.labelFileDesc2.ForeColor = System.Drawing.Color.Gray;
            this.labelFileDesc2.Location = new System.Drawing.Point(157, 21);
            this.labelFileDesc2.Name = "labelFileDesc2";
            this.labelFileDesc2.Size = new System.Drawing.Size(49, 13);
            this.labelFileDesc2.TabIndex = 3;
            this.labelFileDesc2.Text = "File desc";
            this.labelFileDesc2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RecentFileControl_MouseDown);
            this.labelFileDesc2.MouseEnter += new System.EventHandler(this.RecentFileControl_MouseEnter);
            this.labelFileDesc2.MouseLeave += new System.EventHandler(this.RecentFileControl_MouseLeave);
            // 
            // labelCheckOutUserName
            // 
            this.labelCheckOutUserName.AutoSize = true;
            this.labelCheckOutUserName.ForeColor = System.Drawing.Color.Gray;
            this.labelCheckOutUserName.Location = new System.Drawing.Point(270, 21);
            this.labelCheckOutUserName.Name = "labelCheckOutUserName";
            this.labelCheckOutUserName.Size = new System.Drawing.Size(57, 13);
            this.labelCheckOutUserName.TabIndex = 4;
            this.labelCheckOutUserName.Text = "UserName";
            this.labelCheckOutUserName.Visible = false;
            this.labelCheckOutUserName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RecentFileControl_MouseDown);
            this.labelCheckOutUserName.MouseEnter += new System.EventHandler(this.RecentFileControl_MouseEnter);
            this.labelCheckOutUserName.MouseLeave += new System.EventHandler(this.RecentFileControl_MouseLeave);
            // 
            // pictureBoxCheckedOut
            // 
            this.pictureBoxCheckedOut.Image = global::Norlarel.Integrations.Common.Properties.Resources.CheckedoutIcon;
            this.pictureBoxCheckedOut.Location = new System.Drawing.Point(248, 18);
            this.pictureBoxCheckedOut.Name = "pictureBoxCheckedOut";
            this.pictureBoxCheckedOut.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxCheckedOut.TabIndex = 5;
            this.pictureBoxCheckedOut.TabStop = false;
            this.pictureBoxCheckedOut.Visible = false;
            this.pictureBoxCheckedOut.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RecentFileControl_MouseDown);
            this.pictureBoxCheckedOut.MouseEnter += new System.EventHandler(this.RecentFileControl_MouseEnter);
            this.pictureBoxCheckedOut.MouseLeave += new System.EventHandler(this.RecentFileControl_MouseLeave);
            // 
            // pictureBoxIcon
            // 
            this.pictureBoxIcon.Location = new System.Drawing.Point(2, 4);
            this.pictureBoxIcon.Name = "pictureBoxIcon";
            this.pictureBoxIcon.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxIcon.TabIndex = 0;
            this.pictureBoxIcon.TabStop = false;
            this.pictureBoxIcon.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RecentFileControl_MouseDown);
            this.pictureBoxIcon.MouseEnter += new System.EventHandler(this.RecentFileControl_MouseEnter);
            this.pictureBoxIcon.MouseLeave += new System.EventHandler(this.RecentFileControl_MouseLeave);
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Location = new System.Drawing.Point(157, 4);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(43, 13);
            this.labelTitle.TabIndex = 6;
            this.labelTitle.Text = "FileTitle";
            this.labelTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RecentFileControl_MouseDown);
            this.labelTitle.MouseEnter += new System.EventHandler(this.RecentFileControl_MouseEnter);
            this.labelTitle.MouseLeave += new System.EventHandler(this.RecentFileControl_MouseLeave);
            // 
            // RecentFileControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.pictureBoxCheckedOut);
            this.Controls.Add(this.labelCheckOutUserName);
            this.Controls.Add(this.labelFileDesc2);
            this.Controls.Add(this.labelFileDesc);
            this.Controls.Add(this.labelFileName);
            this.Controls.Add(this.pictureBoxIcon);
            this.Name = "RecentFileControl";
            this.Size = new System.Drawing.Size(432, 42);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RecentFileControl_MouseDown);
            this.MouseEnter += new System.EventHandler(this.RecentFileControl_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.RecentFileControl_MouseLeave);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCheckedOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBoxIcon;
        private System.Windows.Forms.Label labelFileName;
        private System.Windows.Forms.Label labelFileDesc;
        private System.Windows.Forms.Label labelFileDesc2;
        private System.Windows.Forms.Label labelCheckOutUserName;
        private System.Windows.Forms.PictureBox pictureBoxCheckedOut;
        private System.Windows.Forms.Label labelTitle;
    }
}
