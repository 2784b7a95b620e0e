/*
 * Declares the row shape through which one external reference is reported. The row and parent row
 * numbers place it in the flattened tree, and Name and Path identify the file. The remaining
 * status and version fields are plain settable values that this plugin mostly leaves at their
 * defaults.
 */
namespace Norlarel.DwgPlugin.Interface
{
    public interface INorlarelReference
    {
        int COStatus { get; set; }
        int COToUser { get; set; }
        int FileCRC { get; set; }
        int FileTypeId { get; set; }
        bool IsLatestSpecificVersion { get; set; }
        bool IsLatestVersion { get; set; }
        bool LaterSpecificVersionExists { get; set; }
        bool LatestVersionIdStillInValut { get; set; }
        string LatestVersionName { get; set; }
        string Name { get; set; }
        object ObjectTypes { get; set; }
        int ParentRowNumber { get; set; }
        string Path { get; set; }
        object PropertiesMatrix { get; set; }
        int Relation { get; set; }
        int Result { get; set; }
        int RowNumber { get; set; }
        string UniqueName { get; set; }
        int VersionId { get; set; }
        string VersionName { get; set; }
    }
}
