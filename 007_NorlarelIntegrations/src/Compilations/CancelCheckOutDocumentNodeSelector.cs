/*
 * Node selector for cancel checkout that keeps its choice in each node's SessionData.Operation.
 * Selecting writes CancelCheckout and deselecting writes None. Only checked-out nodes are
 * selectable, but SelectNode does not check that, so callers must test IsSelectable first.
 */
using Norlarel.Client;
using Norlarel.Common;
using Norlarel.Compilations;

namespace Norlarel.Integrations.Compilations
{
    internal class CancelCheckOutDocumentNodeSelector : INodeSelector<IDocumentInformation>
    {
        private readonly Operation _selectOperation;


        public CancelCheckOutDocumentNodeSelector()
        {
            _selectOperation = Operation.CancelCheckout;
        }

        #region INodeSelector<IDocumentInformation> Members

        public virtual bool IsSelected(ITreeNode<IDocumentInformation> node)
        {
            return node.Content.SessionData.Operation == _selectOperation;
        }

        public virtual bool IsSelectable(ITreeNode<IDocumentInformation> node)
        {
            return node.Content.SessionData.ServerStatus == ServerStatus.CheckedOut;
        }

        /// <summary>
        /// Returns false for a node that is already marked, and true when the mark is written.
        /// </summary>
        public virtual bool SelectNode(ITreeNode<IDocumentInformation> node)
        {
            if (IsSelected(node))
            {
                return false;
            }

            node.Content.SessionData.Operation = _selectOperation;
            return true;
        }

        /// <summary>
        /// Resets only this selector's own mark, leaving marks for other operations untouched.
        /// </summary>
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
