/*
 * Contract for a store of document tree nodes, looked up by file name or by server identifier.
 */
using Norlarel.Client;
using Norlarel.Compilations;
using System.Collections.Generic;

namespace Norlarel.Integrations.Common
{
    public interface IDocumentInformationCollection
    {
        bool Exists(IDocumentInformation documentInformation);
        bool Exists(string filename);

        ITreeNode<IDocumentInformation> Get(string filename);

        /// <summary>
        /// Add takes the file name key explicitly, separate from the node it stores.
        /// </summary>
        void Add(string filename, ITreeNode<IDocumentInformation> document);
        IEnumerable<ITreeNode<IDocumentInformation>> GetDocuments();
        int Count { get; }
        /// <summary>
        /// ForEach hands the callback the document information, not the tree node that wraps it.
        /// </summary>
        void ForEach(System.Action<IDocumentInformation> action);
        ITreeNode<IDocumentInformation> GetByServerIdentifer(string serverIdentifier);
    }
}
