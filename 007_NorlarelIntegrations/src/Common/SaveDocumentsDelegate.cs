/*
 * Returns success and, through the out parameter, the file name after saving, which may differ
 * from fileName.
 */
namespace Norlarel.Integrations.Common
{
    public delegate bool SaveDocumentsDelegate(string fileName, string internalIdentifier, out string updatedFilename);
}
