/*
 * Contract between an application integration and the document system. It is initialized with the
 * host's IApplicationApi, runs Command values and reports each outcome as a SelectedCommandResult,
 * fetches files from the server, keeps recent files and drives open dialogs. Subscribers see
 * commands before and after they execute, and they also see check-ins, logins and per-command
 * document selection. They answer save and rebuild requests through handlers that return a bool to
 * the client.
 */
using System;
using System.Windows.Forms;

using Norlarel.Client;

namespace Norlarel.Integrations.Common
{
    public interface IDocumentSystemClient
    {
        void Initialize(IApplicationApi applicationApi);
        bool IsAuthenticated { get; }
        SelectedCommandResult Execute(Command command);
        SelectedCommandResult Execute(Command command, ICommandParameters commandParameters);
        SessionData GetLastSessionData();
        string SystemName { get; }
        string UserName { get; }
        string UserUniqueId { get; }
        /// <summary>
        /// Returns the fetched file and hands any extra files back through additionlFiles, which
        /// implementations must always assign.
        /// </summary>
        FileFromServer GetFileFromServer(string id, GetOperation getOperation, VersionToGet versionToGet, out string[] additionlFiles);
        string GetObjectDisplayName(string id);
        bool EnableProcessingForm { get; set; }

        bool CloseDocumentsBeforeRegistration { get; set; }

        //Just to make sure that only one operation is done at a time
        bool IsExecutingCommand { get; }

        string[] AvailableSystemNames { get; }
        string CheckoutFolder { get; }
        string ActiveConfiguration { get; }

        //Control user interaction
        bool NoUserInteractionIfPossible { set; }

        UserInteractionLevel UserInteractionLevel { get; set; }

        //Controlling when Replace dialog is needed
        Command[] CommandsSupportingRebuildRequest { get; set; }
        Command[] CommandsRequiringRebuild { get; set; }

        //Recent file lists
        NorlarelFileInfo GetRecentFile(int index, out bool available);
        /// <summary>
        /// Recent files are added by an int version id but read back by list index through
        /// GetRecentFile.
        /// </summary>
        void AddRecentFile(int fileVersionid);

        //Enables register to be forced even on latest version
        bool AlwaysForceNewDuringRegister { get; set; }

        void AssertDocumentStructureIsLatestVersion(string fileName);

        //Open form
        CustomOpenMode SelectFilesToOpen(IWin32Window window, string windowTitle, string[] extensions, bool askToCopyOutPreviews, out string[] fileNames, bool enableCheckout, bool warnIfNotLatest, bool allowMultipleFiles);

        /// <summary>
        /// Unlike SelectFilesToOpen, this reports its outcome as a bool instead of a
        /// CustomOpenMode. It also returns additional files through a second out parameter.
        /// </summary>
        bool CustomOpen(
            IWin32Window window, 
            string windowTitle, 
            string[] extensions, 
            bool askToCopyOutPreviews, 
            out string[] fileNames,
            out string[] additionalFiles, 
            bool enableCheckout, 
            bool enableCopyOut, 
            bool warnIfNotLatest, 
            bool allowMultipleFiles);

        //Operation events

        event EventHandler<BeforeExecuteCommandEventArgs> OnBeforeExecuteCommand;
        event EventHandler<AfterExecuteCommandEventArgs> OnAfterExecuteCommand;

        event EventHandler OnBeforeCheckin;
        event EventHandler OnAfterCheckin;

        //Session events
        event EventHandler OnLoggedIn;
        event EventHandler OnLoggedOut;

        //Command level selection events
        event SelectDocumentsEventHandler OnSelectDocumentsForCheckin;
        /// <summary>
        /// All selection events share SelectDocumentsEventHandler and receive the running Command
        /// and a CompilationSelector.
        /// </summary>
        event SelectDocumentsEventHandler OnSelectDocumentsForCheckout;
        event SelectDocumentsEventHandler OnSelectDocumentsForCancelCheckout;
        event SelectDocumentsEventHandler OnSelectDocumentsForGetLatestVersion;
        event SelectDocumentsEventHandler OnSelectDocumentsForProperties;
        event SelectDocumentsEventHandler OnSelectDocumentsForReplace;

	    /// <summary>
	    /// SaveDocument and RebuildDocument use DocumentEventHanlder, so each subscriber returns a
	    /// bool to the client.
	    /// </summary>
	    event DocumentEventHanlder SaveDocument;
        event DocumentEventHanlder RebuildDocument;
    }
}
