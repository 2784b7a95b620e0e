using System;
using System.Drawing;
using System.Windows.Forms;
using Norlarel.Integrations.Common;

namespace Norlarel.Integrations.Common
{
    partial class LogOnForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogOnForm));
            this.panelLoginControls = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonLogOn = new System.Windows.Forms.Button();
            this.comboBoxSystems = new System.Windows.Forms.ComboBox();
            this.textBoxPassword = new SecureStringTextBox.SSTextBox();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.labelVersion = new TransparentLabel();
            this.labelPassword = new TransparentLabel();
            this.labelUserName = new TransparentLabel();
            this.labelSystem = new TransparentLabel();
            this.panelLoginControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLoginControls
            // 
            this.panelLoginControls.BackColor = System.Drawing.Color.Transparent;
            this.panelLoginControls.Controls.Add(this.labelVersion);
            this.panelLoginControls.Controls.Add(this.buttonCancel);
            this.panelLoginControls.Controls.Add(this.buttonLogOn);
            this.panelLoginControls.Controls.Add(this.labelPassword);
            this.panelLoginControls.Controls.Add(this.labelUserName);
            this.panelLoginControls.Controls.Add(this.labelSystem);
            this.panelLoginControls.Controls.Add(this.comboBoxSystems);
            this.panelLoginControls.Controls.Add(this.textBoxPassword);
            this.panelLoginControls.Controls.Add(this.textBoxUserName);
            this.panelLoginControls.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelLoginControls.Location = new System.Drawing.Point(0, 63);
            this.panelLoginControls.Name = "panelLoginControls";
            this.panelLoginControls.Size = new System.Drawing.Size(314, 198);
            this.panelLoginControls.TabIndex = 0;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.BackColor = System.Drawing.SystemColors.Control;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(176, 144);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(116, 26);
            this.buttonCancel.TabIndex = 14;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            // 
            // buttonLogOn
            // 
            this.buttonLogOn.BackColor = System.Drawing.SystemColors.Control;
            this.buttonLogOn.Location = new System.Drawing.Point(29, 144);
            this.buttonLogOn.Name = "buttonLogOn";
            this.buttonLogOn.Size = new System.Drawing.Size(116, 26);
            this.buttonLogOn.TabIndex = 13;
            this.buttonLogOn.Text = "Log On";
            this.buttonLogOn.UseVisualStyleBackColor = false;
            this.buttonLogOn.Click += new System.EventHandler(this.buttonLogOn_Click);
            // 
            // comboBoxSystems
            // 
            this.comboBoxSystems.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxSystems.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSystems.FormattingEnabled = true;
            this.comboBoxSystems.Location = new System.Drawing.Point(112, 53);
            this.comboBoxSystems.Name = "comboBoxSystems";
            this.comboBoxSystems.Size = new System.Drawing.Size(180, 21);
            this.comboBoxSystems.TabIndex = 9;
            this.comboBoxSystems.SelectedIndexChanged += new System.EventHandler(this.ComboBoxSystems_SelectedIndexChanged);
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPassword.Location = new System.Drawing.Point(112, 106);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(180, 20);
            this.textBoxPassword.TabIndex = 11;
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxUserName.Location = new System.Drawing.Point(112, 80);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(180, 20);
            this.textBoxUserName.TabIndex = 10;
            // 
            // labelVersion
            // 
            this.labelVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelVersion.ForeColor = System.Drawing.Color.White;
            this.labelVersion.Location = new System.Drawing.Point(228, 176);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelVersion.Size = new System.Drawing.Size(74, 18);
            this.labelVersion.TabIndex = 18;
            this.labelVersion.TabStop = false;
            this.labelVersion.Text = "11.22.33.44";
            this.labelVersion.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelPassword
            // 
            this.labelPassword.ForeColor = System.Drawing.Color.White;
            this.labelPassword.Location = new System.Drawing.Point(29, 108);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(77, 20);
            this.labelPassword.TabIndex = 16;
            this.labelPassword.TabStop = false;
            this.labelPassword.Text = "Password";
            this.labelPassword.TextAlign = ContentAlignment.TopLeft;
            // 
            // labelUserName
            // 
            this.labelUserName.ForeColor = System.Drawing.Color.White;
            this.labelUserName.Location = new System.Drawing.Point(29, 82);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(77, 20);
            this.labelUserName.TabIndex = 15;
            this.labelUserName.TabStop = false;
            this.labelUserName.Text = "Username";
            this.labelUserName.TextAlign = ContentAlignment.TopLeft;
            // 
            // labelSystem
            // 
            this.labelSystem.ForeColor = System.Drawing.Color.White;
            this.labelSystem.Location = new System.Drawing.Point(29, 56);
            this.labelSystem.Name = "labelSystem";
            this.labelSystem.Size = new System.Drawing.Size(77, 21);
            this.labelSystem.TabIndex = 12;
            this.labelSystem.TabStop = false;
            this.labelSystem.Text = "System";
            this.labelSystem.TextAlign = ContentAlignment.TopLeft;
            // 
            // LogOnForm
            // 
            this.AcceptButton = this.buttonLogOn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(11)))), ((int)(((byte)(82)))));
            this.ClientSize = new System.Drawing.Size(314, 261);
            this.Controls.Add(this.panelLoginControls);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LogOnForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Log On to norlarel";
            this.panelLoginControls.ResumeLayout(false);
            this.panelLoginControls.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panelLoginControls;
        private TransparentLabel labelVersion;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonLogOn;
        private TransparentLabel labelPassword;
        private TransparentLabel labelUserName;
        private TransparentLabel labelSystem;
        private System.Windows.Forms.ComboBox comboBoxSystems;
        private SecureStringTextBox.SSTextBox textBoxPassword;
        private System.Windows.Forms.TextBox textBoxUserName;
    }
}
