/*
 * Flattens a DWGReference tree into a depth-first, preorder list of (node, parent row) pairs and
 * returns each row as a new NorlarelReference whenever it is requested. The root is row 0 with
 * parent row 0.
 */
using Norlarel.DwgPlugin.Interface;
using System;
using System.Collections.Generic;

namespace Norlarel.DwgPlugin.Domain
{
    public class NorlarelReferences : INorlarelReferences
    {
        public int Count { get { return references.Count; } }

        public INorlarelReference Get_Item(int index)
        {
            return NorlarelReference.FromDWGReference(index, references[index].Item1, references[index].Item2);
        }

        internal NorlarelReferences(DWGReference dwgRoot)
        {
            references = new List<Tuple<DWGReference, int>>();
            references.Add(new Tuple<DWGReference, int>(dwgRoot, 0));
            AddChildren(dwgRoot, 0);
            Logger.Log($"Create NorlarelReferences\r\n");
            for (int ix = 0; ix < Count; ix++)
            {
                var advR = Get_Item(ix);
                Logger.Log($"RowNumber: {advR.RowNumber} ParentRowNumber: {advR.ParentRowNumber} Name: {advR.Name} Path: {advR.Path}\r\n");
            }

        }
        /// <summary>
        /// childIx is read before the add so that it equals the child's own row. For example, the
        /// root's first child is row 1, and that child's first child is row 2 with parent row 1.
        /// </summary>
        private void AddChildren(DWGReference parent, int parentIx)
        {
            for (int cx = 0; cx < parent.Children.Count; cx++)
            {
                var childIx = references.Count;
                references.Add(new Tuple<DWGReference, int>(parent.Children[cx], parentIx));
                AddChildren(parent.Children[cx], childIx);
            }
        }
        List<Tuple<DWGReference, int>> references;
    }
}
