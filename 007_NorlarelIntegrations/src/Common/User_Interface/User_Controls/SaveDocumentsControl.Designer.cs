namespace Norlarel.Integrations.Common.User_Interface.User_Controls
{
    partial class SaveDocumentsControl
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
            this.groupBoxSaveDocs = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelSaveQuestion = new System.Windows.Forms.Label();
            this.checkedListBoxSave = new System.Windows.Forms.CheckedListBox();
            this.groupBoxSaveDocs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxSaveDocs
            // 
            this.groupBoxSaveDocs.Controls.Add(this.pictureBox1);
            this.groupBoxSaveDocs.Controls.Add(this.labelSaveQuestion);
            this.groupBoxSaveDocs.Controls.Add(this.checkedListBoxSave);
            this.groupBoxSaveDocs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxSaveDocs.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxSaveDocs.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.groupBoxSaveDocs.Location = new System.Drawing.Point(0, 0);
            this.groupBoxSaveDocs.Name = "groupBoxSaveDocs";
            this.groupBoxSaveDocs.Padding = new System.Windows.Forms.Padding(20, 5, 0, 5);
            this.groupBoxSaveDocs.Size = new System.Drawing.Size(731, 405);
            this.groupBoxSaveDocs.TabIndex = 9;
            this.groupBoxSaveDocs.TabStop = false;
            this.groupBoxSaveDocs.Text = "Save documents";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Norlarel.Integrations.Common.Properties.Resources.warning;
            this.pictureBox1.Location = new System.Drawing.Point(11, 30);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(35, 35);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // labelSaveQuestion
            // 
            this.labelSaveQuestion.AutoSize = true;
            this.labelSaveQuestion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSaveQuestion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelSaveQuestion.Location = new System.Drawing.Point(52, 30);
            this.labelSaveQuestion.Name = "labelSaveQuestion";
            this.labelSaveQuestion.Size = new System.Drawing.Size(74, 13);
            this.labelSaveQuestion.TabIndex = 2;
            this.labelSaveQuestion.Text = "SaveQuestion";
            // 
            // checkedListBoxSave
            // 
            this.checkedListBoxSave.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.checkedListBoxSave.CheckOnClick = true;
            this.checkedListBoxSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkedListBoxSave.FormattingEnabled = true;
            this.checkedListBoxSave.Location = new System.Drawing.Point(55, 76);
            this.checkedListBoxSave.Margin = new System.Windows.Forms.Padding(0);
            this.checkedListBoxSave.Name = "checkedListBoxSave";
            this.checkedListBoxSave.Size = new System.Drawing.Size(543, 60);
            this.checkedListBoxSave.TabIndex = 1;
            // 
            // SaveDocumentsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.groupBoxSaveDocs);
            this.Name = "SaveDocumentsControl";
            this.Size = new System.Drawing.Size(731, 405);
            this.groupBoxSaveDocs.ResumeLayout(false);
            this.groupBoxSaveDocs.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxSaveDocs;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labelSaveQuestion;
        private System.Windows.Forms.CheckedListBox checkedListBoxSave;
    }
}
