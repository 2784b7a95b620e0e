using System;

using Norlarel.Contracts;
using Norlarel.Integrations.Compilations;
using System.Windows.Forms;

namespace Norlarel.Integrations.Common
{
    /// <summary>
    /// Defines the class object that communicates with the
    /// user for operational interactions.
    /// </summary>
    public class UserInteractionBase : IUserInteraction
    {
        /// <summary>
        /// The application API instance.
        /// </summary>
        public IApplicationApi ApplicationApi { get; set; }

        /// <summary>
        /// Gets the owner window or handle.
        /// </summary>
        protected IWin32Window OwnerWindow 
        { 
            // This is read on every access, so replacing ApplicationApi changes the owner of the
            // dialogs shown afterwards; the setter accepts null, and that would make this getter
            // throw.
            get { return ApplicationApi.OwnerWindow; } 
        }

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="UserInteractionBase"/> class
        /// given the targeted application,
        /// </summary>
        /// <param name="api">The <c>IApplicationApi</c> instance.</param>
        public UserInteractionBase(IApplicationApi api)
        {
            // A null api is rejected at construction, so ApplicationApi is non-null at first, but
            // its public setter can still change it later.
            Validator.MustNotBeNull(api, "api");
            ApplicationApi = api;
        }
        #endregion

        /// <summary>
        /// Gets or sets the current command name.
        /// </summary>
        protected string CurrentCommandName { get; private set; }

        /// <summary>
        /// An event that is raised when an operation has been started.
        /// </summary>
        /// <param name="commandName">The command name of the operation that has been started.</param>
        public void OperationStarted(string commandName)
        {
            // The name is only stored here; nothing in this class reads it, and it is kept until
            // the next call.
            CurrentCommandName = commandName;
        }

        #region Document Information
        /// <summary>
        /// Initiates the view of the document information.
        /// </summary>
        /// <remarks>The title of the documentation information dialog is provided via resources accessed by calling <c>NorlarelFileResourceManager.Get()</c>
        /// querying: <c>Dialog.DocumentInformation.Title</c>.</remarks>
        /// <param name="documents">The list of document paths whose information is to be viewed.</param>
        public virtual void ShowDocumentInformation(ApplicationIntegrationDocumentCompilation documents)
        {
        }
        /// <summary>
        /// Initiates the view of the document information.
        /// </summary>
        /// <param name="documents">The list of document paths whose information is to be viewed.</param>
        /// <param name="dialogTitle">The title of the dialog displayed.</param>
        public virtual void ShowDocumentInformation(ApplicationIntegrationDocumentCompilation documents, string dialogTitle)
        {
        }
        /// <summary>
        /// Initiates the view of the document information.
        /// </summary>
        /// <param name="documents">The compilation of documents.</param>
        /// <param name="displayFileStatus">If <c>true</c> display file status otherwise do not.</param>
        public virtual void ShowDocumentInformation(ApplicationIntegrationDocumentCompilation documents, bool displayFileStatus)
        {
        }
        /// <summary>
        /// Initiates the view of the document information.
        /// </summary>
        /// <param name="documents">The compilation of documents.</param>
        /// <param name="dialogTitle">The title of the dialog displayed.</param>
        /// <param name="displayFileStatus">If <c>true</c> display file status otherwise do not.</param>
        public virtual void ShowDocumentInformation(ApplicationIntegrationDocumentCompilation documents, string dialogTitle, bool displayFileStatus)
        {
        }
        #endregion

        #region User Selection for a Compilation
        /// <summary>Displays the exception message in its own modal window.</summary>
        /// <param name="commandName">The command that was selected in which the exception occurred.</param>
        /// <param name="exception">The exception object that was thrown.</param>
        /// <returns>Return <c>true</c>, resumes processing, otherwise return <c>false</c> to exit.</returns>
        /// <remarks>The <see cref="OperationException"/> is the likely exception to call this method.</remarks>
        public virtual bool ShowExceptionMessage(string commandName, Exception exception)
        {
            // The default has no UI and returns false, which tells the caller to exit instead of
            // resuming.
            return false;
        }

