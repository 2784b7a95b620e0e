/*
 * Gives the vault client its shared plumbing: Initialize stores the host for derived classes, the
 * matrix client is the same object, one OpenFromNorlarel overload forwards to the full one, and
 * Dispose runs the disposing pattern. Every other member is abstract and left to the derived
 * client, and Host is null until Initialize has run.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Norlarel.Contracts;

namespace Norlarel.Client
{
    /// <summary>
    /// Base of the vault client: keeps the host, serves as its own matrix client and routes
    /// Dispose to Dispose(bool).
    /// </summary>
    internal abstract class NorlarelClientBase : INorlarelClient, INorlarelMatrixClient
    {
        /// <summary>
        /// Set only by Initialize, so derived classes that override Initialize need to call the
        /// base to have it filled.
        /// </summary>
        protected INorlarelClientHost Host { get; private set; }

        public INorlarelMatrixClient NorlarelMatrixClient
        {
            // Returns this object, so matrix calls and client calls share state, and disposing one
            // disposes the other.
            get { return this; }
        }

        public virtual void Initialize(INorlarelClientHost host)
        {
            // Checked before it is stored, and a second call replaces the host set earlier.
            Validator.MustNotBeNull(host, "host");
            Host = host;
        }

        public DialogResult OpenFromNorlarel(IWin32Window window, string windowTitle, string[] extensions, bool askToCopyOutPreviews, bool allowMultipleFiles, out NorlarelFileIdentifier[] files)
        {
            string[] additionalFiles;
            // Passes true for both enableCheckout and enableCopyOut and discards the additional
            // files the full overload returns.
            return OpenFromNorlarel(window, windowTitle, extensions, askToCopyOutPreviews, true, true, allowMultipleFiles, out files, out additionalFiles);
        }

        public void Dispose()
        {
            // Dispose(true) lets derived classes release what they hold, and SuppressFinalize then
            // tells the runtime to skip finalization for this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Does nothing here, so derived clients override it. Dispose has no guard against repeat
        /// calls, so an override is reached again on each Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// The members from here on carry no code in the base, and each derived client supplies
        /// them all.
        /// </summary>
        public abstract bool IsAuthenticated { get; }
        public abstract string[] AvailableSystemNames { get; }
        public abstract string SystemName { get; }
        public abstract string UserName { get; }
        public abstract string UserUniqueId { get; }
        public abstract string GetSpecificVersionMenuName { get; }
        public abstract string CheckoutFolder { get; }
        public abstract string ActiveConfiguration { get; }
        public abstract string LastError { get; }
        public abstract string NorlarelInstallationFolder { get; }
        public abstract string NorlarelApiVersion { get; }
        public abstract string RecentFileContext { get; set; }
        public abstract bool TryAutoLoginOnRecreateApi { get; set; }
        /// <summary>
        /// The matrix is passed by ref as an object, so the implementation can hand back a
        /// different matrix in the same variable.
        /// </summary>
        public abstract int SendMatrixToServerAndGetResultBack(ref object matrixAsObject, out string failureMessage);
        public abstract void LogOn();
        public abstract void LogOn(string systemName, NetworkCredential credentials);
        public abstract void LogOff();
        public abstract void LogOffCancelAutoLogin();
        public abstract void RefreshSystems();
        /// <summary>
        /// The overload that the short OpenFromNorlarel above forwards to, with separate checkout
        /// and copy-out switches.
        /// </summary>
        public abstract DialogResult OpenFromNorlarel(IWin32Window window, string windowTitle, string[] extensions, bool askToCopyOutPreviews, bool enableCheckout, bool enableCopyOut, bool allowMultipleFiles, out NorlarelFileIdentifier[] files, out string[] additionalFiles);
        public abstract void AboutNorlarel();
        public abstract FileFromServer GetFileFromServer(string id, GetOperation getOperation, VersionToGet versionToGet, out string[] additionlFiles);
        public abstract string GetObjectDisplayName(string objectId);
        public abstract void GetUncPath(string inPath, out string outComputer, out string outPath);
        public abstract string GetUncPath(string path);
        public abstract NorlarelDefines GetNorlarelDefines();
        public abstract void AddRecentFile(int fileId, params int[] aliases);
        public abstract NorlarelFileInfo GetRecentFile(int index, out bool available);
        public abstract void UpdateProperties(string documentId, IDocumentProperties properties);
        public abstract void AddRelation(int parentItemId, int childItemId, string relationName);
        public abstract NorlarelFileInfo[] GetDirectDrawingsOfComponent(int partId, string drawingFileExtension, string componentFileExtension);
        public abstract NorlarelObjectInfo FindObjectIdByUniqueName(string uniqueName);
        public abstract int MarkFileAsCopiedOut(string filename, int ownerDocumentVersionId);
        public abstract int CheckoutSingle(int versionId);
        public abstract void CopyOutSingle(int versionId);
        public abstract Image GetLoginPicture(string systemName);
        public abstract string GetStatusName(int statusId);
        public abstract Image GetStatusIcon(int statusId);
        public abstract DialogResult ImportNewVersion(int versionId, string newFilePath);
        public abstract void LogInconsistentCheckin(int itemId);
    }
}
