/*
 * Event data for a found document: its file name, whether it exists on disk, and a virtual flag.
 * Only IsVirtual can be changed after construction.
 */
using System;

namespace Norlarel.Integrations.Common
{
    public class DocumentFoundEventArgs : EventArgs
    {
        public DocumentFoundEventArgs(string filename, bool exists, bool isVirtual)
        {
            Filename = filename;
            ExistsOnDisk = exists;
            IsVirtual = isVirtual;
        }

        public string Filename { get; private set; }
        public bool ExistsOnDisk { get; private set; }
        public bool IsVirtual { get; set; }
    }
}
