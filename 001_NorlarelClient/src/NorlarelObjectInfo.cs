namespace Norlarel.Client
{
    /// <summary>
    /// A vault object found by its unique name: the version found, its name and whether it is the
    /// highest version.
    /// </summary>
    public class NorlarelObjectInfo
    {
        public NorlarelObjectInfo(int versionId, string name, bool isHighestVersion)
        {
            VersionId = versionId;
            Name = name;
            IsHighestVersion = isHighestVersion;
        }

        public int VersionId { get; private set; }
        public string Name { get; private set; }
        public bool IsHighestVersion { get; private set; }
    }
}
