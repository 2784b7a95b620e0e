/*
 * Node selector for replace that marks nodes with Operation.Replace and clears them back to None.
 * The only selection rule is the node's position: any node with a parent qualifies, whatever its
 * server status.
 */
using Norlarel.Common;
using Norlarel.Compilations;

namespace Norlarel.Integrations.Compilations
{
    /// <summary>
    /// Compilation selector used to select documents to replace.
    /// </summary>
    internal class ReplaceDocumentNodeSelector : INodeSelector<IDocumentInformation>
    {
        private readonly Operation _selectOperation;

        public ReplaceDocumentNodeSelector()
        {
            _selectOperation = Operation.Replace;
        }

        #region INodeSelector<IDocumentInformation> Members

        public virtual bool IsSelected(ITreeNode<IDocumentInformation> node)
        {
            return node.Content.SessionData.Operation == _selectOperation;
        }

        public virtual bool IsSelectable(ITreeNode<IDocumentInformation> node)
        {
            // A root has ParentCount 0 and cannot be replaced, while a node under one parent has
            // ParentCount 1 and can be.
            return (node.ParentCount > 0);
        }

        public virtual bool SelectNode(ITreeNode<IDocumentInformation> node)
        {
            // Nodes that are already marked give false, and SelectNode does not test IsSelectable.
            if (IsSelected(node))
            {
                return false;
            }

            node.Content.SessionData.Operation = _selectOperation;
            return true;
        }

        public virtual bool DeselectNode(ITreeNode<IDocumentInformation> node)
        {
            if (IsSelected(node))
            {
                node.Content.SessionData.Operation = Operation.None;
                return true;
            }

            return false;
        }

        #endregion
    }
}
