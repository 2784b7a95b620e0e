using System;
using System.ComponentModel;
using System.Windows.Forms;
using Norlarel.Common.Resources;

namespace Norlarel.Integrations.Common
{
    partial class ExceptionMessageForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExceptionMessageForm));
            this.buttonToggleDetails = new System.Windows.Forms.Button();
            this.textBoxMessage = new System.Windows.Forms.TextBox();
            this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.linkLabelRepportError = new System.Windows.Forms.LinkLabel();
            this.textBoxDetails = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonToggleDetails
            // 
            this.buttonToggleDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonToggleDetails.Location = new System.Drawing.Point(362, 94);
            this.buttonToggleDetails.Name = "buttonToggleDetails";
            this.buttonToggleDetails.Size = new System.Drawing.Size(109, 23);
            this.buttonToggleDetails.TabIndex = 0;
            this.buttonToggleDetails.Text = "Details >>>";
            this.buttonToggleDetails.UseVisualStyleBackColor = true;
            this.buttonToggleDetails.Click += new System.EventHandler(this.buttonToggleDetails_Click);
            // 
            // textBoxMessage
            // 
            this.textBoxMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxMessage.Location = new System.Drawing.Point(58, 10);
            this.textBoxMessage.Multiline = true;
            this.textBoxMessage.Name = "textBoxMessage";
            this.textBoxMessage.ReadOnly = true;
            this.textBoxMessage.Size = new System.Drawing.Size(523, 69);
            this.textBoxMessage.TabIndex = 1;
            // 
            // pictureBoxIcon
            // 
            this.pictureBoxIcon.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxIcon.Name = "pictureBoxIcon";
            this.pictureBoxIcon.Size = new System.Drawing.Size(40, 40);
            this.pictureBoxIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxIcon.TabIndex = 3;
            this.pictureBoxIcon.TabStop = false;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(477, 94);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(104, 23);
            this.buttonOk.TabIndex = 5;
            this.buttonOk.Text = "&Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // linkLabelRepportError
            // 
            this.linkLabelRepportError.AutoSize = true;
            this.linkLabelRepportError.Location = new System.Drawing.Point(12, 99);
            this.linkLabelRepportError.Name = "linkLabelRepportError";
            this.linkLabelRepportError.Size = new System.Drawing.Size(74, 13);
            this.linkLabelRepportError.TabIndex = 6;
            this.linkLabelRepportError.TabStop = true;
            this.linkLabelRepportError.Text = "Report as bug";
            this.linkLabelRepportError.Visible = false;
            this.linkLabelRepportError.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelRepportError_LinkClicked);
            // 
            // textBoxDetails
            // 
            this.textBoxDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDetails.Location = new System.Drawing.Point(12, 123);
            this.textBoxDetails.Multiline = true;
            this.textBoxDetails.Name = "textBoxDetails";
            this.textBoxDetails.ReadOnly = true;
            this.textBoxDetails.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxDetails.Size = new System.Drawing.Size(569, 327);
            this.textBoxDetails.TabIndex = 2;
            this.textBoxDetails.Visible = false;
            // 
            // ExceptionMessageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(593, 462);
            this.Controls.Add(this.linkLabelRepportError);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.pictureBoxIcon);
            this.Controls.Add(this.textBoxDetails);
            this.Controls.Add(this.textBoxMessage);
            this.Controls.Add(this.buttonToggleDetails);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(609, 163);
            this.Name = "ExceptionMessageForm";
            this.Text = "ExceptionMessageForm";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button buttonToggleDetails;
        private System.Windows.Forms.TextBox textBoxMessage;
        private System.Windows.Forms.PictureBox pictureBoxIcon;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.LinkLabel linkLabelRepportError;
        private System.Windows.Forms.TextBox textBoxDetails;
    }
}
