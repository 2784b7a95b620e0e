namespace DwgPlugin.Net
{
	partial class Form1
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
			this.button1 = new System.Windows.Forms.Button();
			this.openDWGDialog = new System.Windows.Forms.OpenFileDialog();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.updateFileReferences = new System.Windows.Forms.Button();
			this.newFilename = new System.Windows.Forms.TextBox();
			this.oldFilename = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.References = new System.Windows.Forms.TreeView();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(12, 12);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(129, 23);
			this.button1.TabIndex = 0;
			this.button1.Text = "GetRelations";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.updateFileReferences);
			this.groupBox1.Controls.Add(this.newFilename);
			this.groupBox1.Controls.Add(this.oldFilename);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(12, 491);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(376, 129);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Update file references";
			// 
			// updateFileReferences
			// 
			this.updateFileReferences.Location = new System.Drawing.Point(295, 97);
			this.updateFileReferences.Name = "updateFileReferences";
			this.updateFileReferences.Size = new System.Drawing.Size(75, 23);
			this.updateFileReferences.TabIndex = 4;
			this.updateFileReferences.Text = "Update file references";
			this.updateFileReferences.UseVisualStyleBackColor = true;
			this.updateFileReferences.Click += new System.EventHandler(this.updateFileReferences_Click);
			// 
			// newFilename
			// 
			this.newFilename.Location = new System.Drawing.Point(9, 71);
			this.newFilename.Name = "newFilename";
			this.newFilename.Size = new System.Drawing.Size(361, 20);
			this.newFilename.TabIndex = 3;
			// 
			// oldFilename
			// 
			this.oldFilename.Location = new System.Drawing.Point(6, 32);
			this.oldFilename.Name = "oldFilename";
			this.oldFilename.Size = new System.Drawing.Size(364, 20);
			this.oldFilename.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 55);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(71, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = "New filename";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(65, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Old filename";
			// 
			// References
			// 
			this.References.Location = new System.Drawing.Point(12, 41);
			this.References.Name = "References";
			this.References.Size = new System.Drawing.Size(730, 444);
			this.References.TabIndex = 2;
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(754, 632);
			this.Controls.Add(this.References);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.button1);
			this.Name = "Form1";
			this.Text = "Form1";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.OpenFileDialog openDWGDialog;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button updateFileReferences;
		private System.Windows.Forms.TextBox newFilename;
		private System.Windows.Forms.TextBox oldFilename;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TreeView References;
	}
}
