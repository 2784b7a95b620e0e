/*
 * Node selector for copy structure that marks nodes with Operation.GetInformation.
 * ImportNewVersionNodeSelector and CopyStructureRelatedNodeSelector write the same value, so
 * IsSelected cannot tell their marks apart.
 */
using System.Linq;
using Norlarel.Client;
using Norlarel.Common;
using Norlarel.Compilations;

namespace Norlarel.Integrations.Compilations
{
    /// <summary>
    /// Compilation selector used to select documents to copy structure of.
    /// </summary>
    internal class CopyStructureNodeSelector : INodeSelector<IDocumentInformation>
    {
        private readonly Operation _selectOperation;

        public CopyStructureNodeSelector()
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
            // Only checked-out or copied-out nodes pass this first test; every other status
            // returns false.
            if ((node.Content.SessionData.ServerStatus == ServerStatus.CheckedOut) ||
                (node.Content.SessionData.ServerStatus == ServerStatus.CopiedOut))
            {
                // The node must be a plain, non-library document, and no node in AncestorsSafe may
                // be a template of any kind. For example, a non-template part under a
                // template-instance assembly is rejected even when it is checked out.
                return ((node.Content.IsLibraryComponent == false) &&
                        (node.Content.DocumentType == TemplateDocumentType.NonTemplate) &&
                        (node.AncestorsSafe.Any(a => (a.Content.DocumentType != TemplateDocumentType.NonTemplate)) == false));
            }

            return false;
        }

        public virtual bool SelectNode(ITreeNode<IDocumentInformation> node)
        {
            if (IsSelected(node))
            {
                return false;
            }

            // SelectNode writes the mark without testing IsSelectable.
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
