using Norlarel.Client;
using Norlarel.Common;
using Norlarel.Compilations;

namespace Norlarel.Integrations.Compilations
{
    /// <summary>
    /// Compilation selector used to select documents to update links for.
    /// </summary>
    internal class UpdateLinksNodeSelector : PropertiesNodeSelector
    {
        #region INodeSelector<IDocumentInformation> Members

        /// <summary>
        /// Narrows the properties rule to checked-out documents, since links can only be changed in
        /// editable files; nodes are still marked Properties.
        /// </summary>
        public override bool IsSelectable(ITreeNode<IDocumentInformation> node)
        {
            return (node.Content.SessionData.ServerStatus == ServerStatus.CheckedOut);
        }

        #endregion
    }
}
