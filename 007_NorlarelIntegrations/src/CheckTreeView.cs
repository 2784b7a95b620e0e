/*
 * Tree view with checkboxes that lets a subscriber restyle each node as it is drawn. On each
 * owner-draw pass it raises DrawNodeWithCheckBox. It then paints the node text in the chosen font
 * style, places the supplied 16-pixel icons to the right of the text, and removes the node's
 * checkbox through a native set-item message when asked. Nothing is raised unless the owner sets
 * an owner-draw DrawMode and subscribes to the event. Left-button double-clicks are consumed
 * before the native control sees them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Norlarel.Integrations
{
	public class CheckTreeView : TreeView
	{
		/// <summary>
		/// HideSelection = false keeps the selected node visible as selected even when the control
		/// loses focus.
		/// </summary>
		public CheckTreeView()
		{
			HideSelection = false;

			CheckBoxes = true;

			InitializeComponent();

			DrawNode += CheckTreeView_DrawNode;
		}

		/// <summary>
		/// Raised once per drawn node; handlers set font style, icons and checkbox visibility on
		/// the arguments, which the draw handler reads back afterwards.
		/// </summary>
		public event EventHandler<CheckTreeViewDrawNodeEventArgs> DrawNodeWithCheckBox;

		#region event handlers
		private void CheckTreeView_DrawNode(Object sender, DrawTreeNodeEventArgs e)
		{
			// Without a subscriber the handler returns before painting anything or touching the
			// checkbox.
			if (DrawNodeWithCheckBox == null)
			{
				return;
			}

			var eventArgs = new CheckTreeViewDrawNodeEventArgs(e.Node);
			DrawNodeWithCheckBox(this, eventArgs);

			// Text and icons are painted only for bounds starting at x >= 0; the checkbox step
			// below runs either way.
			if (e.Bounds.Left >= 0)
			{
				using (var stringFormat = new StringFormat() { LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Near, FormatFlags = StringFormatFlags.NoWrap })
				using (Font font = new Font(Font, eventArgs.FontStyle))
				using (var brush = new SolidBrush(e.Node.IsSelected && e.Node.TreeView.Focused
					? SystemColors.HighlightText
					: ForeColor))
				{
					e.Graphics.DrawString(e.Node.Text,
										  font,
										  brush,
										  new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width + 5, e.Bounds.Height),
										  stringFormat);
				}

				// Icons sit 5 px right of the node bounds and 17 px apart, vertically centred:
				// with a 24 px row each is drawn at Top + (24 - 16) / 2 = Top + 4, and the third
				// one starts at Right + 5 + 2 * 17 = Right + 39.
				var icons = eventArgs.Icons.ToArray();
				for (Int32 i = 0; i < icons.Length; i++)
				{
					var image = icons[i];
					e.Graphics.DrawImage(image, new Rectangle(e.Bounds.Right + 5 + i * 17, e.Bounds.Top + (e.Bounds.Height - 16) / 2, 16, 16));
				}
			}

			if (!eventArgs.ShowCheckBox)
			{
				HideCheckBox(e.Node);
			}
		}
		#endregion

		#region native functions

		[DllImport("user32.dll")]
		private static extern IntPtr SendMessage(IntPtr window, UInt32 message, IntPtr wordParameter, IntPtr longParameter);

		private const int TVIF_STATE = 0x8;
		private const int TVIS_STATEIMAGEMASK = 0xF000;
		private const int TV_FIRST = 0x1100;
		/// <summary>
		/// Set-item message used by HideCheckBox; with the TVIF_STATE mask only the state bits
		/// selected by StateMask are written.
		/// </summary>
		private const int TVM_SETITEM = (TV_FIRST + 63);

		/// <summary>
		/// Field order mirrors the native tree-view item structure, so the sequential layout must
		/// be kept for the marshalled copy to line up.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		private struct TVITEM
		{
			public Int32 Mask;
			public IntPtr ItemHandle;
			public Int32 State;
			public Int32 StateMask;
			[MarshalAs(UnmanagedType.LPTStr)]
			public String Text;
			public Int32 TextMax;
			public Int32 ImageListIndex;
			public Int32 SelectedImageIndex;
			public Int32 ChildItems;
			public IntPtr Parameter;
		}

		#endregion

		#region methods
		protected override void WndProc(ref Message m)
		{
			const Int32 WM_LBUTTONDBLCLK = 0x203;

			// Double-clicks are marked handled and never reach base.WndProc, so the native control
			// does not act on them.
			if (m.Msg == WM_LBUTTONDBLCLK)
			{
				m.Result = IntPtr.Zero;

				return;
			}
			
			base.WndProc(ref m);
		}
		#endregion

		/// <summary>
		/// Sets the node's state-image index to 0, which removes its checkbox image; it needs the
		/// node's and the control's window handles, and the draw handler calls it again on every
		/// draw where ShowCheckBox is false.
		/// </summary>
		public void HideCheckBox(TreeNode node)
		{
			var tvi = new TVITEM
			{
				ItemHandle = node.Handle,
				Mask = TVIF_STATE,
				StateMask = TVIS_STATEIMAGEMASK,
				State = 0
			};

			// The structure is copied into unmanaged memory for the message, and the finally block
			// frees that memory even if sending throws.
			var pTvi = Marshal.AllocHGlobal(Marshal.SizeOf(tvi));

			if (pTvi == IntPtr.Zero)
			{
				return;
			}

			try
			{
				Marshal.StructureToPtr(tvi, pTvi, false);
				SendMessage(Handle, TVM_SETITEM, IntPtr.Zero, pTvi);
			}
			finally
			{
				Marshal.FreeHGlobal(pTvi);
			}
		}

		protected override void Dispose(Boolean disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region generated code
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion generated code

		private IContainer components;
	}
}
