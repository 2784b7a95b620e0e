/*
 * Pairs a file name with the document information it belongs to. Both values are set only by the
 * constructor.
 */
using Norlarel.Common;

namespace Norlarel.Integrations.Common
{
    /// <summary>
    /// Information used to retain a document.
    /// </summary>
    internal class RetainInfo
    {
        public RetainInfo(string filename, IDocumentInformation document)
        {
            Filename = filename;
            Document = document;
        }

        public string Filename { get; private set; }
        public IDocumentInformation Document { get; private set; }
    }
}
