/*
 * Records which tree-view nodes display each compilation node, so a change to one model node can
 * be pushed to every UI node that shows it. Clear drops every entry so the mapping can be rebuilt
 * along with the tree.
 */
using System;
using System.Collections.Generic;
using Norlarel.Compilations;
using Norlarel.Integrations.Common.Properties;
using System.Windows.Forms;
using Norlarel.Client;
using Norlarel.Common;

namespace Norlarel.Integrations
{
    public class CompilationNodeToUIMapping<TNodeType>
    {
        private readonly Dictionary<ITreeNode<TNodeType>, List<TreeNode>> mapping = new Dictionary<ITreeNode<TNodeType>, List<TreeNode>>();

        public void Clear()
        {
            mapping.Clear();
        }

        /// <summary>
        /// Throws KeyNotFoundException for a node that was never passed to Add.
        /// </summary>
        public IEnumerable<TreeNode> GetCorrespondingUINodes(ITreeNode<TNodeType> node)
        {
            return mapping[node];
        }

        public void Add(ITreeNode<TNodeType> node, TreeNode treeNode)
        {
            List<TreeNode> treeNodes;
            if (!mapping.TryGetValue(node, out treeNodes))
            {
                treeNodes = new List<TreeNode>();
                mapping[node] = treeNodes;
            }

            // The same UI node is skipped if it was already added, so each list holds distinct
            // entries.
            if (treeNodes.IndexOf(treeNode) < 0)
            {
                treeNodes.Add(treeNode);
            }
        }
    }
}
