/*
 * Holds the document nodes of one compilation, keyed by upper-cased file name, so look-ups by file
 * name ignore case. It answers existence and look-up queries by scanning AllNodes. It also keeps
 * the list of open windows: SetLeaveWindowsOpen walks the top nodes up and down the tree and flags
 * a window to stay open when nothing around its document has a real operation. OpenWindows must be
 * filled before SetLeaveWindowsOpen runs.
 */
using Norlarel.Client;
using Norlarel.Compilations;
using Norlarel.Integrations.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IDocumentInformation = Norlarel.Integrations.IDocumentInformation;

namespace Norlarel.Integrations.Compilations
{
    public class ApplicationIntegrationDocumentCompilation : ApplicationNodeCompilation<string, IDocumentInformation>
        , Common.IDocumentInformationCollection
    {
        public ApplicationIntegrationDocumentCompilation()
        {
            this.OpenWindows = new List<OpenWindow>();
            this.FastCheckout = false;
        }
        
        public List<OpenWindow> OpenWindows { get; private set; }
        
        public bool FastCheckout { get; set; }

        public void AddNode(ITreeNode<IDocumentInformation> node)
        {
            this.AddNode(GetKey(node.Content.FileName), node);
        }

        /// <summary>
        /// The node is registered under the upper-cased key, while the top-node entry uses the file
        /// name as given.
        /// </summary>
        public void AddTopNode(ITreeNode<IDocumentInformation> node)
        {
            this.AddNode(GetKey(node.Content.FileName), node);
            this.AddTopNode(node.Content.FileName, node);
        }

        #region --- implementation of IDocumentInformationCollection ---

        /// <summary>
        /// Upper-casing with the invariant culture makes "a.txt" and "A.TXT" the same key, whatever
        /// the current culture.
        /// </summary>
        private static string GetKey(string fileName)
        {
            return fileName.ToUpperInvariant();
        }

        /// <summary>
        /// Scans every node instead of looking up the key, so the cost is linear in AllNodes.
        /// </summary>
        public bool Exists(Norlarel.Integrations.IDocumentInformation documentInformation)
        {
            var key = GetKey(documentInformation.FileName);
            return this.AllNodes.Any(n => GetKey(n.Content.FileName) == key);
        }

        public bool Exists(string filename)
        {
            var key = GetKey(filename);
            return this.AllNodes.Any(n => GetKey(n.Content.FileName) == key);
        }

        /// <summary>
        /// Returns the first node whose file name matches, ignoring case, or null if none does.
        /// </summary>
        public ITreeNode<Norlarel.Integrations.IDocumentInformation> Get(string filename)
        {
            foreach (var item in this.AllNodes)
            {
                if (filename.Equals(item.Content.FileName, StringComparison.OrdinalIgnoreCase))
                {
                    return item;
                }
            }
            return null;
        }
        
        public void Add(string filename, ITreeNode<Norlarel.Integrations.IDocumentInformation> documentNode)
        {
            this.AddNode(GetKey(filename), documentNode);
        }

        public IEnumerable<ITreeNode<Norlarel.Integrations.IDocumentInformation>> GetDocuments()
        {
            return this.AllNodes;
        }

        public int Count
        {
            get { return this.AllNodes.Count; }
        }

        /// <summary>
        /// Compares ordinally, ignoring case, and returns the first match or null. A null argument
        /// throws.
        /// </summary>
        public ITreeNode<Norlarel.Integrations.IDocumentInformation> GetByServerIdentifer(string serverIdentifier)
        {
            foreach (var item in this.AllNodes)
            {
                if (serverIdentifier.Equals(item.Content.ServerIdentifier, StringComparison.OrdinalIgnoreCase))
                {
                    return item;
                }
            }
            return null;
        }

        #endregion
        
        /// <summary>
        /// This mthod checks close TopNodes to determine which windows to actually leave open.
        /// </summary>
        public void SetLeaveWindowsOpen()
        {
            // Each top node gets fresh guard lists, so the downward walk and the upward walk are
            // checked independently.
            foreach (var node in this.TopNodes)
            {
                if (HasChildNodeWithOperation(node, new List<string>()) ||
                    HasParentNodeWithOperation(node, new List<string>()))
                {
                    //close
                    continue;
                }

                // Paths are compared after GetFullPath, so a relative and an absolute form of the
                // same file match. First throws if no open window matches a top node that is to
                // stay open.
                this.OpenWindows
                    .First(win => !string.IsNullOrEmpty(win.FileName)
                        && Path.GetFullPath(win.FileName).Equals(Path.GetFullPath(node.Content.FileName),
                            StringComparison.OrdinalIgnoreCase)).LeaveOpen = true;
            }
        }

        /// <summary>
        /// Returns false as soon as any node lacks session data, whatever its operation. Only nodes
        /// carrying the given operation must be at the latest version and structurally consistent.
        /// An empty compilation yields true.
        /// </summary>
        public bool CheckAllNodesAreLatestVersionAndConsistent(Operation operation)
        {
            foreach (var documentInfo in this.AllNodes)
            {
                var sessionData = documentInfo.Content.SessionData;
                if (sessionData == null)
                {
                    return false;
                }

                if (sessionData.Operation == operation)
                {
                    if (!sessionData.FileFromServer.IsLatestVersion || sessionData.FileFromServer.StructureIsInconsistent)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        
        /// <summary>
        /// Checks the node itself and then its descendants, depth first. The guard holds the file
        /// names already visited, compared ignoring case. It stops cycles, and because the list is
        /// shared across siblings, a file reached twice is only examined once.
        /// </summary>
        private static bool HasChildNodeWithOperation(ITreeNode<IDocumentInformation> node, List<string> recursionGuard)
        {
            if (recursionGuard.Any(e => string.Equals(e, node.Content.FileName, StringComparison.InvariantCultureIgnoreCase)))
            {
                return false;
            }
            recursionGuard.Add(node.Content.FileName);
            
            // NoOperation and GetInformation are not operations for this check, nor is a missing
            // SessionData.
            if (node.Content.SessionData != null
                && node.Content.SessionData.Operation != Operation.None
                && node.Content.SessionData.Operation != Operation.GetInformation)
            {
                return true;
            }

            foreach (var child in node.ChildItems)
            {
                if (HasChildNodeWithOperation(child, recursionGuard))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Mirrors the child check but walks ParentItems, so a document counts as affected when any
        /// ancestor carries a real operation.
        /// </summary>
        private static bool HasParentNodeWithOperation(ITreeNode<IDocumentInformation> node, List<string> recursionGuard)
        {
            if (recursionGuard.Any(e => string.Equals(e, node.Content.FileName, StringComparison.InvariantCultureIgnoreCase)))
            {
                return false;
            }
            recursionGuard.Add(node.Content.FileName);

            if (node.Content.SessionData != null
                && node.Content.SessionData.Operation != Operation.None
                && node.Content.SessionData.Operation != Operation.GetInformation)
            {
                return true;
            }
            foreach (var parent in node.ParentItems)
            {
                if (HasParentNodeWithOperation(parent, recursionGuard))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Matches by file name ignoring case, so the result includes the node itself.
        /// </summary>
        public override IEnumerable<ITreeNode<IDocumentInformation>> GetDuplicatedNodes(ITreeNode<IDocumentInformation> node)
        {
            return this.AllNodes.Where(n => GetKey(node.Content.FileName) == GetKey(n.Content.FileName));
        }
    }
}
