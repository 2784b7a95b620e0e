/*
 * Node selector for check-in that records selection in SessionData.Operation. It writes Checkin or
 * CheckinKeepCheckedOut, depending on the keep-checked-out flag. Unregistered and checked-out
 * nodes are selectable, but SelectNode writes the mark without testing that.
 */
using Norlarel.Client;
using Norlarel.Common;
using Norlarel.Compilations;

namespace Norlarel.Integrations.Compilations
{
    /// <summary>
    /// Compilation selector used to select documents to checkin.
    /// </summary>
    internal class CheckInDocumentNodeSelector : INodeSelector<IDocumentInformation>
    {
        private Operation _selectOperation;

        public CheckInDocumentNodeSelector(bool keepCheckedOut)
        {
            _selectOperation = keepCheckedOut ?
                Operation.CheckinKeepCheckedOut :
                Operation.Checkin;
        }

        public bool KeepCheckedOut
        {
            get { return _selectOperation == Operation.CheckinKeepCheckedOut; }
            // Changing the flag does not rewrite nodes that are already marked. After a switch,
            // IsSelected no longer matches them, and DeselectNode leaves them as they are.
            set { _selectOperation = value ? Operation.CheckinKeepCheckedOut : Operation.Checkin; }
        }

        #region INodeSelector<IDocumentInformation> Members

        public virtual bool IsSelected(ITreeNode<IDocumentInformation> node)
        {
            return node.Content.SessionData.Operation == _selectOperation;
        }

        public virtual bool IsSelectable(ITreeNode<IDocumentInformation> node)
        {
            // Any other status, such as CopiedOut, makes the node unselectable.
            return (node.Content.SessionData.ServerStatus == ServerStatus.Unregistered) ||
                   (node.Content.SessionData.ServerStatus == ServerStatus.CheckedOut);
        }

        public virtual bool SelectNode(ITreeNode<IDocumentInformation> node)
        {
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
                // Writing None clears the mark. A node marked with the other check-in variant is
                // left alone.
                node.Content.SessionData.Operation = Operation.None;
                return true;
            }

            return false;
        }

        #endregion
    }
}
