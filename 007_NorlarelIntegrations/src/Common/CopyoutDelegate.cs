/*
 * Signature that maps a document tree node to the FileFromServer obtained for it.
 */
using Norlarel.Client;
using Norlarel.Compilations;
using Norlarel.Integrations;

namespace Norlarel.Integrations.Common
{
    public delegate FileFromServer CopyoutDelegate(ITreeNode<IDocumentInformation> di);
}
