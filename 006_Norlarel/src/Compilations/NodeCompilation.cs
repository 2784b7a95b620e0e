/*
 * Base class for a compilation of tree nodes that keeps two separate lists: AllNodes, filled by
 * AddNode with duplicates allowed, and TopNodes, filled by AddTopNode without duplicates.
 * ActiveNode is either null or one of TopNodes, and subclasses supply GetDuplicatedNodes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Norlarel.Compilations
{
	[DebuggerDisplay("{AllNodes.Count} documents (Top: {ChildNames})")]
	public abstract class NodeCompilation<TKeyType, TNodeContentType> : INodeCompilation<TKeyType, TNodeContentType>
	{
		protected NodeCompilation()
		{
			_topNodes = new List<ITreeNode<TNodeContentType>>();
			AllNodes = new List<ITreeNode<TNodeContentType>>();
		}

		public ITreeNode<TNodeContentType> ActiveNode
		{
			get
			{
				return _activeNode;
			}

			set
			{
				if (_activeNode == value)
				{
					return;
				}

				// Membership in TopNodes is checked only when the node is set; removing it from
				// TopNodes later leaves it active.
				if (value != null && !IsTopNode(value))
				{
					throw new ArgumentException("Active node must exist in TopNodes");
				}


				_activeNode = value;
			}
		}

		[DebuggerDisplay("{TopNodes.Count} TopNodes: {ChildNames}")]
		public ICollection<ITreeNode<TNodeContentType>> TopNodes
		{
			[DebuggerHidden]
			get
			{
				return _topNodes;
			}
		}

		private string ChildNames
		{
			get
			{
				// Feeds the DebuggerDisplay strings with the top node names joined by commas.
				return string.Join(", ", TreeNode<TNodeContentType>.GetNodeNames(TopNodes).ToArray());
			}
		}

		public ICollection<ITreeNode<TNodeContentType>> AllNodes
		{
			get;
			private set;
		}

		[DebuggerHidden]
		public void ForEach(Action<ITreeNode<TNodeContentType>> action)
		{
			if (action == null)
			{
				throw new ArgumentException("parameter 'action' cannot be null");
			}

			foreach (var node in AllNodes)
			{
				action(node);
			}
		}

		[DebuggerHidden]
		public void ForEach(Action<TNodeContentType> action)
		{
			if (action == null)
			{
				throw new ArgumentException("parameter 'action' cannot be null");
			}

			foreach (var node in AllNodes)
			{
				action(node.Content);
			}
		}

		public void AddNode(TKeyType key, ITreeNode<TNodeContentType> node)
		{
			AllNodes.Add(node);
		}

		/// <summary>
		/// A node added here is not put in AllNodes, so ForEach visits it only if AddNode was also
		/// called.
		/// </summary>
		public void AddTopNode(TKeyType key, ITreeNode<TNodeContentType> node)
		{
			if (IsTopNode(node))
			{
				return;
			}

			TopNodes.Add(node);
		}

		public bool IsTopNode(ITreeNode<TNodeContentType> node)
		{
			return _topNodes.Contains(node);
		}

		private ITreeNode<TNodeContentType> _activeNode;
		private List<ITreeNode<TNodeContentType>> _topNodes;

		public abstract IEnumerable<ITreeNode<TNodeContentType>> GetDuplicatedNodes(ITreeNode<TNodeContentType> node);
	}
}
