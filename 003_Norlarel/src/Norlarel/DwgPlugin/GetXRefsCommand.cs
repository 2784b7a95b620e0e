/*
 * Builds a tree of external references from one drawing by opening each drawing through the host
 * application, collecting its external-reference blocks and recursing into every referenced file
 * found on disk. FindReferences opens and closes one document per node, and HandleXRefBlock walks
 * a block's reference entities. HandleReferenceEntity resolves each path and skips duplicate
 * siblings, then recurses, copies a subtree already found, or adds an ancestor as a leaf. Every
 * Close call here discards changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxsaTro;
using TeighaX;
using System.IO;
using Norlarel.DwgPlugin.Domain;

namespace Norlarel.DwgPlugin
{
    internal class GetXRefsCommand
    {
        public GetXRefsCommand()
        {
        }

        internal DWGReference Execute(IOdaHostApp application, string filePath)
        {
	        Logger.Log($"GetXRefsCommand.Execute(filePath: {filePath}) - Start{Environment.NewLine}");
            // The root is named by its file name without extension, so c:\a\b.dwg gives BasePath
            // c:\a and ModName b, whereas child names keep their extension.
            DWGReference root = new DWGReference(System.IO.Path.GetDirectoryName(filePath), filePath, System.IO.Path.GetFileNameWithoutExtension(filePath));
	        Logger.Log($"GetXRefsCommand.Execute - {root}{Environment.NewLine}");
            FindReferences(application.Application, root);
	        Logger.Log($"GetXRefsCommand.Execute(filePath: {filePath}) - Result{Environment.NewLine}{Environment.NewLine}{Environment.NewLine}{string.Join($"{Environment.NewLine}", root)}{Environment.NewLine}");
            return root;
        }

        /// <summary>
        /// Keeps only blocks flagged as external references and casts them to IOdaBlock so they can
        /// be detached and queried.
        /// </summary>
        private List<IOdaBlock> GetBlocks(IAcadDocument document)
        {
            List<IOdaBlock> blocks = new List<IOdaBlock>();
            foreach (IAcadBlock block in document.Database.Blocks)
            {
                if (block.IsXRef)
                {
                    blocks.Add((IOdaBlock)block);
                }
            }
            return blocks;
        }

        private string GetFileName(IOdaBlock block)
        {
            return System.IO.Path.GetFileName(block.Path);
        }

        /// <summary>
        /// Tries Path resolved against BasePath, then the bare file name in BasePath. If neither
        /// exists, the node stays a leaf and nothing is opened.
        /// </summary>
        private void FindReferences(AcadApplication application, DWGReference parent)
        {
            string filePath = ToAbsolutePath(parent.BasePath, parent.Path);
            if (!File.Exists(filePath))
            {
                filePath = Path.Combine(parent.BasePath, Path.GetFileName(parent.Path));
                if (!File.Exists(filePath))
                {
                    return;
                }
            }
            // Each exit path closes this document and sets theDoc to null, so the catch block only
            // closes a document that is still open.
            IAcadDocument theDoc = application.Documents.Open(filePath, false, "");
            try
            {
                List<IOdaBlock> blocks = GetBlocks(theDoc);

                if (blocks.Count == 0)
                {
                    theDoc.Close(false, System.Type.Missing);
                    theDoc = null;
                    return;
                }

                if (blocks.Count == 1)
                {
                    HandleXRefBlock(application, blocks[0], parent);
                    theDoc.Close(false, System.Type.Missing);
                    theDoc = null;
                    return;
                }

                // With several blocks, each file name is probed: the first block with that name is
                // detached, and if a block of that name still remains, the name is marked handled
                // and all its blocks are skipped later. For example, with blocks a.dwg, a.dwg and
                // b.dwg, detaching one a.dwg leaves the other, so a.dwg is handled; detaching
                // b.dwg leaves none, so only b.dwg's references are read.
                var blocksHandled = new HashSet<string>();
                var blockNames = blocks.Select(blk => GetFileName(blk)).ToList();
                foreach (var name in blockNames)
                {
                    if (blocksHandled.Contains(name))
                        continue;

                    foreach (var blkToDetach in blocks)
                    {
                        if (GetFileName(blkToDetach) != name)
                        {
                            continue;
                        }
                        blkToDetach.Detach();
                        var newBlockNames = GetBlocks(theDoc).Select(blk => GetFileName(blk)).ToList();
                        if (newBlockNames.Contains(name))
                        {
                            blocksHandled.Add(name);
                        }
                        break;
                    }
                    // Closing without saving discards the detach, and reopening restores the full
                    // block list for the next probe.
                    theDoc.Close(false, System.Type.Missing);
                    theDoc = null;
                    theDoc = application.Documents.Open(filePath, false, "");
                    blocks = GetBlocks(theDoc);
                }

                foreach (var block in blocks)
                {
                    if (blocksHandled.Contains(GetFileName(block)) != true)
                    {
                        HandleXRefBlock(application, block, parent);
                    }
                }

                theDoc.Close(false, System.Type.Missing);
                theDoc = null;
            }
            catch
            {
                // On any failure the open drawing is closed without saving before the error is passed on.
                theDoc?.Close(false, System.Type.Missing);
                throw;
            }
        }

        private void HandleXRefBlock(AcadApplication application, IOdaBlock odaBlock, DWGReference parent)
        {
            object[] xRefs = odaBlock.GetReferences() as object[];
            if (xRefs == null)
            {
                return;
            }
            foreach (IAcadExternalReference xRef in xRefs)
            {
                HandleReferenceEntity(application, xRef, parent);
            }
        }

        private void HandleReferenceEntity(AcadApplication application, IAcadExternalReference reference, DWGReference parent)
        {
            var path = reference.Path;
            // A bare file name is placed in the parent's directory, so x.dwg under c:\p\a.dwg
            // becomes c:\p\x.dwg.
            if (Path.GetDirectoryName(path) == "")
            {
                path = $"{Path.GetDirectoryName(parent.Path)}{Path.DirectorySeparatorChar}" + path;
            }

            var modName = Path.GetFileNameWithoutExtension(path);
            var tempPath = GetReferencePath(path, parent.Path, parent.BasePath);

            if (tempPath.Equals(path) != true)
            {
                path = tempPath;
            }

            var extension = Path.GetExtension(path);
            // Child names keep the extension of the resolved path, such as x.dwg, and are compared
            // case-insensitively below.
            modName = $"{modName}{extension}";

            if (parent.Children.Any(c => c.ModName.Equals(modName, StringComparison.InvariantCultureIgnoreCase)))
            {
                return;
            }

            // A file already found anywhere in the tree is copied from there instead of reopened.
            // An ancestor is added as a leaf only, which stops cycles.
            var existing = FindExisting(parent.Root, modName);
            if (existing != null)
            {
                for (var ancestor = parent; ancestor != null; ancestor = ancestor.Parent)
                    if (ancestor == existing) { parent.AddChild(existing.BasePath, existing.Path, existing.ModName); return; }
                CopyExisting(parent, existing);
            }
            else
            {
                // New nodes inherit the parent's BasePath, so every node keeps the root drawing's
                // directory for the bare-name fallback.
                var child = parent.AddChild(parent.BasePath, path, modName);
                Logger.Log($"GetXRefsCommand.Execute - {child}{Environment.NewLine}");
                // Each recursion level opens one drawing while the parent's drawing is still open.
                FindReferences(application, child);
            }
        }

        void CopyExisting(DWGReference parent, DWGReference existing)
        {
            var child = parent.AddChild(existing.BasePath, existing.Path, existing.ModName);

            Logger.Log($"GetXRefsCommand.Execute * {child}{Environment.NewLine}");
            foreach (var c in existing.Children)
            {
                CopyExisting(child, c);
            }
        }

        /// <summary>
        /// Depth-first, case-insensitive search below dwg that returns the first match in child
        /// order, or null; dwg itself is not compared.
        /// </summary>
        private DWGReference FindExisting(DWGReference dwg, string modName)
        {
            foreach (var r in dwg.Children)
            {
                if (r.ModName.Equals(modName, StringComparison.InvariantCultureIgnoreCase))
                {
                    return r;
                }
                var res = FindExisting(r, modName);
                if (res != null)
                {
                    return res;
                }
            }
            return null;
        }

        /// <summary>
        /// Tries fileName itself if it exists and has a directory, then fileName relative to the
        /// parent file's directory, then the bare name in basePath. If none of these exists,
        /// fileName is returned unchanged.
        /// </summary>
        private string GetReferencePath(string fileName, string parentFileName, string basePath)
        {
            if (File.Exists(fileName) && fileName.Equals(Path.GetFileName(fileName)) != true)
                return fileName;

            var tempPath = ToAbsolutePath(Path.GetDirectoryName(parentFileName), fileName);

            if (File.Exists(tempPath))
                return tempPath;

            tempPath = Path.Combine(basePath, Path.GetFileName(fileName));

            if (File.Exists(tempPath))
                return tempPath;

            return fileName;
        }
        /// <summary>
        /// Rooted or empty paths pass through unchanged; others are combined and normalised, so
        /// c:\p with ..\x.dwg gives c:\x.dwg.
        /// </summary>
        private static string ToAbsolutePath(string basePath, string relativePath)
        {
            if (relativePath.Length == 0 || Path.IsPathRooted(relativePath))
                return relativePath;

            return Path.GetFullPath(new Uri(Path.Combine(basePath, relativePath)).LocalPath);
        }
    }
}
