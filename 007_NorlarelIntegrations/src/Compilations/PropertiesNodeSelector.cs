/*
 * Node selector for the properties dialog. Selection is kept as Operation.Properties in each
 * node's SessionData and cleared back to None. Its members are virtual, and
 * UpdateLinksNodeSelector narrows IsSelectable to checked-out nodes.
 */
using Norlarel.Client;
using Norlarel.Common;
using Norlarel.Compilations;

namespace Norlarel.Integrations.Compilations
{
    /// <summary>
    /// Compilation selector used to select documents to properties for.
    /// </summary>
    internal class PropertiesNodeSelector : INodeSelector<IDocumentInformation>
    {
        private readonly Operation _selectOperation;

        public PropertiesNodeSelector()
        {
            _selectOperation = Operation.Properties;
        }

        #region INodeSelector<IDocumentInformation> Members

        public virtual bool IsSelected(ITreeNode<IDocumentInformation> node)
        {
            return node.Content.SessionData.Operation == _selectOperation;
        }

        public virtual bool IsSelectable(ITreeNode<IDocumentInformation> node)
        {
            // Checked-out and copied-out nodes qualify; other statuses do not.
            return (node.Content.SessionData.ServerStatus == ServerStatus.CheckedOut ||
                    node.Content.SessionData.ServerStatus == ServerStatus.CopiedOut);
        }

        /// <summary>
        /// Writes the mark without testing IsSelectable, so a subclass's narrower test applies only
        /// where callers check it.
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
            // Returns true only when a Properties mark was removed.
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
