namespace Norlarel.Client
{
    /// <summary>
    /// A file version picked in the vault dialog and the local path it was fetched to.
    /// </summary>
    public class NorlarelFileIdentifier
    {
        public NorlarelFileIdentifier(int versionId, string fileName)
        {
            VersionId = versionId;
            FileName = fileName;
        }

        public int VersionId { get; private set; }

        public string FileName { get; private set; }
    }
}
