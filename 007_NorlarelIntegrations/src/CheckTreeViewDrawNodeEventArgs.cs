/*
 * Per-node drawing options handed to DrawNodeWithCheckBox handlers: the node, whether its checkbox
 * stays, its font style and an icon list. They default to a visible checkbox, regular font and no
 * icons.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Norlarel.Integrations
{
	public class CheckTreeViewDrawNodeEventArgs : EventArgs
	{
		public CheckTreeViewDrawNodeEventArgs(TreeNode node)
		{
			Node = node;
			ShowCheckBox = true;
			FontStyle = FontStyle.Regular;
		}

		public TreeNode Node { get; }

		public Boolean ShowCheckBox { get; set; }

		public IEnumerable<Image> Icons
		{
			get
			{
				return icons;
			}
		}

		public FontStyle FontStyle { get; set; }

		public void AddIcon(Image image)
		{
			icons.Add(image);
		}

		private List<Image> icons = new List<Image>();
	}
}
