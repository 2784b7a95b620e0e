using System;
using System.Windows.Forms;

using Norlarel.Contracts;
using Norlarel.Common.Resources;
using Norlarel.Integrations.Compilations;

namespace Norlarel.Integrations.Common
{
    /// <summary>
    /// Defines the class object that communicates with the
    /// user for operational interactions.
    /// </summary>
    internal class UserInteraction : UserInteractionBase
    {
        #region Constructors
        /// <summary>Initializes a new instance of the <see cref="UserInteraction"/> class given the targeted application,</summary>
        /// <param name="api">The <c>IApplicationApi</c> instance.</param>
        public UserInteraction(IApplicationApi api)
            : base(api)
        {
        }
        #endregion

        #region Document Information
        /// <summary>
        /// Initiates the view of the document information.
        /// </summary>
        /// <param name="compilation">The compilation of documents.</param>
        /// <param name="displayFileStatus">If <c>true</c> display file status otherwise do not.</param>
        public override void ShowDocumentInformation(ApplicationIntegrationDocumentCompilation compilation, bool displayFileStatus)
        {
            // The title comes from resources under "Dialog.DocumentInformation.Title"; the call
            // forwards to the four-argument overload, which is the only one that builds the
            // dialog.
            ShowDocumentInformation(compilation,
                NorlarelFileResourceManager.Get().GetString("Dialog.DocumentInformation.Title"),
                displayFileStatus);
        }
        /// <summary>
        /// Initiates the view of the document information.
        /// </summary>
        /// <param name="compilation">The compilation of documents.</param>
        /// <param name="dialogTitle">The title of the dialog displayed.</param>
        /// <param name="displayFileStatus">If <c>true</c> display file status otherwise do not.</param>
        public override void ShowDocumentInformation(ApplicationIntegrationDocumentCompilation compilation, string dialogTitle, bool displayFileStatus)
        {
            // The preview flag is read from the application API each time, so a host that stops
            // supporting previews is honoured on the next dialog without rebuilding this object.
            using (var form = new DocumentInformationForm2(dialogTitle, compilation, displayFileStatus, ApplicationApi.SupportsPreviewImage))
            {
                // The dialog is modal and owned by the host window, and the using block disposes
                // it once it closes; its result is not inspected.
                form.ShowDialog(OwnerWindow);
            }
        }
        /// <summary>
        /// Initiates the view of the document information.
        /// </summary>
        /// <remarks>The title of the documentation information dialog is provided via resources accessed by calling <c>NorlarelFileResourceManager.Get()</c>
        /// querying: <c>Dialog.DocumentInformation.Title</c>.</remarks>
        /// <param name="documents">The list of document paths whose information is to be viewed.</param>
        public override void ShowDocumentInformation(ApplicationIntegrationDocumentCompilation documents)
        {
            // This goes through the two-argument overload and then on to the four-argument one,
            // which means file status is hidden unless a caller asks for it.
            ShowDocumentInformation(documents, NorlarelFileResourceManager.Get().GetString("Dialog.DocumentInformation.Title"));
        }
        /// <summary>
        /// Initiates the view of the document information.
        /// </summary>
        /// <param name="documents">The list of document paths whose information is to be viewed.</param>
        /// <param name="title">The title of the dialog displayed.</param>
        public override void ShowDocumentInformation(ApplicationIntegrationDocumentCompilation documents, string title)
        {
            // File status is off by default here, matching the single-argument overload.
            ShowDocumentInformation(documents, title, false);
        }
        #endregion

