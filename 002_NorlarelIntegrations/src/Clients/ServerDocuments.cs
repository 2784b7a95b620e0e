using System;
using System.Collections.Generic;
using System.IO;

namespace Norlarel.Integrations.Clients
{
    /// <summary>
    /// This is a template for your implementation for internal documents.
    /// </summary>
    internal class ServerDocument
    {
        public ServerDocument(string id)
        {
            this.ServerIdentifer = id;
        }

        /// <summary>
        /// This should match the ServerIdentifier in the DocumentInformation
        /// </summary>
        public string ServerIdentifer { get; private set; }
        public string Name { get; set; }
        public string SubFolder { get; set; }
    }

    /// <summary>
    /// Keeps track of all files checkedin checked in the vault, and has information about which file corresponds to which object.
    /// </summary>
    internal class ServerDocuments
    {
        private List<ServerDocument> _documents = new List<ServerDocument>();

        public string VaultFolder { get; set; }
        public string CheckoutFolder { get; set; }

        public ServerDocuments()
        {
        }

        /// <summary>
        /// Matching ignores case; the first match is returned, or null if none.
        /// </summary>
        public ServerDocument GetById(string serverIdentifer)
        {
            foreach (ServerDocument doc in _documents)
            {
                if (doc.ServerIdentifer.Equals(serverIdentifer, StringComparison.OrdinalIgnoreCase))
                {
                    return doc;
                }
            }
            return null;
        }

        /// <summary>
        /// Expects CheckoutFolder, SubFolder and Name to be set; Path.Combine throws on null parts.
        /// </summary>
        private string GetCheckoutPath(ServerDocument doc)
        {
            return Path.Combine(Path.Combine(this.CheckoutFolder, doc.SubFolder), doc.Name);
        }

        /// <summary>
        /// Finds a document by its checkout location, comparing paths without regard to case and
        /// without normalizing them.
        /// </summary>
        public ServerDocument Get(string path)
        {
            foreach (ServerDocument doc in _documents)
            {
                if (GetCheckoutPath(doc).Equals(path, StringComparison.OrdinalIgnoreCase))
                {
                    return doc;
                }
            }
            return null;
        }
        internal void Add(ServerDocument serverDocument)
        {
            this._documents.Add(serverDocument);
        }
    }
}
