/*
 * Node selector for related documents in copy structure. It marks nodes with
 * Operation.GetInformation and accepts exactly the statuses that CopyStructureNodeSelector's first
 * test rejects.
 */
using Norlarel.Client;
using Norlarel.Common;
using Norlarel.Compilations;

namespace Norlarel.Integrations.Compilations
{
    /// <summary>
    /// Compilation selector used to select documents to copy structure of for minus root document.
    /// </summary>
    internal class CopyStructureRelatedNodeSelector : INodeSelector<IDocumentInformation>
    {
        private readonly Operation _selectOperation;

        public CopyStructureRelatedNodeSelector()
        {
            _selectOperation = Operation.GetInformation;
        }

        #region INodeSelector<IDocumentInformation> Members

        public virtual bool IsSelected(ITreeNode<IDocumentInformation> node)
        {
            return node.Content.SessionData.Operation == _selectOperation;
        }

        public virtual bool IsSelectable(ITreeNode<IDocumentInformation> node)
        {
            // Any status except CheckedOut and CopiedOut qualifies. For example, a checked-out
            // node returns false here, although it may pass CopyStructureNodeSelector. No template
            // or library checks apply.
            return ((node.Content.SessionData.ServerStatus != ServerStatus.CheckedOut) &&
                    (node.Content.SessionData.ServerStatus != ServerStatus.CopiedOut));
        }

        public virtual bool SelectNode(ITreeNode<IDocumentInformation> node)
        {
            if (IsSelected(node))
            {
                return false;
            }

            // Returns false if the node already carries GetInformation, including a mark set by
            // another selector that uses that value.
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
