/*
 * Node selector for importing a new version that marks nodes with Operation.GetInformation. The
 * copy-structure selectors also write that value, so IsSelected treats their marks as its own.
 */
using Norlarel.Common;
using Norlarel.Compilations;

namespace Norlarel.Integrations.Compilations
{
    /// <summary>
    /// Compilation selector used to select documents to checkin to import new version.
    /// </summary>
    internal class ImportNewVersionNodeSelector : INodeSelector<IDocumentInformation>
    {
        private readonly Operation _selectOperation;

        public ImportNewVersionNodeSelector()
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
            // Every node is selectable, whatever its status, template type or position in the
            // tree.
            return true;
        }

        /// <summary>
        /// Returns false only when the mark is already there; otherwise it writes the mark and
        /// returns true.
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

        public virtual bool DeselectNode(ITreeNode<IDocumentInformation> node)
        {
            if (IsSelected(node))
            {
                // Resetting to None also clears a GetInformation mark set by another selector.
                node.Content.SessionData.Operation = Operation.None;
                return true;
            }

            return false;
        }

        #endregion
    }
}
