/*
 * Windows form for trying out the plugin by hand. ReadReferences opens a host application, reads a
 * drawing's references and disposes the application. It then rebuilds the tree view, placing each
 * reference under the node whose RowNumber equals its ParentRowNumber. The update button shows the
 * references before the change, then calls UpdateFileReferences with the two text boxes' values,
 * and shows them again afterwards, all on the same chosen file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Norlarel.DwgPlugin;

namespace DwgPlugin.Net
{
	public partial class Form1 : Form
	{
		public Form1()
		{
			InitializeComponent();
		}

		private void button1_Click(object sender, EventArgs e)
		{
			if (openDWGDialog.ShowDialog() == DialogResult.OK)
			{
				ReadReferences("References", openDWGDialog.FileName);
			}
		}

		private void ReadReferences(string caption, string sourceFile)
		{
			DWGPlugin genDoc = new DWGPlugin();
            TeighaX.IOdaHostApp app = genDoc.CreateApplication();
            Norlarel.DwgPlugin.Interface.INorlarelReferences references;
            try
            {
                references = genDoc.GetReferences(app, sourceFile);
            }
            finally
            {
                genDoc.DisposeApplication(app);
            }
            // The disposed application is not used again past this point.
            app = null;

			Text = caption;
			References.Nodes.Clear();
			List<TreeNode> allAddedNodes = new List<TreeNode>();

            for (int i = 0; i < references.Count; i++)
			{
                Norlarel.DwgPlugin.Interface.INorlarelReference reference = references.Get_Item(i);

                TreeNode treeNode;
				// RowNumber 0 marks the drawing itself, so it becomes a top-level node.
				if (reference.RowNumber == 0)
				{
					treeNode = References.Nodes.Add(string.Format("RowNumber: {0} ParentRowNumber: {1} Name: {2} Path: {3}", reference.RowNumber, reference.ParentRowNumber, reference.Name, reference.Path));
				}
				else
				{
					// Parents are looked up only among nodes already added, so each parent must
					// come before its children. Otherwise First throws InvalidOperationException.
					TreeNode parentTreeNode = allAddedNodes.First(c => ((Norlarel.DwgPlugin.Interface.INorlarelReference)c.Tag).RowNumber == reference.ParentRowNumber);
					treeNode = parentTreeNode.Nodes.Add(string.Format("RowNumber: {0} ParentRowNumber: {1} Name: {2} Path: {3}", reference.RowNumber, reference.ParentRowNumber, reference.Name, reference.Path));
				}

				// The tag keeps the reference so the parent lookup above can read its RowNumber.
				treeNode.Tag = reference;
				allAddedNodes.Add(treeNode);
			}

			References.ExpandAll();
		}

		private void updateFileReferences_Click(object sender, EventArgs e)
		{
			if (openDWGDialog.ShowDialog() == DialogResult.OK)
			{
				ReadReferences("References before updates", openDWGDialog.FileName);

				DWGPlugin genDoc = new DWGPlugin();
                TeighaX.IOdaHostApp app = genDoc.CreateApplication();
                try
                {
                    genDoc.UpdateFileReferences(app, openDWGDialog.FileName, oldFilename.Text, newFilename.Text);
                }
                finally
                {
                    genDoc.DisposeApplication(app);
                }
                app = null;

				// Re-reads the same file so the tree shows the result of the update.
				ReadReferences("References after updates", openDWGDialog.FileName);
			}
		}
	}
}
