/*
 * Immutable record of a display name, file name and internal identifier, all set once in the
 * constructor. ToString joins the first two for display, e.g. "Report | report.txt".
 */
namespace Norlarel.Integrations.Common
{
    class DataItem
    {
        public string Displayname { get; private set; }
        public string FileName { get; private set; }
        public string InternalIdentifier { get; private set; }

        public override string ToString()
        {
            return Displayname + " | " + FileName;
        }

        public DataItem(string displayName, string fileName, string internalIdentifier)
        {
            Displayname = displayName;
            FileName = fileName;
            InternalIdentifier = internalIdentifier;
        }
    }
}
