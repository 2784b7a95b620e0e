/*
 * Carries one server answer about a document version as values the constructor stores once, plus
 * two settable fields for what happens locally afterwards. Callers build it either with the short
 * constructor or with every field given.
 */
using System.Drawing;

namespace Norlarel.Client
{
    /// <summary>
    /// What the server reports about one file version, and where the file was put locally.
    /// </summary>
    public class FileFromServer
    {
        /// <summary>
        /// Fills the rest with defaults through the full constructor: IsLatestVersion true, every
        /// other flag false, and the version names, unique and friendly names, status name and icon
        /// null.
        /// </summary>
        public FileFromServer(string documentIdentifer, string name, ServerStatus status, IDocumentProperties properties)
            : this(documentIdentifer, name, status, properties, null, null, true, false, null, false, false, false, false, null, null, null, false)
        {
        }

        /// <summary>
        /// Only copies its arguments and checks nothing, so null strings, properties or icon are
        /// kept as given.
        /// </summary>
        public FileFromServer(string documentIdentifer, string name, ServerStatus status, IDocumentProperties properties, string currentVersionName, string latestVersionName, bool isLatestVersion, bool laterSpecificVersionExists, string uniqueName, bool canCallGetLatestVersion, bool structureIsInconsistent, bool componentIsInconsistent, bool isOutDated, string friendlyName, string statusName, Image statusIcon, bool canCallCheckout)
        {
            DocumentIdentifer = documentIdentifer;
            Name = name;
            ServerStatus = status;
            // The property set is kept by reference, not copied, so later changes made through it
            // show here.
            Properties = properties;
            CurrentVersionName = currentVersionName;
            LatestVersionName = latestVersionName;
            IsLatestVersion = isLatestVersion;
            LaterSpecificVersionExists = laterSpecificVersionExists;
            UniqueName = uniqueName;
            CanCallGetLatestVersion = canCallGetLatestVersion;
            StructureIsInconsistent = structureIsInconsistent;
            ComponentIsInconsistent = componentIsInconsistent;
            IsOutDated = isOutDated;
            FriendlyName = friendlyName;
            StatusName = statusName;
            StatusIcon = statusIcon;
            CanCallCheckout = canCallCheckout;
        }

        /// <summary>
        /// Private setters keep these values as the constructor stored them for the life of the
        /// object.
        /// </summary>
        public string DocumentIdentifer { get; private set; }
        public string Name { get; private set; }
        public ServerStatus ServerStatus { get; private set; }
        public IDocumentProperties Properties { get; private set; }
        public string CurrentVersionName { get; private set; }
        public string LatestVersionName { get; private set; }
        public bool IsLatestVersion { get; private set; }
        public bool LaterSpecificVersionExists { get; private set; }
        public string UniqueName { get; private set; }
        public bool CanCallGetLatestVersion { get; private set; }
        public bool StructureIsInconsistent { get; private set; }
        public bool ComponentIsInconsistent { get; private set; }
        public bool IsOutDated { get; private set; }
        public string FriendlyName { get; private set; }
        public string StatusName { get; private set; }
        public Image StatusIcon { get; private set; }
        public bool CanCallCheckout { get; private set; }

        /// <summary>
        /// Local path of the copied-out or checked-out file; empty when none was fetched.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Neither constructor sets this or FileName, so both stay null until a caller assigns
        /// them.
        /// </summary>
        public string CheckedOutByUserName { get; set; }
    }
}