        #region User Selection for a Compilation
        /// <summary>
        /// Selects a compilation given a particular operation.
        /// </summary>
        /// <param name="confirm">If <c>true</c>, ask the user to confirm an early exit.</param>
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
        public override CompilationSelectResult SelectDocumentForOperation(bool confirm, string commandName, bool showInconsistentAsError,
            SaveSettings saveSettings, RebuildSetting rebuildOption, RetainSetting retainSetting, GetDocumentsDelegate getFilesForSaveDelegate, SaveDocumentsDelegate saveFilesDelegate,
            Func<int[]> mapTemplateInstanceDelegate, Action<int[]> copyoutTemplateInstanceDelegate, TemplateComponentConsistencyCheckDelegate consistencyCheck, Func<SelectedCommandResult> checkoutFilesDelegate, SetDocumentsDelegate rebuildFilesDelegate,
            GetDocumentCompilationDelegate getCompilationDelegate, RepackCompilation repackCompilationDelegate)
        {
            // The command name is passed as a format argument, so both the title and the forward
            // button text name the operation being run.
            var title = NorlarelFileResourceManager.Get().GetString("Dialog.SelectDocument.Title", commandName);
            var okButtonText = NorlarelFileResourceManager.Get().GetString("Dialog.SelectDocument.Forward", commandName);

            // All the delegates are handed to the wizard, which may call them while it is being
            // built or shown; the using block disposes the form on every return path, including
            // the early ones.
            using (var form = new SelectionWizardForm(
                ApplicationApi, title, okButtonText, showInconsistentAsError,
                saveSettings, rebuildOption, retainSetting, getFilesForSaveDelegate, saveFilesDelegate,
                mapTemplateInstanceDelegate,copyoutTemplateInstanceDelegate,
                consistencyCheck, checkoutFilesDelegate, rebuildFilesDelegate, getCompilationDelegate, repackCompilationDelegate))
            {
                // When the wizard reports an early exit, it is never shown; the result is built
                // from whatever selection it has already made.
                if (form.EarlyExitAvailable)
                {
                    // Only when confirmation is requested is the user asked; otherwise the early
                    // exit goes ahead without a prompt.
                    if (confirm)
                    {
                        // This box is owned by ApplicationApi.OwnerWindow directly, the same
                        // window that OwnerWindow returns.
                        var result = MessageBox.Show(
                            ApplicationApi.OwnerWindow,
                            NorlarelFileResourceManager.Get().GetString("Dialog.SelectDocument.Confirm"),
                            title, MessageBoxButtons.YesNoCancel);

                        // If you do not want to early exit and confirmed.
                        if (result != DialogResult.Yes)
                            return new CompilationSelectResult(true, form.Selector, form.NumberOfSelectedNodes);

                        // Else your do want the early exit so do not confirm it.
                        return new CompilationSelectResult(false, form.Selector, form.NumberOfSelectedNodes);  
                    }
                    
                    // If there was no confirmation do early exit.
                    return new CompilationSelectResult(false, form.Selector, form.NumberOfSelectedNodes);
                }
                
                // Otherwise, else handle displaying the whole selection wizard.
                form.StartPosition = FormStartPosition.CenterParent;

                // Pass down whether or not we will be displaying the preview image that is generated from the html display.
                form.DisplayPreiviewImage = ApplicationApi.SupportsPreviewImage;

                // The first result argument means cancelled; any result other than OK, including
                // Cancel or Abort without an error, is reported as a cancellation.
                var dialogResult = form.ShowDialog(OwnerWindow);
                // On Abort, an error captured by the wizard is rethrown on the caller's thread
                // rather than shown, so the caller sees the failure.
                if (dialogResult == DialogResult.Abort && form.Error != null)
                    throw form.Error;

                // If the user cancelled then return false.
                return new CompilationSelectResult(dialogResult != DialogResult.OK, form.Selector, form.NumberOfSelectedNodes);
            }
        }
        #endregion

        /// <summary>Displays the exception message in its own modal window.</summary>
        /// <param name="commandName">The command that was selected in which the exception occurred.</param>
        /// <param name="exception">The exception object that was thrown.</param>
        /// <returns>Return <c>true</c>, resumes processing, otherwise return <c>false</c> to exit.</returns>
        /// <remarks>The <see cref="OperationException"/> is the likely exception to call this method.</remarks>
        public override bool ShowExceptionMessage(string commandName, System.Exception exception)
        {
            // The dialog is disposed after it closes; CommandName and Exception must be set before
            // ShowDialog so that it can render them.
            using (var dlg = new ExceptionMessageForm())
            {
                dlg.CommandName = commandName;
                dlg.Exception = exception;

                // The dialog's result is ignored.
                dlg.ShowDialog(OwnerWindow);
            }

            // This override always returns true, so processing resumes, whereas the base class
            // returns false.
            return true;
        }

        /// <summary>
        /// Prompts the user to select a document, using the built-in open dialog, or display a window explorer to a working directory
        /// that can be user provided creating a custom open.
        /// </summary>
        /// <returns>OpenResult object.</returns>
        public override CustomOpenResult SelectCustomOrBuiltinOpen()
        {
            // With no title and no recent-file delegate, the dialog keeps its own default text and
            // offers no recent files.
            return SelectCustomOrBuiltinOpen(OwnerWindow, string.Empty, null);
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
        public override CustomOpenResult SelectCustomOrBuiltinOpen(IWin32Window window, string windowTitle, GetRecentFileDelegate getRecentFileDelegate)
        {
            // A null delegate is allowed and means recent files are not handled.
            using (var dialog = new FileOpenDialog(getRecentFileDelegate))
            {
                // A null or empty title leaves the dialog's designer-set caption in place.
                if (!string.IsNullOrEmpty(windowTitle))
                    dialog.Text = windowTitle;

                // Any result other than OK counts as a cancel, so closing the window is the same
                // as pressing Cancel.
                if (dialog.ShowDialog(window) != DialogResult.OK)
                    return new CustomOpenResult(CustomOpenMode.UserCancelled);

                if (dialog.UseCustomOpen)
                {
                    // A recent-file id of zero or less means no recent file was picked, so the
                    // result falls back to a plain custom open; checkout chooses Checkout over
                    // Copyout.
                    if (dialog.SelectedRecentFileId > 0)
                        return new CustomOpenResult(CustomOpenMode.RecentFile, dialog.SelectedRecentFileId, 
                            dialog.SelectedRecentFileDoCheckout ? CustomOpenOperation.Checkout : CustomOpenOperation.Copyout, dialog.SelectedRecentFileName);
                    else
                        return new CustomOpenResult(CustomOpenMode.CustomOpen);
                }
                else
                    return new CustomOpenResult(CustomOpenMode.BuiltInOpen);
            }
        }

    }
}
