namespace Norlarel.Integrations.Common
{
    partial class RebuildInfoControl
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
            this.pictureBoxState = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxState)).BeginInit();
            this.SuspendLayout();
            // 
            // labelFileName
            // 
            this.labelFileName.AutoSize = true;
            this.labelFileName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFileName.Location = new System.Drawing.Point(3, 3);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(69, 13);
            this.labelFileName.TabIndex = 0;
            this.labelFileName.Text = "DisplayName";
            // 
            // pictureBoxState
            // 
            this.pictureBoxState.Image = global::Norlarel.Integrations.Common.Properties.Resources.ajax_loader;
            this.pictureBoxState.Location = new System.Drawing.Point(182, 0);
            this.pictureBoxState.Name = "pictureBoxState";
            this.pictureBoxState.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxState.TabIndex = 2;
            this.pictureBoxState.TabStop = false;
            // 
            // RebuildInfoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBoxState);
            this.Controls.Add(this.labelFileName);
            this.Name = "RebuildInfoControl";
            this.Size = new System.Drawing.Size(570, 20);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxState)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelFileName;
        private System.Windows.Forms.PictureBox pictureBoxState;
    }
}
