/*
 * Keeps the open documents as a list of full paths with the active one at index 0, and answers
 * parsing and saving against files on disk. Parse walks references depth-first into one node per
 * file and feeds a compilation. UpdateDocument rewrites a file from disk contents plus the updated
 * names and properties in the tree, then renames its open-document entry. OpenDocument and
 * CloseDocument are the only places that add entries to or remove them from that list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Norlarel.Client;
using Norlarel.Compilations;
using Norlarel.Integrations;
using Norlarel.Integrations.Common;
using Norlarel.Integrations.Compilations;

namespace NorlarelExample
{
    /// <summary>
    /// The CAD host's part of the integration: its documents are plain text files, each listing the
    /// files it references, one path per line (relative to its own folder or absolute), and its
    /// properties, one line <c>@Category.Name=Value</c> each.
    /// </summary>
    public class ExampleApplicationApi : ApplicationApi
    {
        public ExampleApplicationApi(IWin32Window mainWindow, IEnumerable<string> documents)
            : base(typeof(ExampleApplicationApi).Assembly)
        {
            OwnerWindow = mainWindow;
            // The first document named is opened last, so it is the active one.
            foreach (var document in documents.Reverse())
            {
                // OpenDocument inserts at the front, so going in reverse leaves the first document
                // named at index 0.
                OpenDocument(document);
            }
        }

        /// <summary>
        /// The open documents, one window each; the active document comes first.
        /// </summary>
        public BindingList<string> OpenDocuments { get; } = new BindingList<string>();

        public override string[] TopLevelDocuments => OpenDocuments.ToArray();

        public override string ActiveDocument => OpenDocuments.FirstOrDefault();

        public override CheckinTraverseMethod CheckinTraverseMethod => CheckinTraverseMethod.GenericDocumentTraversion;

        public override string PartFileExtension => ".prt";

        public override string AssemblyFileExtension => ".asm";

        public override string DrawingFileExtension => ".drw";

        public static string[] ReadReferences(string fileName)
        {
            if (!File.Exists(fileName))
            {
                // A missing file yields no references rather than an error.
                return new string[0];
            }
            var folder = Path.GetDirectoryName(fileName);
            // Blank and @ lines are skipped. Path.Combine keeps rooted paths as they are, and
            // GetFullPath resolves relative ones: in C:\p\a.asm, "..\b.prt" gives C:\b.prt.
            return File.ReadAllLines(fileName).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("@"))
                .Select(l => Path.GetFullPath(Path.Combine(folder, l))).ToArray();
        }

        public static IDocumentProperties ReadProperties(string fileName, IDocumentProperties properties)
        {
            // Unlike references, property lines are not trimmed, so a leading space makes a line
            // not count as a property.
            foreach (var line in File.Exists(fileName) ? File.ReadAllLines(fileName).Where(l => l.StartsWith("@") && l.Contains('.') && l.Contains('=')) : new string[0])
            {
                int dot = line.IndexOf('.'), equals = line.IndexOf('=', dot);
                // The category ends at the first dot, and the value starts at the first '=' after
                // it, so "@A.b.c=x=y" sets category "A", name "b.c" and value "x=y". The same
                // properties object is returned for chaining.
                properties.Set(line.Substring(1, dot - 1), line.Substring(dot + 1, equals - dot - 1), line.Substring(equals + 1));
            }
            return properties;
        }

        public override ApplicationIntegrationDocumentCompilation ParseDocuments(ParsingScope parsingScope)
        {
            // The four scopes map as follows: AllTopLevelDocumentsRecursive gives all documents,
            // recursive; SelectedDocuments gives all, flat; ActiveDocumentWithRecursion gives the
            // active one, recursive; any other scope gives the active one, flat. Take(1) is the
            // active document because it is kept first.
            bool all = parsingScope == ParsingScope.AllTopLevelDocumentsRecursive || parsingScope == ParsingScope.SelectedDocuments;
            bool recursive = parsingScope == ParsingScope.AllTopLevelDocumentsRecursive || parsingScope == ParsingScope.ActiveDocumentWithRecursion;
            return Parse(all ? TopLevelDocuments : TopLevelDocuments.Take(1).ToArray(), recursive);
        }

        public override ApplicationIntegrationDocumentCompilation ParseDocumentOnDisk(string fileName)
        {
            // Always recursive, and the file need not be open.
            return Parse(new[] { Path.GetFullPath(fileName) }, true);
        }

        private static ApplicationIntegrationDocumentCompilation Parse(string[] topFiles, bool recursive)
        {
            var compilation = new ApplicationIntegrationDocumentCompilation();
            // Nodes are keyed case-insensitively, so a file referenced from several places becomes
            // one shared node.
            var nodes = new Dictionary<string, TreeNode<IDocumentInformation>>(StringComparer.OrdinalIgnoreCase);
            // Declared as null first so the lambda can call itself.
            Func<string, TreeNode<IDocumentInformation>> parse = null;
            parse = file =>
            {
                TreeNode<IDocumentInformation> node;
                if (!nodes.TryGetValue(file, out node))
                {
                    // The node is stored before its references are walked, so a file met again,
                    // even through a reference cycle, returns this node instead of being parsed
                    // again.
                    node = nodes[file] = new TreeNode<IDocumentInformation>(new DocumentInformation(file, topFiles.Contains(file, StringComparer.OrdinalIgnoreCase)));
                    ReadProperties(file, node.Content.Properties);
                    compilation.AddNode(node);
                    foreach (var reference in recursive ? ReadReferences(file) : new string[0])
                    {
                        node.AddChild(parse(reference));
                    }
                }
                return node;
            };
            foreach (var file in topFiles)
            {
                compilation.AddTopNode(file, parse(file));
                compilation.OpenWindows.Add(new OpenWindow(file));
            }
            // Null when there are no top files.
            compilation.ActiveNode = compilation.TopNodes.FirstOrDefault();
            return compilation;
        }

        /// <summary>
        /// Saves the document under its updated name; with References in the scope, each reference
        /// that is a parsed child takes the child's updated name; with Properties, the document's
        /// properties are written, else those in the file are kept.
        /// </summary>
        public override void UpdateDocument(ITreeNode<IDocumentInformation> document, UpdateScope updateScope)
        {
            var info = document.Content;
            // Outside the References scope no children match, so every reference keeps its old
            // path.
            var children = (updateScope & UpdateScope.References) != 0 ? document.ChildItems.Select(c => c.Content).ToArray() : new IDocumentInformation[0];
            // References are read again from the file on disk, and each one that matches a child
            // by CompareFilenames takes that child's updated name.
            var references = ReadReferences(info.FileName)
                .Select(r => children.FirstOrDefault(c => DocumentSystemClient.CompareFilenames(c.FileName, r))?.FileNameOrUpdatedFileName ?? r).ToArray();
            var properties = (updateScope & UpdateScope.Properties) != 0 ? info.Properties : ReadProperties(info.FileName, new DocumentProperties());
            // Properties are written before references, and the file goes to the updated name,
            // which readers split again by the leading @.
            File.WriteAllLines(info.FileNameOrUpdatedFileName, properties.Categories.SelectMany(c => c.Properties.Select(p => "@" + c.Name + "." + p.Name + "=" + p.ValueAsString)).Concat(references));
            // IndexOf(null) gives -1 when the document is not open. Replacing the item raises
            // ListChanged, so a bound list shows the new name.
            var window = OpenDocuments.IndexOf(OpenDocuments.FirstOrDefault(d => DocumentSystemClient.CompareFilenames(d, info.FileName)));
            if (window >= 0)
            {
                OpenDocuments[window] = Path.GetFullPath(info.FileNameOrUpdatedFileName);
            }
        }

        public override void UpdateDocuments(ApplicationIntegrationDocumentCompilation documents)
        {
            foreach (var node in documents.AllNodes)
            {
                UpdateDocument(node, UpdateScope.PropertiesAndReferences);
            }
        }

        public override string OpenDocument(string fileName)
        {
            // Any earlier entry for the file is removed first, so reopening moves it to the front
            // and makes it active instead of listing it twice.
            fileName = Path.GetFullPath(fileName);
            CloseDocument(fileName);
            OpenDocuments.Insert(0, fileName);
            return fileName;
        }

        public override void CloseDocument(string fileName)
        {
            // ToArray takes a snapshot first, because removing items while enumerating the list
            // would throw.
            foreach (var open in OpenDocuments.Where(d => DocumentSystemClient.CompareFilenames(d, fileName)).ToArray())
            {
                OpenDocuments.Remove(open);
            }
        }
    }
}
