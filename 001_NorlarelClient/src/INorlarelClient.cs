using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace Norlarel.Client
{
    /// <summary>
    /// Contract for the vault client. It owns a vault session, so callers dispose it when done; the
    /// members are interface declarations only, and their behaviour comes from the implementation.
    /// </summary>
    public interface INorlarelClient : IDisposable
    {
        /// <summary>
        /// Gets INorlarelMatrixClient implementation.
        /// </summary>
        /// <value>
        /// INorlarelMatrixClient implementation.
        /// </value>
        INorlarelMatrixClient NorlarelMatrixClient { get; }

        /// <summary>
        /// Gets a value indicating whether this INorlarelClient instance is authenticated.
        /// </summary>
        /// <value>
        /// true if this INorlarelClient instance is authenticated; otherwise, false.
        /// </value>
        bool IsAuthenticated { get; }
        /// <summary>
        /// Gets the available norlarel vault names.
        /// </summary>
        /// <value>
        /// The available norlarel vault names.
        /// </value>
        string[] AvailableSystemNames { get; }
        /// <summary>
        /// Gets the name of the active norlarel vault.
        /// </summary>
        /// <value>
        /// The name of the active norlarel vault.
        /// </value>
        string SystemName { get; }
        /// <summary>
        /// Gets the name of logged in user.
        /// </summary>
        /// <value>
        /// The name of logged in user.
        /// </value>
        string UserName { get; }
        /// <summary>
        /// Gets the unique identifier of logged in user.
        /// </summary>
        /// <value>
        /// The unique identifier of logged in user.
        /// </value>
        string UserUniqueId { get; }
        /// <summary>
        /// Gets the get specific version menu name.
        /// </summary>
        /// <value>
        /// The get specific version menu name.
        /// </value>
        string GetSpecificVersionMenuName { get; }
        /// <summary>
        /// Gets the checkout folder.
        /// </summary>
        /// <value>
        /// The checkout folder.
        /// </value>
        string CheckoutFolder { get; }
        /// <summary>
        /// Gets the name of the active configuration.
        /// </summary>
        /// <value>
        /// The name of the active configuration.
        /// </value>
        string ActiveConfiguration { get; }
        /// <summary>
        /// Gets the last error message.
        /// </summary>
        /// <value>
        /// The last error message.
        /// </value>
        string LastError { get; }
        /// <summary>
        /// Gets the norlarel installation folder.
        /// </summary>
        /// <value>
        /// The norlarel installation folder.
        /// </value>
        string NorlarelInstallationFolder { get; }
        /// <summary>
        /// Gets the norlarel API version.
        /// </summary>
        /// <value>
        /// The norlarel API version.
        /// </value>
        string NorlarelApiVersion { get; }
        /// <summary>
        /// Gets or sets the recent file context.
        /// </summary>
        /// <value>
        /// The recent file context.
        /// </value>
        string RecentFileContext { get; set; }

        /// <summary>
        /// When true, the client may try to log on again by itself after its API object is
        /// recreated. LogOffCancelAutoLogin is the member here that names cancelling auto login.
        /// </summary>
        bool TryAutoLoginOnRecreateApi { get; set; }

        /// <summary>
        /// Initializes the current instance of INorlarelClient.
        /// </summary>
        /// <param name="host">The norlarel client host.</param>
        void Initialize(INorlarelClientHost host);
        /// <summary>
        /// Displays the norlarel logon dialog to user.
        /// </summary>
        void LogOn();
        /// <summary>
        /// Logs on as the specified vault name with the specified credentials.
        /// </summary>
        /// <param name="systemName">Name of the vault.</param>
        /// <param name="credentials">The credentials.</param>
        /// <exception cref="System.UnauthorizedAccessException">Thrown when login to norlarel fails.</exception>
        void LogOn(string systemName, NetworkCredential credentials);
        /// <summary>
        /// Logs off from norlarel.
        /// </summary>
        void LogOff();
        /// <summary>
        /// Logs off and also cancels automatic logon, unlike LogOff, so a later API recreation does
        /// not sign the user back in without asking.
        /// </summary>
        void LogOffCancelAutoLogin();
        /// <summary>
        /// Refreshes the norlarel vault list.
        /// </summary>
        void RefreshSystems();

        /// <summary>
        /// Displays norlarel file dialog to user and selects files from norlarel.
        /// </summary>
        /// <param name="window">The window.</param>
        /// <param name="windowTitle">The file dialog window title.</param>
        /// <param name="extensions">The allowed file extensions.</param>
        /// <param name="askToCopyOutPreviews">if set to <c>true</c> [ask to copy out previews].</param>
        /// <param name="allowMultipleFiles">if set to <c>true</c> [allow multiple files].</param>
        /// <param name="files">The files.</param>
        /// <returns>
        /// Returns dialog result.
        /// </returns>
        DialogResult OpenFromNorlarel(IWin32Window window, string windowTitle, string[] extensions, bool askToCopyOutPreviews, bool allowMultipleFiles, out NorlarelFileIdentifier[] files);
        /// <summary>
        /// Displays norlarel file dialog to user and selects files from norlarel.
        /// </summary>
        /// <param name="window">The window.</param>
        /// <param name="windowTitle">The file dialog window title.</param>
        /// <param name="extensions">The allowed file extensions.</param>
        /// <param name="askToCopyOutPreviews">if set to <c>true</c> [ask to copy out previews].</param>
        /// <param name="enableCheckout">if set to <c>true</c> [enable checkout].</param>
        /// <param name="enableCopyOut">if set to <c>true</c> [enable copy out].</param>
        /// <param name="allowMultipleFiles">if set to <c>true</c> [allow multiple files].</param>
        /// <param name="files">The selected files.</param>
        /// <param name="additionalFiles">The additional files.</param>
        /// <returns>
        /// Returns dialog result.
        /// </returns>
        DialogResult OpenFromNorlarel(IWin32Window window, string windowTitle, string[] extensions, bool askToCopyOutPreviews, bool enableCheckout, bool enableCopyOut, bool allowMultipleFiles, out NorlarelFileIdentifier[] files, out string[] additionalFiles);
        /// <summary>
        /// Displays the norlarel about dialog to user.
        /// </summary>
        void AboutNorlarel();
        /// <summary>
        /// Gets the file from norlarel.
        /// </summary>
        /// <param name="id">The file version identifier.</param>
        /// <param name="getOperation">The get operation.</param>
        /// <param name="versionToGet">The version to get.</param>
        /// <param name="additionlFiles">The additionl files.</param>
        /// <returns>
        /// Returns file.
        /// </returns>
        FileFromServer GetFileFromServer(string id, GetOperation getOperation, VersionToGet versionToGet, out string[] additionlFiles);
        /// <summary>
        /// Gets the diplay name of the object.
        /// </summary>
        /// <param name="objectId">The object identifier.</param>
        /// <returns>
        /// Returns the diplay name of the object as HTML.
        /// </returns>
        /// <remarks>
        /// If you call this function on DocumentVersion then:
        ///     - The name will be taken from the DocumentVersion if a name has been set with SetName otherwise and the Document will be used.
        ///     - If there is a Drawing relation also the type of the Document will be shown: (Parts Drawing)
        ///     - The font color will be blue if there exist a CheckedOutDocumentVersion relation.
        ///     - The font color will be red if there are outgoing INCOMPATIBLE_INDIVIDUALLY relations.
        /// </remarks>
        string GetObjectDisplayName(string objectId);
        /// <summary>
        /// Gets the UNC path of a file.
        /// </summary>
        /// <param name="inPath">The file path.</param>
        /// <param name="outComputer">Returns the UNC resolved host name.</param>
        /// <param name="outPath">Returns the UNC file path.</param>
        void GetUncPath(string inPath, out string outComputer, out string outPath);
        /// <summary>
        /// Gets the UNC path of a file.
        /// </summary>
        /// <param name="path">The file path.</param>
        /// <returns>
        /// Returns the UNC path of a file.
        /// </returns>
        string GetUncPath(string path);
        /// <summary>
        /// Gets the norlarel defines.
        /// </summary>
        /// <returns>
        /// Returns the norlarel defines.
        /// </returns>
        NorlarelDefines GetNorlarelDefines();
        /// <summary>
        /// Adds the recent file.
        /// </summary>
        /// <param name="fileId">The file version identifier.</param>
        /// <param name="aliases">The aliases.</param>
        void AddRecentFile(Int32 fileId, params Int32[] aliases);
        /// <summary>
        /// Gets the recent file.
        /// </summary>
        /// <param name="index">The index of recent file.</param>
        /// <param name="available">if set to <c>true</c> [available].</param>
        /// <returns>
        /// Returns recent file.
        /// </returns>
        NorlarelFileInfo GetRecentFile(int index, out bool available);
        /// <summary>
        /// Updates the properties.
        /// </summary>
        /// <param name="documentId">The document identifier.</param>
        /// <param name="properties">The properties.</param>
        void UpdateProperties(string documentId, IDocumentProperties properties);
        /// <summary>
        /// Adds the relation between two given norlarel items.
        /// </summary>
        /// <param name="parentItemId">The parent item identifier.</param>
        /// <param name="childItemId">The child item identifier.</param>
        /// <param name="relationName">Name of the relation.</param>
        void AddRelation(Int32 parentItemId, Int32 childItemId, String relationName);
        /// <summary>
        /// Gets the associated drawing files of the specified norlarel part.
        /// </summary>
        /// <param name="partId">The part identifier.</param>
        /// <param name="drawingFileExtension">The drawing file extension.</param>
        /// <param name="partFileExtension">The part file extension.</param>
        /// <returns>
        /// Returns norlarel drawing files.
        /// </returns>
        NorlarelFileInfo[] GetDirectDrawingsOfComponent(Int32 partId, String drawingFileExtension, String partFileExtension);
        /// <summary>
        /// Gets the informatin of an object by using its unique name.
        /// </summary>
        /// <param name="uniqueName">Unique name of the object.</param>
        /// <returns>
        /// Returns the object information.
        /// </returns>
        NorlarelObjectInfo FindObjectIdByUniqueName(string uniqueName);
        /// <summary>
        /// Marks the file as copied out.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="ownerDocumentVersionId">The owner document version identifier.</param>
        /// <returns>
        /// Returns the version identifier of the copied out file.
        /// </returns>
        int MarkFileAsCopiedOut(string filename, int ownerDocumentVersionId);
        /// <summary>
        /// Checks out one file version by its vault id and returns an int, as MarkFileAsCopiedOut
        /// does for its version identifier.
        /// </summary>
        int CheckoutSingle(int versionId);
        /// <summary>
        /// Copies out one file version by its vault id. Unlike CheckoutSingle, it returns nothing.
        /// </summary>
        void CopyOutSingle(int versionId);
        /// <summary>
        /// Gets the image logo.
        /// </summary>
        /// <param name="systemName">Name of the system.</param>
        /// <returns>
        /// Returns the image logo.
        /// </returns>
         Image GetLoginPicture(string systemName);

        /// <summary>
        /// Gets the name of the status.
        /// </summary>
        /// <param name="statusId">The status identifier.</param>
        /// <returns>
        /// Returns the name of the status.
        /// </returns>
        string GetStatusName(int statusId);

        /// <summary>
        /// Gets the status icon.
        /// </summary>
        /// <param name="statusId">The status id.</param>
        Image GetStatusIcon(int statusId);

        /// <summary>
        /// Brings a file from a local path into the vault as a new version of the given version id.
        /// The DialogResult means the user may be asked to confirm or cancel.
        /// </summary>
        DialogResult ImportNewVersion(int versionId, string newFilePath);

        /// <summary>
        /// Records that a checkin of the given item left the stored structure inconsistent.
        /// </summary>
        void LogInconsistentCheckin(int itemId);
    }
}
