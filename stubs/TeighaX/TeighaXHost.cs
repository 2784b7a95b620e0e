// Teigha X host stand-in: a plain stand-in for the CAD host's COM server (OdaHostApp), not a CAD
// system. DWGPlugin.CreateApplication takes it when running on Mono, where there is no COM.
// It opens drawings kept in a small text format: the first line is "TeighaX stand-in drawing",
// then one line per block: name<TAB>XRef path<TAB>number of inserts. An empty path is an
// ordinary block; a name "B|D" is XRef D nested through XRef B. Any other file is refused.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IxsaTro;
using TeighaX;

namespace TeighaXHost
{
    public class OdaHostAppStandIn : IOdaHostApp, AcadApplication, AcadDocuments
    {
        public AcadApplication Application => this;

        public AcadDocuments Documents => this;

        public IAcadDocument Open(string Name, object ReadOnly, object Password) => new Drawing(Name, ReadOnly is bool readOnly && readOnly);
    }

    /// <summary>
    /// An open drawing; it acts as its own database and block table.
    /// </summary>
    public class Drawing : IAcadDocument, AcadDatabase, AcadBlocks
    {
        public const string Header = "TeighaX stand-in drawing";
        readonly string path;
        readonly bool readOnly;
        internal readonly List<Block> blocks;

        public Drawing(string path, bool readOnly)
        {
            var lines = File.ReadAllLines(path);
            if (lines.Length == 0 || lines[0] != Header)
                throw new IOException($"{path} is not a drawing of the Teigha X host stand-in.");
            this.path = path;
            this.readOnly = readOnly;
            blocks = lines.Skip(1).Where(l => l.Length > 0).Select(l => l.Split('\t')).Select(f => new Block(this, f[0], f[1], int.Parse(f[2]))).ToList();
        }

        public AcadDatabase Database => this;

        public AcadBlocks Blocks => this;

        public IEnumerator GetEnumerator() => blocks.ToList().GetEnumerator();

        /// <summary>
        /// Writes the blocks back (to FileName if it is a path) when SaveChanges is true; otherwise
        /// the changes are dropped.
        /// </summary>
        public void Close(object SaveChanges, object FileName)
        {
            if (!(SaveChanges is bool save && save))
                return;
            if (readOnly)
                throw new IOException($"{path} was opened read-only.");
            File.WriteAllLines(FileName as string ?? path, new[] { Header }.Concat(blocks.Select(b => $"{b.Name}\t{b.Path}\t{b.Inserts}")));
        }
    }

    public class Block : IOdaBlock
    {
        readonly Drawing drawing;

        public Block(Drawing drawing, string name, string path, int inserts)
        {
            this.drawing = drawing;
            Name = name;
            Path = path;
            Inserts = inserts;
        }

        public string Name { get; set; }

        public string Path { get; set; }

        public int Inserts { get; }

        public bool IsXRef => Path.Length > 0;

        /// <summary>
        /// Removes the XRef and the XRefs nested through it; a nested XRef can't be detached alone,
        /// so it stays.
        /// </summary>
        public void Detach()
        {
            if (!Name.Contains('|'))
                drawing.blocks.RemoveAll(b => b == this || b.Name.StartsWith(Name + "|", StringComparison.OrdinalIgnoreCase));
        }

        public object GetReferences() => Enumerable.Range(0, Inserts).Select(i => (object)new ExternalReference(this)).ToArray();

        public AcadEntity Item(object Index) => throw new NotSupportedException("The stand-in keeps no entities.");

        public IEnumerator GetEnumerator() => Enumerable.Empty<AcadEntity>().GetEnumerator();
    }

    /// <summary>
    /// One insert of an XRef block; its path is the block's path.
    /// </summary>
    public class ExternalReference : IAcadExternalReference
    {
        readonly Block block;

        public ExternalReference(Block block) => this.block = block;

        public string Path { get => block.Path; set => block.Path = value; }
    }
}
