namespace Norlarel.Integrations.Common
{
    partial class OfficeButton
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
            this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
            this.labelButtonText = new TransparentLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxIcon
            // 
            this.pictureBoxIcon.Location = new System.Drawing.Point(4, 8);
            this.pictureBoxIcon.Name = "pictureBoxIcon";
            this.pictureBoxIcon.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxIcon.TabIndex = 0;
            this.pictureBoxIcon.TabStop = false;
            this.pictureBoxIcon.MouseLeave += new System.EventHandler(this.OfficeButton_MouseLeave);
            this.pictureBoxIcon.Click += new System.EventHandler(this.OfficeButton_Click);
            this.pictureBoxIcon.MouseEnter += new System.EventHandler(this.OfficeButton_MouseEnter);
            // 
            // labelButtonText
            // 
            this.labelButtonText.Location = new System.Drawing.Point(25, 10);
            this.labelButtonText.Name = "labelButtonText";
            this.labelButtonText.Size = new System.Drawing.Size(142, 14);
            this.labelButtonText.TabIndex = 1;
            this.labelButtonText.TabStop = false;
            this.labelButtonText.Text = "Button Text";
            this.labelButtonText.MouseLeave += new System.EventHandler(this.OfficeButton_MouseLeave);
            this.labelButtonText.Click += new System.EventHandler(this.OfficeButton_Click);
            this.labelButtonText.MouseEnter += new System.EventHandler(this.OfficeButton_MouseEnter);
            // 
            // OfficeButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelButtonText);
            this.Controls.Add(this.pictureBoxIcon);
            this.Name = "OfficeButton";
            this.Size = new System.Drawing.Size(170, 32);
            this.MouseLeave += new System.EventHandler(this.OfficeButton_MouseLeave);
            this.Click += new System.EventHandler(this.OfficeButton_Click);
            this.MouseEnter += new System.EventHandler(this.OfficeButton_MouseEnter);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBoxIcon;
        private TransparentLabel labelButtonText;
    }
}
