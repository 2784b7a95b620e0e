/*
 * Holds one flattened row of the reference list in the shape INorlarelReference requires. Only the
 * row numbers, name and path come from a DWGReference. The constructor also sets IsLatestVersion
 * to true and the version names to empty strings, and every other property keeps its default of
 * zero, false or null unless a caller sets it.
 */
using Norlarel.DwgPlugin.Interface;

namespace Norlarel.DwgPlugin.Domain
{
    public class NorlarelReference : INorlarelReference
    {
        public int COStatus { get; set; }
        public int COToUser { get; set; }
        public int FileCRC { get; set; }
        public int FileTypeId { get; set; }
        public bool IsLatestSpecificVersion { get; set; }
        public bool IsLatestVersion { get; set; }
        public bool LaterSpecificVersionExists { get; set; }
        public bool LatestVersionIdStillInValut { get; set; }
        public string LatestVersionName { get; set; }
        public string Name { get; set; }
        public object ObjectTypes { get; set; }
        public int ParentRowNumber { get; set; }
        public string Path { get; set; }
        public object PropertiesMatrix { get; set; }
        public int Relation { get; set; }
        public int Result { get; set; }
        public int RowNumber { get; set; }
        public string UniqueName { get; set; }
        public int VersionId { get; set; }
        public string VersionName { get; set; }
        
        /// <summary>
        /// rowIndex is the row's own position and parentRowIndex is its parent's row; the root uses
        /// 0 for both.
        /// </summary>
        internal static NorlarelReference FromDWGReference(int rowIndex, DWGReference dwgReference, int parentRowIndex)
        {
            return new NorlarelReference(rowIndex, parentRowIndex, dwgReference.Path, dwgReference.ModName);
        }

        private NorlarelReference(int rowNumber, int parentRowNumber, string path, string modName)
        {
            RowNumber = rowNumber;
            ParentRowNumber = parentRowNumber;
            Name = modName;
            Path = path;
            IsLatestVersion = true;
            VersionName = "";
            LatestVersionName = "";
            PropertiesMatrix = null;
        }
    }
}
