using System;

namespace Norlarel.Integrations.Common
{
    /// <summary>
    /// Class used to pass information about an opened document in a CAD system to interested parties,
    /// such as Norlarel.
    /// </summary>
    public class DocumentEventArgs : EventArgs
    {
        /// <summary>
        /// The filename of the opened document, that caused this event.
        /// </summary>
        public string Filename { get; private set; }

        /// <summary>
        /// Internal identifier to be used, e.g. if the file is renamed. The host will call <see cref="IApplicationApi.CloseDocument"/> with this identifier.
        /// </summary>
        public string InternalIdentifier { get; private set; }

        /// <summary>
        /// If Norlarel renamed the file. Write up the new filename for the opened document.
        /// </summary>
        public string UpdatedFilename { get; set; }

        /// <summary>
        /// UpdatedFilename starts null and is set only when the file was renamed.
        /// </summary>
        public DocumentEventArgs(string filename, string internalIdentifier)
        {
            Filename = filename;
            InternalIdentifier = internalIdentifier;
        }
    }
}
