/*
 * Two node selectors for fetching server versions. Both mark nodes through SessionData.Operation:
 * the base writes GetLatestVersion, and the subclass overwrites the protected field with
 * GetSpecificVersion after the base constructor has run. SelectNode calls the virtual
 * IsSelectable, so the subclass's stricter test also guards selection.
 */
using System.Linq;
using Norlarel.Client;
using Norlarel.Common;
using Norlarel.Compilations;

namespace Norlarel.Integrations.Compilations
{
    /// <summary>
    /// Compilation selector used to select documents to for latest version.
    /// </summary>
    internal class GetLatestVersionDocumentNodeSelector : INodeSelector<IDocumentInformation>
    {
        protected Operation _selectOperation;

        public GetLatestVersionDocumentNodeSelector()
        {
            _selectOperation = Operation.GetLatestVersion;
        }

        public bool IsSelected(ITreeNode<IDocumentInformation> node)
        {
            return node.Content.SessionData.Operation == _selectOperation;
        }

        public virtual bool IsSelectable(ITreeNode<IDocumentInformation> node)
        {
            // Copied-out nodes qualify when the server file allows the call or is marked outdated.
            // Checked-out nodes never qualify.
            var data = node.Content.SessionData;

            // Select documents that can call get latest version
            return (data.ServerStatus == ServerStatus.CopiedOut &&
                    (data.FileFromServer.CanCallGetLatestVersion || data.FileFromServer.IsOutDated));
        }

        public bool SelectNode(ITreeNode<IDocumentInformation> node)
        {
            // Unlike the other selectors here, selection is refused for unselectable nodes, as
            // well as for nodes that are already marked.
            if (!IsSelectable(node))
            {
                return false;
            }

            if (IsSelected(node))
            {
                return false;
            }

            node.Content.SessionData.Operation = _selectOperation;
            return true;
        }

        public bool DeselectNode(ITreeNode<IDocumentInformation> node)
        {
            if (IsSelected(node))
            {
                node.Content.SessionData.Operation = Operation.None;
                return true;
            }

            return false;
        }
    }

    internal class GetSpecificVersionDocumentNodeSelector : GetLatestVersionDocumentNodeSelector
    {
        public GetSpecificVersionDocumentNodeSelector()
        {
            _selectOperation = Operation.GetSpecificVersion;
        }

        private bool SafeCheckCanGetSpecificVersion(ITreeNode<IDocumentInformation> node)
        {
            var data = node.Content.SessionData;

            // A node qualifies when it is copied out, is not at its latest version, has a later
            // specific version available, and is not a template.
            return (data.ServerStatus == ServerStatus.CopiedOut &&
                    data.FileFromServer.IsLatestVersion == false &&
                    data.FileFromServer.LaterSpecificVersionExists &&
                    node.Content.DocumentType == TemplateDocumentType.NonTemplate);
        }

        public override bool IsSelectable(ITreeNode<IDocumentInformation> node)
        {
            if (!SafeCheckCanGetSpecificVersion(node))
            {
                return false;
            }

            // Only the topmost qualifying node of a chain is selectable. For example, if assembly
            // A and its part P both qualify, P is rejected because A qualifies, while A stays
            // selectable.
            if (node.AncestorsSafe.Any(a => SafeCheckCanGetSpecificVersion(a)))
            {
                return false;
            }

            return true;
        }
    }
}
