/*
 * Models one node of an external-reference tree. Each node records the directory it was resolved
 * against, its path and a display name, and links to its parent and children. Nodes are created
 * only as roots through the public constructor or as children through AddChild, which keeps Parent
 * and Children consistent.
 */
using System.Collections.Generic;

namespace Norlarel.DwgPlugin.Domain
{
    public class DWGReference
    {
        public string BasePath { get; }
        public string Path { get; }
        public string ModName { get; }
        public DWGReference Parent { get; }
        public IReadOnlyList<DWGReference> Children { get; }

        /// <summary>
        /// Backing list exposed read-only through Children; only AddChild appends to it.
        /// </summary>
        List<DWGReference> children;
        private DWGReference(string basePath, string path, string modName, DWGReference parent)
        {
            BasePath = basePath;
            Path = path;
            ModName = modName;
            Parent = parent;
            children = new List<DWGReference>();
            Children = children;
        }
        public DWGReference Root
        {
            get
            {
                var root = this;
                while (root.Parent != null)
                {
                    root = root.Parent;
                }
                return root;
            }
        }
        /// <summary>
        /// Adds two spaces per ancestor, so a grandchild is indented by four spaces in ToString.
        /// </summary>
        public string Indentation
        {
            get
            {
                if(Parent != null)
                {
                    return $"  {Parent.Indentation}";
                }
                return "";
            }
        }
        public DWGReference(string basePath, string path, string modName) : this(basePath, path, modName, null)
        {
        }
        public DWGReference AddChild(string basePath, string path, string modName)
        {
            var child = new DWGReference(basePath, path, modName, this);
            children.Add(child);
            return child;
        }
        public override string ToString()
        {
            return $"{Indentation}ModName:{ModName} Path: {Path} Parent: {Parent?.ModName}";
        }
    }
}
