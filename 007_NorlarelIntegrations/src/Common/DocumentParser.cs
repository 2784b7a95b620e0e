/*
 * Base for document parsers. Subclasses implement Parse and use the protected helpers to raise
 * initializing, initialized and document-found events. RetrieveDocumentFromDatabase returns a
 * stored tree node by file name and reports it as found. ClearParserState resets the recorded
 * top-level file name to empty.
 */
using Norlarel.Compilations;
using Norlarel.Integrations.Compilations;
using System;

namespace Norlarel.Integrations.Common
{
    public abstract class DocumentParser : IDocumentParser
    {
        public abstract ITreeNode<IDocumentInformation> Parse(ApplicationIntegrationDocumentCompilation compilation, string fileName, DocumentParsingMethod recursionMethod);

        protected DocumentParser(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public override string ToString()
        {
            return string.Format("{0}", Name);
        }

        protected void ClearParserState()
        {
            TopLevelDocumentFilename = string.Empty;
        }

        public string TopLevelDocumentFilename { get; protected set; }

        /// <summary>
        /// Returns null without raising any event when the file is not in the collection. Otherwise
        /// it raises OnDocumentFound, using the stored node's Content.Exists as the existence flag,
        /// and then returns the node.
        /// </summary>
        protected ITreeNode<IDocumentInformation> RetrieveDocumentFromDatabase(string fileName, IDocumentInformationCollection documentDatabase)
        {
            if (!documentDatabase.Exists(fileName))
            {
                return null;
            }

            var result = documentDatabase.Get(fileName);

            FireDocumentFound(fileName, result.Content.Exists);

            return result;
        }

        public event EventHandler OnInitializing;
        public event EventHandler OnInitialized;
        public event DocumentFoundEventHandler OnDocumentFound;

        protected void FireOnInitializing()
        {
            FireSimpleEventHandler(OnInitializing);
        }

        protected void FireOnInitialized()
        {
            FireSimpleEventHandler(OnInitialized);
        }

        void FireSimpleEventHandler(EventHandler handler)
        {
            if (handler == null) return;

            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reports the document as not virtual.
        /// </summary>
        protected void FireDocumentFound(string fileName, bool exists)
        {
            FireDocumentFound(fileName, exists, false);
        }

        protected void FireDocumentFound(string fileName, bool exists, bool isVirtual)
        {
            // Copying the delegate to a local means a handler unsubscribing between the null check
            // and the call cannot leave a null invocation.
            var handler = OnDocumentFound;
            if (handler == null) return;

            handler(this, new DocumentFoundEventArgs(fileName, exists, isVirtual));
        }
    }
}