        /// <summary>
        /// Prompts the user to select a document, using the built-in open dialog, or display a window explorer to a working directory
        /// that can be user provided creating a custom open.
        /// </summary>
        /// <returns>OpenResult object.</returns>
        public virtual CustomOpenResult SelectCustomOrBuiltinOpen()
        {
            // Without UI, the default always picks the built-in open and never reports a cancel.
            return new CustomOpenResult(CustomOpenMode.BuiltInOpen);
        }

        /// <summary>
        /// Prompts the user to select a document, using the built-in open dialog, or display a window explorer to a working directory
        /// that can be user provided creating a custom open.
        /// </summary>
        /// <param name="window">The windows handle.</param>
        /// <param name="windowTitle">The window title.</param>
        /// <param name="getRecentFileDelegate">The delegate to invoke to get the list of recent file.</param>
        /// <returns>The OpenResult instance.</returns>
        /// <remarks>If no recentFile is to be handled, then the value shall be null.</remarks>
        public virtual CustomOpenResult SelectCustomOrBuiltinOpen(IWin32Window window, string windowTitle, GetRecentFileDelegate getRecentFileDelegate)
        {
            // The parameters are ignored; no dialog is shown.
            return new CustomOpenResult(CustomOpenMode.BuiltInOpen);
        }

        /// <summary>
        /// Selects a compilation given a particular operation.
        /// </summary>
        /// <param name="confirm">Unused for user selection.</param>
        /// <param name="commandName">The command name used for the window title of the selection wizard.</param>
        /// <param name="showInconsistentAsError">If <c>true</c>, display inconsistencies as error.</param>
        /// <param name="saveSettings">The settings for how to save a document.</param>
        /// <param name="rebuildOption">The settings for how to generate an image compilation file.</param>
        /// <param name="retainSetting">The setting to identify if the resource should be removed from the Norlarel Document Store.</param>
        /// <param name="getFilesForSaveDelegate">The delegate to invoke to update the list of document, to be closed, with the reference to that can be packed.</param>
        /// <param name="saveFilesDelegate">The method to invoke the applicaiton host to save the list of documents.</param>
        /// <param name="mapTemplateInstanceDelegate">The method to invoke to employ the templates from the current compilation into the provided list of compilations.</param>
        /// <param name="copyoutTemplateInstanceDelegate">The method to to invoke to copy out the templates from the current compilation into the provided directory.</param>
        /// <param name="consistencyCheck">The delegate to be called, when a unset, effects the generation of the firstSetFileName.</param>
        /// <param name="checkoutFilesDelegate">The method to invoke to check out the list of documents.</param>
        /// <param name="rebuildFilesDelegate">The method to invoke to rebuild the list of document found in the specified directory.</param>
        /// <param name="getCompilationDelegate">The delegate to be called to download a select compilation that will be operated on.</param>
        /// <param name="repackCompilationDelegate">The delegate to invoke to generate the image and resource archives for the provided set of documents.</param>
        /// <returns>The represention of the open documents to close and pack, the image compilation to pack where a reference to a resource should be, and its id.</returns>
        public virtual CompilationSelectResult SelectDocumentForOperation(bool confirm, string commandName, bool showInconsistentAsError,
            SaveSettings saveSettings, RebuildSetting rebuildOption, RetainSetting retainSetting, GetDocumentsDelegate getFilesForSaveDelegate, SaveDocumentsDelegate saveFilesDelegate,
            Func<int[]> mapTemplateInstanceDelegate, Action<int[]> copyoutTemplateInstanceDelegate, TemplateComponentConsistencyCheckDelegate consistencyCheck, Func<SelectedCommandResult> checkoutFilesDelegate, SetDocumentsDelegate rebuildFilesDelegate,
            GetDocumentCompilationDelegate getCompilationDelegate, RepackCompilation repackCompilationDelegate)
        {
            // Without UI, the result reports not cancelled, with a null selector and zero nodes,
            // so callers must handle a null selector.
            return new CompilationSelectResult(false, null, 0);
        }
        #endregion
    }
}
