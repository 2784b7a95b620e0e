/*
 * Node selector for checkout that marks nodes with Operation.Checkout in SessionData and clears
 * them back to None. A node is selectable only when it is copied out, no user holds it checked
 * out, and the server file allows the checkout call.
 */
using System;
using Norlarel.Client;
using Norlarel.Common;
using Norlarel.Compilations;

namespace Norlarel.Integrations.Compilations
{
    /// <summary>
    /// Compilation selector used to select documents for checkout.
    /// </summary>
    internal class CheckoutDocumentNodeSelector : INodeSelector<IDocumentInformation>
    {
        private readonly Operation _selectOperation;

        public CheckoutDocumentNodeSelector()
        {
            _selectOperation = Operation.Checkout;
        }

        public virtual bool IsSelected(ITreeNode<IDocumentInformation> node)
        {
            return node.Content.SessionData.Operation == _selectOperation;
        }

        public virtual bool IsSelectable(ITreeNode<IDocumentInformation> node)
        {            
            // The && chain short-circuits, so FileFromServer is read only for CopiedOut nodes. A
            // null or empty CheckedOutByUserName means no user holds the file.
            return (node.Content.SessionData.ServerStatus == ServerStatus.CopiedOut &&
                    String.IsNullOrEmpty(node.Content.SessionData.FileFromServer.CheckedOutByUserName) &&
                    node.Content.SessionData.FileFromServer.CanCallCheckout);
        }

        /// <summary>
        /// Does not test IsSelectable, and returns false when the mark is already present.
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
                node.Content.SessionData.Operation = Operation.None;
                return true;
            }

            return false;
        }
    }
}
