/*
 * Runs document-management commands for a host application. Each Command value is mapped to a
 * private handler, and Execute dispatches to it once Initialize has supplied the IApplicationApi.
 * Most handlers follow one path. They parse the open documents into a compilation and store the
 * server status in CurrentSessionData. A selector dialog then lets the user choose nodes, and the
 * server call is wrapped in the host's OperationPrepare, OperationCompleted or OperationCancelled,
 * and OperationCleanup. Server and account behaviour comes from virtual hooks such as
 * ServerPerformOperation, GetStatusFromServer and DoLogOn; the defaults do nothing, cancel or
 * throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;
using Norlarel.Client;
using Norlarel.Common.Resources;
using Norlarel.Contracts;
using Norlarel.Integrations.Common.Forms;
using Norlarel.Compilations;
using Norlarel.Integrations.Compilations;
using Norlarel.IO;
using System.Threading;

namespace Norlarel.Integrations.Common
{
    public abstract class DocumentSystemClient : IDocumentSystemClient
    {
        /// <summary>
        /// Raised by Execute only after the Initialize check and the handler lookup have passed,
        /// just before the handler runs. An unmapped command, or a call before Initialize, never
        /// raises it.
        /// </summary>
        public event EventHandler<BeforeExecuteCommandEventArgs> OnBeforeExecuteCommand;
        /// <summary>
        /// Raised from Execute's finally block, so it fires for every Execute call, including calls
        /// that threw before the handler ran. In those cases the reported result is Failure, the
        /// value result starts with.
        /// </summary>
        public event EventHandler<AfterExecuteCommandEventArgs> OnAfterExecuteCommand;
        /// <summary>
        /// OnBeforeCheckin fires inside the Checkin handler once the authentication and
        /// checkout-folder checks have passed. OnAfterCheckin fires only when
        /// CheckinCurrentStructure reaches its end, never on a cancel or an exception.
        /// </summary>
        public event EventHandler OnBeforeCheckin;
        public event EventHandler OnAfterCheckin;
        /// <summary>
        /// OnLoggedIn is raised only when DoLogOn returns Success and IsAuthenticated is true
        /// afterwards. OnLoggedOut is raised after every log-off attempt whatever its outcome,
        /// because it sits in a finally block.
        /// </summary>
        public event EventHandler OnLoggedIn;
        public event EventHandler OnLoggedOut;

        /// <summary>
        /// Each selection event receives the command and the selector built for the dialog, after
        /// the default nodes have been selected, so a handler can change the preselection before
        /// the user sees it. The GetLatestVersion event is raised for both GetLatestVersion and
        /// GetSpecificVersion, with the actual command passed.
        /// </summary>
        public event SelectDocumentsEventHandler OnSelectDocumentsForCheckin;
        public event SelectDocumentsEventHandler OnSelectDocumentsForCheckout;
        public event SelectDocumentsEventHandler OnSelectDocumentsForCancelCheckout;
        public event SelectDocumentsEventHandler OnSelectDocumentsForGetLatestVersion;
        public event SelectDocumentsEventHandler OnSelectDocumentsForProperties;
        public event SelectDocumentsEventHandler OnSelectDocumentsForReplace;
        public event SelectDocumentsEventHandler OnSelectDocumentsForImportNewVersion;

        /// <summary>
        /// Callbacks with a boolean result, supplied by the host. When no handler is attached, the
        /// save and rebuild steps report success without doing anything.
        /// </summary>
        public event DocumentEventHanlder SaveDocument;
        public event DocumentEventHanlder RebuildDocument;

        /// <summary>
        /// Passes the command and the selector straight through. When the event has no subscribers
        /// the handler is null and nothing is called.
        /// </summary>
        private void FireSelectDocumentsEventHandler(SelectDocumentsEventHandler handler, Command command, CompilationSelector<string, IDocumentInformation> selector)
        {
            if (handler == null)
                return;
            handler(command, selector);
        }

        private void FireLoggedIn()
        {
            FireEventHandler(OnLoggedIn);
        }

        private void FireLoggedOut()
        {
            FireEventHandler(OnLoggedOut);
        }

        /// <summary>
        /// Raises a parameterless event with this client as sender. Check-in and login
        /// notifications use it.
        /// </summary>
        private void FireEventHandler(EventHandler eventHandlerToFire)
        {
            if (eventHandlerToFire == null)
                return;
            eventHandlerToFire(this, EventArgs.Empty);
        }

        /// <summary>
        /// Set once, by Initialize. It stays null until then, and Execute refuses to run any
        /// command while it is null.
        /// </summary>
        protected IApplicationApi ApplicationApi { get; private set; }

        /// <summary>
        /// Defaults for the descriptive properties: empty strings, and no system names, until a
        /// derived class overrides them. An empty CheckoutFolder makes VerifyCheckoutFolderIsValid
        /// throw, so the commands that check the folder cannot run with this default.
        /// </summary>
        public virtual string SystemName
        {
            get { return string.Empty; }
        }

        public virtual string UserName
        {
            get { return string.Empty; }
        }

        public virtual string UserUniqueId
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Gate for most commands. AssertUserIsAuthenticated throws when it is false, while
        /// SelectFilesToOpen, OpenCheckoutFolder, GetInformationInternal and
        /// AssertDocumentStructureIsLatestVersion take a quiet fallback instead.
        /// </summary>
        public abstract bool IsAuthenticated
        {
            get;
        }

        public virtual string[] AvailableSystemNames
        {
            get { return new string[0]; }
        }

        public virtual string CheckoutFolder
        {
            get { return string.Empty; }
        }

        public virtual string ActiveConfiguration
        {
            get { return string.Empty; }
        }

        public string CheckinFolder
        {
            get;
            set;
        }

        /// <summary>
        /// When true, CheckinCurrentStructure shows a ProcessingForm through ShowParallelDialog and
        /// drives its step counter. When false the form is never created, and null is passed
        /// wherever a progress report is expected.
        /// </summary>
        public bool EnableProcessingForm
        {
            get;
            set;
        }

        /// <summary>
        /// Decides when check-in calls the host's OperationPrepare. When true it is called before
        /// ServerPrepareOperation, and a cancel there is reported back through OperationCancelled.
        /// When false it is called only once ServerPrepareOperation has not cancelled.
        /// </summary>
        public bool CloseDocumentsBeforeRegistration
        {
            get;
            set;
        }

        /// <summary>
        /// A command listed in CommandsRequiringRebuild gets RequireRebuild, and one listed only in
        /// CommandsSupportingRebuildRequest gets AskForRebuild. A command in both lists gets
        /// RequireRebuild, because that list is checked first. Both start empty, so rebuild is
        /// disabled by default.
        /// </summary>
        public Command[] CommandsSupportingRebuildRequest
        {
            get;
            set;
        }

        public Command[] CommandsRequiringRebuild
        {
            get;
            set;
        }

        /// <summary>
        /// The save requirement given to the selection dialog, used only by Checkin, Register and
        /// CheckinCheckout; the other commands pass a fixed setting. The constructor sets it to
        /// RequireSaveAllDocuments.
        /// </summary>
        public SaveSettings SaveSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Used only by the Checkout selection dialog; every other command passes
        /// RetainSetting.Disabled.
        /// </summary>
        public RetainSetting RetainSetting
        {
            get;
            set;
        }

        /// <summary>
        /// Holds either a UserInteractionBase or a UserInteraction, chosen by
        /// SetUserInteractionLevelImpl. It stays null until Initialize or a level change assigns
        /// it, so any command that uses it must run after Initialize.
        /// </summary>
        private UserInteractionBase UserInteraction
        {
            get;
            set;
        }

        /// <summary>
        /// True from the start of Execute until its finally block ends. A handler called directly,
        /// such as the public LogOn, does not change it.
        /// </summary>
        public bool IsExecutingCommand
        {
            get;
            protected set;
        }

        /// <summary>
        /// Write-only shortcut: true selects TryToHideAllDialogs and false selects ShowAllDialogs.
        /// It goes through the UserInteractionLevel setter, so a value equal to the current level
        /// is ignored.
        /// </summary>
        public bool NoUserInteractionIfPossible
        {
            set
            {
                if (value)
                {
                    UserInteractionLevel = Common.UserInteractionLevel.TryToHideAllDialogs;
                }
                else
                {
                    UserInteractionLevel = Common.UserInteractionLevel.ShowAllDialogs;
                }
            }
        }

        /// <summary>
        /// Backing field, assigned only in SetUserInteractionLevelImpl, which also rebuilds
        /// UserInteraction to match.
        /// </summary>
        private UserInteractionLevel _userInteractionLevel;
        public UserInteractionLevel UserInteractionLevel
        {
            get
            {
                return _userInteractionLevel;
            }
            // A value equal to the stored one is skipped, so UserInteraction is not rebuilt.
            // Before Initialize the stored value is the enum's default, so setting that value then
            // is skipped too.
            set
            {
                if (value == _userInteractionLevel)
                    return;
                SetUserInteractionLevelImpl(value);
            }
        }

        public bool AlwaysForceNewDuringRegister
        {
            get;
            set;
        }

        public bool AddTopLevelFilesToRecentFilesOnRegister
        {
            get;
            set;
        }

        /// <summary>
        /// The session of the most recent parse. ParseDocumentsAndGetInformation replaces it,
        /// GetInformationInternal sets it to null when the user is not logged in, and
        /// ImportNewVersion replaces it partway through. Handlers read it after the selection
        /// dialog has called their getCompilationDelegate, which fills it.
        /// </summary>
        private SessionData CurrentSessionData
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the stored session object, which is null until a command has parsed documents.
        /// </summary>
        public SessionData GetLastSessionData()
        {
            return CurrentSessionData;
        }

        /// <summary>
        /// Executes a command.
        /// </summary>
        /// <param name="command">Command to execute.</param>
        /// <param name="commandParameters">Extension data for the command, a set of parameters. Is null if no extra data are specified.
        /// This argument allows derived classes to pass extra data to the methodes used when the given command is executed.</param>
        /// <returns>Indicaes the result of the command.</returns>
        private delegate SelectedCommandResult CommandMethod(ICommandParameters commandParameters);

        /// <summary>
        /// The command map is built here, so any instance can look up handlers. UserInteraction and
        /// ApplicationApi are not set until Initialize runs.
        /// </summary>
        protected DocumentSystemClient()
        {
            CommandsSupportingRebuildRequest = new Command[0];
            CommandsRequiringRebuild = new Command[0];
            SaveSettings = SaveSettings.RequireSaveAllDocuments;
            IsExecutingCommand = false;
            InitializeCommandsToExecute();
            AddTopLevelFilesToRecentFilesOnRegister = true;
        }

        /// <summary>
        /// Keyed by Command. Each value is a delegate bound to this instance, so virtual handlers
        /// such as LogOff, GetInformation, Properties and Replace reach a derived override.
        /// </summary>
        private Dictionary<Command, CommandMethod> _commandsToExecuteMapping;

        private void InitializeCommandsToExecute()
        {
            _commandsToExecuteMapping = new Dictionary<Command, CommandMethod>();
            _commandsToExecuteMapping.Add(Command.LogOn, this.LogOn);
            _commandsToExecuteMapping.Add(Command.LogOff, this.LogOff);
            _commandsToExecuteMapping.Add(Command.LogOffCancelAutoLogin, this.LogOffCancelAutoLogin);
            _commandsToExecuteMapping.Add(Command.GetInformation, this.GetInformation);
            _commandsToExecuteMapping.Add(Command.Properties, this.Properties);
            _commandsToExecuteMapping.Add(Command.Replace, this.Replace);
            _commandsToExecuteMapping.Add(Command.Register, this.Register);
            _commandsToExecuteMapping.Add(Command.Checkin, this.Checkin);
            _commandsToExecuteMapping.Add(Command.Checkout, this.CheckOut);
            _commandsToExecuteMapping.Add(Command.CancelCheckout, this.CancelCheckOut);
            _commandsToExecuteMapping.Add(Command.GetLatestVersion, this.GetLatestVersion);
            _commandsToExecuteMapping.Add(Command.GetSpecificVersion, this.GetSpecificVersion);
            _commandsToExecuteMapping.Add(Command.InsertExternalReference, this.InsertExternalReference);
            _commandsToExecuteMapping.Add(Command.OpenCheckoutFolder, this.OpenCheckoutFolder);
            _commandsToExecuteMapping.Add(Command.About, this.About);
            _commandsToExecuteMapping.Add(Command.Open, this.Open);
            _commandsToExecuteMapping.Add(Command.UpdateLinks, this.UpdateLinks);
            _commandsToExecuteMapping.Add(Command.CheckoutAndOpen, this.CheckoutAndOpen);
            _commandsToExecuteMapping.Add(Command.CopyStructure, this.CopyStructure);
            _commandsToExecuteMapping.Add(Command.ImportNewVersion, this.ImportNewVersion);
            _commandsToExecuteMapping.Add(Command.CheckinCheckout, this.CheckinCheckout);
            // Guard that the map covers every Command value but one. With the 21 entries above,
            // the enum must have exactly 22 members; adding a member without an entry, or an entry
            // without a member, fails this assertion.
            Validator.AssertTrue(
                _commandsToExecuteMapping.Keys.Count == Enum.GetValues(typeof(Command)).Length - 1,
                "CommandsToDispatch does not contain all Command enum values"
            );
        }

        /// <summary>
        /// Must be called exactly once, before Execute; a second call throws even when it passes
        /// the same object. The starting level is applied through SetUserInteractionLevelImpl
        /// directly, skipping the setter's equality check, so UserInteraction is always created
        /// here.
        /// </summary>
        public virtual void Initialize(IApplicationApi applicationApi)
        {
            Validator.MustNotBeNull(applicationApi, "applicationApi");

            if (ApplicationApi != null)
            {
                throw new InvalidOperationException("Initialize has already been called");
            }

            ApplicationApi = applicationApi;

            SetUserInteractionLevelImpl(Common.UserInteractionLevel.ShowAllDialogs);
        }

        /// <summary>
        /// Default recent-file source: there are no entries, and available is false for every
        /// index. SelectFilesToOpen passes this method to the chooser dialog as its recent-file
        /// lookup.
        /// </summary>
        public virtual NorlarelFileInfo GetRecentFile(int index, out bool available)
        {
            available = false;
            return null;
        }

        /// <summary>
        /// Does nothing by default. The open paths call it with the version id of each file they
        /// open.
        /// </summary>
        public virtual void AddRecentFile(int fileversionId)
        {
        }

        /// <summary>
        /// By default every file counts as current, so the not-latest-version message never appears
        /// unless a derived class overrides this.
        /// </summary>
        protected virtual bool CheckIslatestVersion(string[] filenames)
        {
            return true;
        }

        /// <summary>
        /// When the check fails, shows a single information box for the whole batch, naming no
        /// files.
        /// </summary>
        private void CheckIfOpenedFilesAreLatestVersion(params string[] filenames)
        {
            if (!CheckIslatestVersion(filenames))
            {
                MessageBox.Show(ApplicationApi.OwnerWindow, ((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.NotLatestVersion"), ApplicationApi.IntegrationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Returns which open path the host should take. When the user is not logged in it returns
        /// BuiltInOpen without showing a dialog and leaves fileNames empty. Otherwise the user
        /// chooses a recent file, the custom server open or the host's own open, or cancels. Only a
        /// result of CustomOpen comes back with file names.
        /// </summary>
        public CustomOpenMode SelectFilesToOpen(IWin32Window window, string windowTitle, string[] extensions, bool askToCopyOutPreviews, out string[] fileNames, bool enableCheckout, bool warnIfNotLatest, bool allowMultipleFiles)
        {
            fileNames = new string[0];

            if (!IsAuthenticated)
            {
                return CustomOpenMode.BuiltInOpen;
            }

            var selection = UserInteraction.SelectCustomOrBuiltinOpen(window, windowTitle, GetRecentFile);
            var openmode = selection.OpenMode;

            switch (openmode)
            {
                // A recent file already present in the checkout folder is used as it is. Otherwise
                // it is fetched from the server by its version id, checked out or copied out
                // according to the operation the user chose, and the extra files fetched with it
                // join the latest-version check.
                case CustomOpenMode.RecentFile:
                    {
                        var path = Path.Combine(CheckoutFolder, selection.RecentFileName);
                        string[] additionalfilenames;
                        if (File.Exists(path))
                        {
                            fileNames = new string[] { path };
                        }
                        else
                        {
                            // VersionToGet.Exact asks for the remembered version id rather than
                            // the newest version.
                            var fileinfo = GetFileFromServer(selection.RecentFileId.ToString(), selection.CustomOpenOperation == CustomOpenOperation.Checkout ? GetOperation.CheckOutFile : GetOperation.CopyOutFile, VersionToGet.Exact, out additionalfilenames);
                            fileNames = new string[] { fileinfo.FileName };
                            if (warnIfNotLatest)
                            {
                                CheckIfOpenedFilesAreLatestVersion(additionalfilenames.Concat(fileNames).ToArray());
                            }
                        }
                        // Called for both the local and the fetched case, with the version id the
                        // chooser returned.
                        this.AddRecentFile(selection.RecentFileId);
                        return CustomOpenMode.CustomOpen;
                    }

                case CustomOpenMode.UserCancelled:
                    {
                        return CustomOpenMode.UserCancelled;
                    }

                // Server open in which copy-out is always enabled and previews are not offered,
                // unlike CustomOpen, where the caller chooses both.
                case CustomOpenMode.CustomOpen:
                    {
                        string[] additionalfilenames;

                        NorlarelFileIdentifier[] files;
                        if (this.HandleSelectFilesToOpen(window, windowTitle, extensions, false, out files, out additionalfilenames, enableCheckout, true, allowMultipleFiles) != DialogResult.OK)
                        {
                            return CustomOpenMode.UserCancelled;
                        }

                        fileNames = files.Select(f => f.FileName).ToArray();

                        // A returned file that is missing on disk aborts the command with a
                        // warning. Files earlier in the array have already been added to the
                        // recent list by then.
                        foreach (var file in files)
                        {
                            if (!File.Exists(file.FileName))
                            {
                                throw new NorlarelWarningException(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.DocumentMissing", file.FileName));
                            }

                            this.AddRecentFile(file.VersionId);
                        }

                        if (warnIfNotLatest)
                        {
                            CheckIfOpenedFilesAreLatestVersion(additionalfilenames.Concat(fileNames).ToArray());
                        }

                        return CustomOpenMode.CustomOpen;
                    }

                case CustomOpenMode.BuiltInOpen:
                    {
                        return CustomOpenMode.BuiltInOpen;
                    }

                // An unknown mode fails the assertion; if execution continues past it, the call is
                // treated as cancelled.
                default:
                    {
                        Validator.ShouldNeverReachHere();
                        return CustomOpenMode.UserCancelled;
                    }
            }
        }

        /// <summary>
        /// Overload that discards the extra files fetched together with the selection.
        /// </summary>
        public bool CustomOpen(IWin32Window window, string windowTitle, string[] extensions, bool askToCopyOutPreviews, out string[] fileNames, bool enableCheckout, bool enableCopyOut, bool warnIfNotLatest, bool allowMultipleFiles)
        {
            string[] additionalFiles;

            return this.CustomOpen(window, windowTitle, extensions, askToCopyOutPreviews, out fileNames, out additionalFiles, enableCheckout, enableCopyOut, warnIfNotLatest, allowMultipleFiles);
        }

        /// <summary>
        /// Returns false, with fileNames null, when the dialog is not confirmed with OK. On
        /// success, every chosen version id is added to the recent files before the optional
        /// latest-version check.
        /// </summary>
        public bool CustomOpen(IWin32Window window, string windowTitle, string[] extensions, bool askToCopyOutPreviews, out string[] fileNames, out string[] additionalFiles, bool enableCheckout, bool enableCopyOut, bool warnIfNotLatest, bool allowMultipleFiles)
        {
            fileNames = null;
            NorlarelFileIdentifier[] files;

            if (this.HandleSelectFilesToOpen(window, windowTitle, extensions, askToCopyOutPreviews, out files, out additionalFiles, enableCheckout, enableCopyOut, allowMultipleFiles) != DialogResult.OK)
            {
                return false;
            }

            fileNames = files.Select(f => f.FileName).ToArray();

            foreach (var file in files)
            {
                this.AddRecentFile(file.VersionId);
            }

            if (warnIfNotLatest)
            {
                CheckIfOpenedFilesAreLatestVersion(additionalFiles);
            }

            return true;
        }

        /// <summary>
        /// Derived classes show the server file dialog and return the chosen files. Callers treat
        /// any result other than DialogResult.OK as a cancel and do not read the out values.
        /// </summary>
        public abstract DialogResult HandleSelectFilesToOpen(IWin32Window window, string windowTitle, string[] extensions, bool askToCopyOutPreviews, out NorlarelFileIdentifier[] files, out string[] additionalFiles, bool enableCheckOut, bool enableCopyOut, bool allowMultipleFiles);

        /// <summary>
        /// Runs a command with no extension data; the handler receives null parameters.
        /// </summary>
        public SelectedCommandResult Execute(Command command)
        {
            return Execute(command, null);
        }

        /// <summary>
        /// Checks state, looks up the handler, raises the before event, runs the handler through
        /// RunCommand and always raises the after event. An unmapped command surfaces as
        /// ArgumentOutOfRangeException and a missing Initialize as InvalidOperationException. In
        /// both cases the after event still fires, reporting Failure.
        /// </summary>
        public SelectedCommandResult Execute(Command command, ICommandParameters commandParameters)
        {
            SelectedCommandResult result = SelectedCommandResult.Failure;
            try
            {
                IsExecutingCommand = true;

                if (this.ApplicationApi == null)
                {
                    throw new InvalidOperationException("Initialize has not been called");
                }

                // The indexer throws KeyNotFoundException for an unmapped value, and the catch
                // below turns it into ArgumentOutOfRangeException.
                var commandMethod = _commandsToExecuteMapping[command];

                FireBeforeExecuteCommand(command);
                result = RunCommand(commandMethod, command, commandParameters);
            }
            catch (KeyNotFoundException)
            {
                throw new ArgumentOutOfRangeException("command");
            }
            finally
            {
                FireAfterExecuteCommand(command, result);
                IsExecutingCommand = false;
            }

            return result;
        }

        private void FireBeforeExecuteCommand(Command command)
        {
            if (OnBeforeExecuteCommand != null)
                OnBeforeExecuteCommand(this, new BeforeExecuteCommandEventArgs(command));
        }

        private void FireAfterExecuteCommand(Command command, SelectedCommandResult result)
        {
            if (OnAfterExecuteCommand != null)
                OnAfterExecuteCommand(this, new AfterExecuteCommandEventArgs(command, result));
        }

        public virtual string GetCommandName(Command command)
        {
            return command.ToString();
        }

        /// <summary>
        /// Shared error policy for every handler. A CancelCommandException becomes Cancelled. Any
        /// other exception goes to the exception dialog: if ShowExceptionMessage returns true the
        /// result is Failure, otherwise the exception is rethrown to the caller of Execute.
        /// </summary>
        private SelectedCommandResult RunCommand(CommandMethod method, Command command, ICommandParameters commandParameters)
        {
            string commandString = GetCommandName(command);

            try
            {
                // The interaction layer learns the command name before the handler runs. The name
                // comes from GetCommandName, so a derived override applies both here and in the
                // error dialog.
                UserInteraction.OperationStarted(commandString);
                return method(commandParameters);
            }
            catch (CancelCommandException)
            {
                return SelectedCommandResult.Cancelled;
            }
            catch (Exception ex)
            {
                if (UserInteraction.ShowExceptionMessage(GetCommandName(command), ex))
                {
                    return SelectedCommandResult.Failure;
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Warns once about every parsed document that is checked out or copied out but is not the
        /// latest server version; other statuses are skipped. Nothing happens when the user is not
        /// logged in or the host returns no parse. The status query reads no properties and skips
        /// the structure check, and CurrentSessionData is left untouched.
        /// </summary>
        public virtual void AssertDocumentStructureIsLatestVersion(string fileName)
        {
            if (IsAuthenticated == false)
                return;
            ApplicationIntegrationDocumentCompilation documents = this.ApplicationApi.ParseDocument(fileName);
            bool documentsAreParsed = documents != null;
            if (documentsAreParsed == false)
                return;

            SessionData sessionData = GetInformationAboutDocuments(documents, false, false);

            List<string> documentsNotLatestVersion = new List<string>();
            foreach (ITreeNode<IDocumentInformation> node in sessionData.Documents.AllNodes)
            {
                DocumentSessionData docInfo = node.Content.SessionData;
                if (docInfo.ServerStatus != ServerStatus.CopiedOut && docInfo.ServerStatus != ServerStatus.CheckedOut)
                    continue;
                if (docInfo.FileFromServer.IsLatestVersion)
                    continue;
                documentsNotLatestVersion.Add(node.Content.FileName);
            }
            if (documentsNotLatestVersion.Count > 0)
            {
                string warning = ((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.WarnDocumentNotLatestVersion") + "\n" + MakeBulletList(documentsNotLatestVersion);
                ApplicationApi.ShowInformationMessage(warning);
            }
        }

        /// <summary>
        /// Raises SaveDocument for one file. A new name reported through UpdatedFilename is passed
        /// back; a null or empty name leaves updatedFilename null. With no handler attached the
        /// save counts as done.
        /// </summary>
        private bool SaveDocumentForOperation(string fileName, string internalIdentifier, out string updatedFilename)
        {
            updatedFilename = null;
            if (this.SaveDocument != null)
            {
                DocumentEventArgs eventArgs = new DocumentEventArgs(fileName, internalIdentifier);

                bool saved = this.SaveDocument(this, eventArgs);
                if (!string.IsNullOrEmpty(eventArgs.UpdatedFilename))
                {
                    updatedFilename = eventArgs.UpdatedFilename;
                }

                return saved;
            }

            return true;
        }

        /// <summary>
        /// Rebuild counterpart of SaveDocumentForOperation: with no handler attached it reports
        /// success.
        /// </summary>
        private bool RebuilDocumentForOperation(string fileName)
        {
            if (this.RebuildDocument != null)
            {
                return this.RebuildDocument(this, new DocumentEventArgs(fileName, null));
            }

            return true;
        }

        /// <summary>
        /// Opens Explorer on the checkout folder, selecting the active document when that file sits
        /// directly in the folder. Both paths pass through GetFullPath and are compared without
        /// regard to case, so a relative and an absolute spelling of the same folder match. When
        /// the user is not logged in or the folder is missing it returns Success without opening
        /// anything.
        /// </summary>
        private SelectedCommandResult OpenCheckoutFolder(ICommandParameters commandParameters)
        {
            if (IsAuthenticated == false)
                return SelectedCommandResult.Success;
            if (Directory.Exists(this.CheckoutFolder) == false)
            {
                return SelectedCommandResult.Success;
            }
            else
            {
                ApplicationIntegrationDocumentCompilation compilation = this.ApplicationApi.ParseDocuments(ParsingScope.ActiveDocumentWithoutRecursion);
                if (compilation.ActiveNode != null)
                {
                    string filename = compilation.ActiveNode.Content.FileName;
                    // Only the file's direct parent directory is compared, so a file in a
                    // subfolder of the checkout folder falls through to opening the folder itself.
                    if (System.IO.File.Exists(filename) && !string.IsNullOrEmpty(System.IO.Path.GetDirectoryName(filename)))
                    {
                        string checkoutFolder = Path.GetFullPath(this.CheckoutFolder);
                        string folder = Path.GetFullPath(System.IO.Path.GetDirectoryName(filename));
                        if (checkoutFolder.Equals(folder, StringComparison.OrdinalIgnoreCase))
                        {
                            Process.Start("explorer.exe", "/select,\"" + filename + "\"");
                            return SelectedCommandResult.Success;
                        }
                    }
                }
            }
            Process.Start("explorer.exe", "\"" + CheckoutFolder + "\"");
            return SelectedCommandResult.Success;
        }

        /// <summary>
        /// Defaults return null. The CopyStructure drawing lookup, the CopyStructure copy-out
        /// callback and CopyoutDesignLibraryComponents all read the returned arrays, so these
        /// features need overrides that return arrays.
        /// </summary>
        protected virtual NorlarelFileInfo[] GetDirectDrawingsOfComponent(int partId, string drawingFileExtension, string componentFileExtension)
        {
            return null;
        }

        protected virtual FileFromServer[] CopyOutDocuments(int[] versionIds)
        {
            return null;
        }

        private RebuildSetting GetRebuildSettings(Command cmd)
        {
            if (CommandsRequiringRebuild.Contains(cmd))
            {
                return RebuildSetting.RequireRebuild;
            }
            else if (CommandsSupportingRebuildRequest.Contains(cmd))
            {
                return RebuildSetting.AskForRebuild;
            }
            return RebuildSetting.Disabled;
        }

        /// <summary>
        /// Command to open and select a file from  server to update and copy out to a diffent location. Builds on the checkin infrastructure.
        /// </summary>
        private SelectedCommandResult CopyStructure(ICommandParameters commandParameters)
        {
            // The callbacks below are handed to CopyStructureForm, which decides when to call
            // them. In order they cover: files to save, saving, building the selector, preparing
            // the host, finding drawings, copying out, naming copies, updating documents, parsing,
            // closing and opening files, and finally re-parsing and marking documents for
            // check-in.
            using (CopyStructureForm csf = new CopyStructureForm(
                // fetch documents
                () => this.ApplicationApi.GetOpenFilesRequiringSave(Command.CopyStructure),
                // save documents before operation
                this.SaveDocumentForOperation,
                () =>
                {
                    // Parses the active document with its references and replaces
                    // CurrentSessionData, which every later callback reads.
                    ParseDocumentsAndGetInformation(ParsingScope.ActiveDocumentWithRecursion, false);

                    ApplicationIntegrationDocumentCompilation compilation = CurrentSessionData.Documents;
                    CopyStructureDocumentSelector selector = new CopyStructureDocumentSelector(compilation);

                    // Copy structure needs at least one selectable node, and every top node must
                    // already be on the server. A top node with no server file or with status Unregistered
                    // makes the command unavailable.
                    if (selector.NumberOfSelectableNodes < 1 || selector.TopNodes.Any(n => n.Content.SessionData.FileFromServer == null || n.Content.SessionData.FileFromServer.ServerStatus == ServerStatus.Unregistered))
                    {
                        throw new NorlarelInformationException(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.CopyStructureUnavailable"));
                    }

                    // Operations are cleared only once the availability check has passed, and then
                    // the active document is preselected.
                    ResetDocumentSessionData(compilation);
                    selector.SelectNode(compilation.ActiveNode);

                    return selector;
                },
                () =>
                {
                    // Windows that still show a document's unsaved name are pointed at its real
                    // file name before the host prepares the copy.
                    UpdateOpenWindows();
                    this.ApplicationApi.OperationPrepare(Command.CopyStructure, CurrentSessionData.Documents);
                },
                (ITreeNode<IDocumentInformation> node) =>
                {
                    // For a part or assembly whose operation is still GetInformation, the mark set
                    // by the status query, the server's drawings of that component are collected
                    // by document id. Extensions are compared without regard to case, and a file
                    // that matches both extensions gets both lookups.
                    var toCheckIn = new List<NorlarelFileInfo>();

                    if (node.Content.SessionData.Operation == Operation.GetInformation && node.Content.FileName.ToLower().EndsWith(this.ApplicationApi.PartFileExtension.ToLower()))
                    {
                        toCheckIn.AddRange(this.GetDirectDrawingsOfComponent(Convert.ToInt32(node.Content.SessionData.FileFromServer.DocumentIdentifer), this.ApplicationApi.DrawingFileExtension, this.ApplicationApi.PartFileExtension));
                    }
                    if (node.Content.SessionData.Operation == Operation.GetInformation && node.Content.FileName.ToLower().EndsWith(this.ApplicationApi.AssemblyFileExtension.ToLower()))
                    {
                        toCheckIn.AddRange(this.GetDirectDrawingsOfComponent(Convert.ToInt32(node.Content.SessionData.FileFromServer.DocumentIdentifer), this.ApplicationApi.DrawingFileExtension, this.ApplicationApi.AssemblyFileExtension));
                    }

                    return toCheckIn.ToArray();
                },
                // copyout document on server
                (ITreeNode<IDocumentInformation> node) =>
                {
                    // Copies out one document by its integer server id and returns the first file
                    // the server reports.
                    return CopyOutDocuments(new int[] { Convert.ToInt32(node.Content.SessionData.FileFromServer.DocumentIdentifer) })[0];
                },
                (string sourceFilename) =>
                {
                    // Builds the copy's name from optional prefix and postfix resources, where a
                    // missing key yields KeyNotFoundLiteral and is replaced by an empty string.
                    // With prefix 'Copy of ' and no postfix, 'Bracket.prt' becomes 'Copy of
                    // Bracket.prt', or 'Copy of Bracket_2.prt' when that name is already taken.
                    string structureCopyPrefix = ((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("CopyStructure.Filename.Prefix");
                    structureCopyPrefix = structureCopyPrefix == Norlarel.Common.Resources.SynchronizedResourceManger.KeyNotFoundLiteral ? string.Empty : structureCopyPrefix;
                    string structureCopyPostfix = ((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("CopyStructure.Filename.Postfix");
                    structureCopyPostfix = structureCopyPostfix == Norlarel.Common.Resources.SynchronizedResourceManger.KeyNotFoundLiteral ? string.Empty : structureCopyPostfix;

                    string newFilename = Path.Combine(Path.GetDirectoryName(sourceFilename), structureCopyPrefix + Path.GetFileNameWithoutExtension(sourceFilename) + structureCopyPostfix + Path.GetExtension(sourceFilename));
                    string tempFilename = newFilename;
                    int index = 2;
                    while (File.Exists(tempFilename))
                    {
                        // Each candidate is built from newFilename, not from the previous
                        // candidate, so suffixes replace one another: _2, then _3, never _2_3.
                        tempFilename = Path.Combine(Path.GetDirectoryName(newFilename), Path.GetFileNameWithoutExtension(newFilename) + "_" + index.ToString() + Path.GetExtension(newFilename));
                        index++;
                    }
                    return tempFilename;
                },
                (Norlarel.Integrations.Compilations.ApplicationIntegrationDocumentCompilation compilation, bool allowReuseOfRenamedDocument, IProgressReport progressReport) =>
                {
                    this.UpdateDocuments(compilation, allowReuseOfRenamedDocument, progressReport);
                },
                (string filename) =>
                {
                    return this.ApplicationApi.ParseDocumentOnDisk(filename);
                },
                (string filename) =>
                {
                    this.ApplicationApi.CloseDocument(filename);
                },
                (string filename) =>
                {
                    this.ApplicationApi.OpenDocument(filename);
                },
                () =>
                {
                    // Final callback: re-parses every top-level document recursively and marks
                    // each document with no server file, or with status Unregistered, for
                    // check-in. CheckinCurrentStructure then works from this session.
                    ParseDocumentsAndGetInformation(ParsingScope.AllTopLevelDocumentsRecursive, false);

                    foreach (ITreeNode<IDocumentInformation> node in CurrentSessionData.Documents.AllNodes)
                    {
                        if (node.Content.SessionData.FileFromServer == null || node.Content.SessionData.FileFromServer.ServerStatus == ServerStatus.Unregistered)
                        {
                            node.Content.SessionData.Operation = Operation.Checkin;
                        }
                    }
                }
                ))
            {
                csf.Text = ((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("CopyStructure.Title");

                if (csf.ShowDialog() == DialogResult.OK)
                {
                    // The check-in keeps the new documents checked out, then copies the top-level
                    // documents out again and opens them in the host.
                    SelectedCommandResult result = CheckinCurrentStructure(CheckinOption.KeepCheckedOut | CheckinOption.CopyOutAfterSuccessfullCheckin);
                    // On cancel, the parsed top documents are closed and every document file still
                    // Unregistered is deleted. Delete errors are ignored.
                    if (result == SelectedCommandResult.Cancelled)
                    {
                        // Close all parsed documents
                        foreach (var doc in CurrentSessionData.Documents.TopNodes)
                        {
                            this.ApplicationApi.CloseDocument(doc.Content.FileName);
                        }
                        foreach (var doc in CurrentSessionData.Documents.AllNodes)
                        {
                            if (doc.Content.SessionData.ServerStatus ==  ServerStatus.Unregistered)
                            {
                                try
                                {
                                    DeleteFile(doc.Content.FileName);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    return result;
                }
            }

            // Closing the form without OK still reports Success.
            return SelectedCommandResult.Success;
        }

        /// <summary>
        /// Throws when the user is already logged in, and RunCommand shows that as an error. A
        /// result from DoLogOn other than Success is returned unchanged. Success while
        /// IsAuthenticated is still false returns Success without raising OnLoggedIn.
        /// </summary>
        public SelectedCommandResult LogOn(ICommandParameters commandParameters)
        {
            if (IsAuthenticated)
            {
                throw new InvalidOperationException("Already logged on");
            }

            SelectedCommandResult result = DoLogOn();
            if (result != SelectedCommandResult.Success)
            {
                return result;
            }

            if (IsAuthenticated)
            {
                FireLoggedIn();
            }

            return SelectedCommandResult.Success;
        }

        /// <summary>
        /// The default log-on cancels, so a client without an override cannot log in through
        /// Execute.
        /// </summary>
        protected virtual SelectedCommandResult DoLogOn()
        {
            return SelectedCommandResult.Cancelled;
        }

        /// <summary>
        /// The logged-out event fires even when DoLogOff throws or cancels; an override of LogOff
        /// that does not call this base method gives up that guarantee.
        /// </summary>
        public virtual SelectedCommandResult LogOff(ICommandParameters commandParameters)
        {
            try
            {
                return DoLogOff(commandParameters);
            }
            finally
            {
                FireLoggedOut();
            }
        }

        public virtual SelectedCommandResult LogOffCancelAutoLogin(ICommandParameters commandParameters)
        {
            try
            {
                return DoLogOffCancelAutoLogin(commandParameters);
            }
            finally
            {
                FireLoggedOut();
            }
        }

        protected virtual SelectedCommandResult DoLogOff(ICommandParameters commandParameters)
        {
            return SelectedCommandResult.Cancelled;
        }

        protected virtual SelectedCommandResult DoLogOffCancelAutoLogin(ICommandParameters commandParameters)
        {
            return SelectedCommandResult.Cancelled;
        }

        /// <summary>
        /// Shows information for all top-level documents and their references.
        /// </summary>
        public virtual SelectedCommandResult GetInformation(ICommandParameters commandParameters)
        {
            return GetInformationInternal(ParsingScope.AllTopLevelDocumentsRecursive);
        }

        /// <summary>
        /// When logged in, documents are parsed with the structure check and the server status goes
        /// into CurrentSessionData. When not, CurrentSessionData is cleared and the plain parse is
        /// shown. Either way, ParseCompilationInternal throws when no document is loaded.
        /// </summary>
        protected virtual SelectedCommandResult GetInformationInternal(ParsingScope parsingScope)
        {
            ApplicationIntegrationDocumentCompilation compilation;
            if (IsAuthenticated)
            {
                ParseDocumentsAndGetInformation(parsingScope, false, true);
                compilation = CurrentSessionData.Documents;
            }
            else
            {
                CurrentSessionData = null;
                compilation = ParseCompilationInternal(parsingScope);
            }

            UserInteraction.ShowDocumentInformation(compilation, true);
            return SelectedCommandResult.Success;
        }

        public virtual SelectedCommandResult Properties(ICommandParameters commandParameters)
        {
            return SelectAndUpdateDocumentProperties(Command.Properties, true);
        }

        public virtual SelectedCommandResult UpdateLinks(ICommandParameters commandParameters)
        {
            return SelectAndUpdateDocumentProperties(Command.UpdateLinks, false);
        }

        /// <summary>
        /// Shared by Properties and UpdateLinks; they differ in the selector, the unavailable
        /// message and whether server properties are updated. Only the first selected node in
        /// AllNodes order is used, wrapped in a new one-node compilation, and the rest of the
        /// selection is ignored.
        /// </summary>
        private SelectedCommandResult SelectAndUpdateDocumentProperties(Command cmd, bool updateServerProperties)
        {
            AssertUserIsAuthenticated();
            VerifyCheckoutFolderIsValid();

            CompilationSelectResult result = UserInteraction.SelectDocumentForOperation(
                confirm: false,
                commandName: GetCommandName(cmd),
                showInconsistentAsError: false,
                saveSettings: SaveSettings.NotRequired,
                rebuildOption: this.GetRebuildSettings(cmd),
                retainSetting: RetainSetting.Disabled,
                getFilesForSaveDelegate: () => this.ApplicationApi.GetOpenFilesRequiringSave(cmd),
                saveFilesDelegate: this.SaveDocumentForOperation,
                mapTemplateInstanceDelegate: null,
                copyoutTemplateInstanceDelegate: null,
                consistencyCheck: null,
                checkoutFilesDelegate: null,
                rebuildFilesDelegate: this.RebuilDocumentForOperation,
                getCompilationDelegate: () =>
                {
                    // Uses the SelectedDocuments scope, so the host decides which documents take
                    // part.
                    ParseDocumentsAndGetInformation(ParsingScope.SelectedDocuments, false);
                    ApplicationIntegrationDocumentCompilation compilation = CurrentSessionData.Documents;

                    PropertiesCompilationSelector<string, IDocumentInformation> selector;

                    if (updateServerProperties)
                    {
                        selector = new Norlarel.Integrations.Compilations.PropertiesCompilationSelector(compilation);
                        if (selector.NumberOfSelectableNodes < 1)
                        {
                            throw new NorlarelInformationException(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.PropertiesUnavailable"));
                        }
                    }
                    else
                    {
                        selector = new UpdateLinksCompilationSelector(compilation);
                        if (selector.NumberOfSelectableNodes < 1)
                        {
                            throw new NorlarelInformationException(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.UpdateLinksUnavailable"));
                        }
                    }

                    ResetDocumentSessionData(compilation);
                    selector.SelectNode(compilation.ActiveNode);

                    FireSelectDocumentsEventHandler(OnSelectDocumentsForProperties, Command.Properties, selector);

                    return selector;
                },
                repackCompilationDelegate: null
            );

            if (result.OperationCancelled)
                return SelectedCommandResult.Cancelled;
            if (result.DocumentCount < 1)
                return SelectedCommandResult.Success;

            // The first selected node found ends the loop. When nothing is selected, TopNodes
            // stays empty and the command reports Cancelled.
            var selectedInfo = new ApplicationIntegrationDocumentCompilation();

            foreach (var document in result.Selector.AllNodes)
            {
                if (result.Selector.IsSelected(document))
                {
                    selectedInfo = new ApplicationIntegrationDocumentCompilation();
                    selectedInfo.TopNodes.Add(document);
                    selectedInfo.ActiveNode = document;
                    break;
                }
            }
            if (selectedInfo.TopNodes.Count != 1)
            {
                return SelectedCommandResult.Cancelled;
            }
            ITreeNode<IDocumentInformation> topNode = selectedInfo.ActiveNode;

            SessionData data = new SessionData(selectedInfo);

            // The derived UpdateDocumentProperties decides the outcome. The default returns
            // UserCancelled, so without an override both commands end as Cancelled.
            switch (UpdateDocumentProperties(data, updateServerProperties))
            {
                case UpdatePropertiesResult.PropertiesNotUpdated:
                    return SelectedCommandResult.Success;

                case UpdatePropertiesResult.UserCancelled:
                    return SelectedCommandResult.Cancelled;

                case UpdatePropertiesResult.FileNotRegistered:
                    throw new NorlarelWarningException(FormatExceptionMessageAboutNonRegisteredDocument(topNode.Content.FileName, Command.Properties));

                case UpdatePropertiesResult.PropertiesUpdated:
                    break;

                default:
                    Validator.ShouldNeverReachHere();
                    return SelectedCommandResult.Failure;
            }

            // PropertiesUpdated
            if (FileAccessTest.FileIsReadOnly(selectedInfo.ActiveNode.Content.FileName))
            {
                return SelectedCommandResult.Success;
            }

            UpdateOpenWindows();
            this.ApplicationApi.OperationPrepare(Command.Properties, selectedInfo);
            try
            {
                // The node is marked as having new properties before the host writes them into the
                // file with the Properties scope.
                topNode.Content.SessionData.PropertiesUpdated = true;

                ApplicationApi.UpdateDocument(topNode, UpdateScope.Properties, null);
            }
            finally
            {
                this.ApplicationApi.OperationCompleted(Command.Properties, CurrentSessionData.Documents);
                this.ApplicationApi.OperationCleanup(Command.Properties, CurrentSessionData.Documents);
            }
            return SelectedCommandResult.Success;
        }

        protected virtual UpdatePropertiesResult UpdateDocumentProperties(SessionData sessionData, bool updateServerProperties)
        {
            return UpdatePropertiesResult.UserCancelled;
        }

        /// <summary>
        /// Replaces a document referenced below the active one, never the active top document
        /// itself. Each selected document is rejected when it is a copied-out older version, or
        /// when any of its parents is checked out. The message names the single parent, or for
        /// several parents a quoted list such as 'A.asm', 'B.asm'.
        /// </summary>
        public virtual SelectedCommandResult Replace(ICommandParameters commandParameters)
        {
            AssertUserIsAuthenticated();
            VerifyCheckoutFolderIsValid();

            Command cmd = Command.Replace;

            CompilationSelectResult result = UserInteraction.SelectDocumentForOperation(
                confirm: false,
                commandName: GetCommandName(cmd),
                showInconsistentAsError: false,
                saveSettings: SaveSettings.NotRequired,
                rebuildOption: this.GetRebuildSettings(cmd),
                retainSetting: RetainSetting.Disabled,
                getFilesForSaveDelegate: () => this.ApplicationApi.GetOpenFilesRequiringSave(cmd),
                saveFilesDelegate: this.SaveDocumentForOperation,
                mapTemplateInstanceDelegate: null,
                copyoutTemplateInstanceDelegate: null,
                consistencyCheck: null,
                checkoutFilesDelegate: null,
                rebuildFilesDelegate: this.RebuilDocumentForOperation,
                getCompilationDelegate: () =>
                {
                    ParseDocumentsAndGetInformation(ParsingScope.ActiveDocumentWithRecursion, false);
                    ApplicationIntegrationDocumentCompilation compilation = CurrentSessionData.Documents;

                    ReplaceDocumentCompilationSelector selector = new ReplaceDocumentCompilationSelector(compilation);
                    if (selector.NumberOfSelectableNodes < 1)
                    {
                        throw new NorlarelInformationException(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.ReplaceUnavailable"));
                    }

                    ResetDocumentSessionData(compilation);
                    selector.SelectNode(compilation.ActiveNode);

                    FireSelectDocumentsEventHandler(OnSelectDocumentsForReplace, Command.Replace, selector);

                    // Runs after the selection event, so a handler that selects a top node makes
                    // the command unavailable.
                    foreach (var topNode in selector.TopNodes)
                    {
                        if (selector.IsSelected(topNode))
                        {
                            throw new NorlarelInformationException(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.ReplaceUnavailable2"));
                        }
                    }
                    
                    return selector;
                },
                repackCompilationDelegate: null
            );

            if (result.OperationCancelled)
                return SelectedCommandResult.Cancelled;
            if (result.DocumentCount < 1)
                return SelectedCommandResult.Success;

            foreach (ITreeNode<IDocumentInformation> document in result.Selector.AllNodes)
            {
                if (result.Selector.IsSelected(document))
                {
                    // A copied-out document must be the latest version to be replaced; checked-out
                    // documents are accepted at any version.
                    if (document.Content.SessionData.ServerStatus == ServerStatus.CopiedOut && !document.Content.SessionData.FileFromServer.IsLatestVersion)
                    {
                        throw new NorlarelInformationException(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.ReplaceUnavailable3", System.IO.Path.GetFileName(document.Content.FileName)));
                    }
                    List<string> checkedOutParents = new List<string>();
                    foreach (ITreeNode<IDocumentInformation> parent in document.ParentItems)
                    {
                        if (parent.Content.SessionData.ServerStatus == ServerStatus.CheckedOut)
                        {
                            checkedOutParents.Add(Path.GetFileName(parent.Content.FileName));
                        }
                    }
                    if (checkedOutParents.Count == 1)
                    {
                        throw new NorlarelInformationException(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.ReplaceUnavailable4", System.IO.Path.GetFileName(document.Content.FileName), checkedOutParents[0]));
                    }
                    else if (checkedOutParents.Count > 1)
                    {
                        string documentsCheckedOut = string.Format("'{0}'", checkedOutParents[0]);
                        for (int i = 1; i < checkedOutParents.Count; i++)
                        {
                            documentsCheckedOut += string.Format(", '{0}'", checkedOutParents[i]);
                        }
                        throw new NorlarelInformationException(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.ReplaceUnavailable5", System.IO.Path.GetFileName(document.Content.FileName), documentsCheckedOut));
                    }
                }
            }

            // The server replace is wrapped in the host calls: completion is reported even when
            // ServerPerformOperation throws, and cleanup runs after that.
            UpdateOpenWindows();
            ApplicationApi.OperationPrepare(Command.Replace, CurrentSessionData.Documents);
            try
            {
                bool actionCancelled = false;
                try
                {
                    ServerPerformOperation(Command.Replace, CurrentSessionData, ref actionCancelled);
                }
                finally
                {
                    ApplicationApi.OperationCompleted(Command.Replace, CurrentSessionData.Documents);
                }
            }
            finally
            {
                this.ApplicationApi.OperationCleanup(Command.Replace, CurrentSessionData.Documents);
            }

            return SelectedCommandResult.Success;
        }

        /// <summary>
        /// Register keeps documents checked out. When the host asks for it, the original files of
        /// newly registered documents are also deleted after a successful check-in.
        /// </summary>
        private SelectedCommandResult Register(ICommandParameters commandParameters)
        {
            CheckinOption checkinOption = CheckinOption.KeepCheckedOut;
            if (this.ApplicationApi.RemoveFilesAfterRegister)
                checkinOption |= CheckinOption.RemoveFileAfterSuccessfullRegister;
            return Checkin(checkinOption, Command.Register, commandParameters);
        }

        /// <summary>
        /// Plain check-in, which leaves the keep-checked-out choice to the user.
        /// </summary>
        private SelectedCommandResult Checkin(ICommandParameters commandParameters)
        {
            return Checkin(CheckinOption.LetUserDecideSuggestDontKeepCheckedOut, Command.Checkin, commandParameters);
        }

        /// <summary>
        /// Check-in that keeps every document checked out.
        /// </summary>
        private SelectedCommandResult CheckinCheckout(ICommandParameters commandParameters)
        {
            return Checkin(CheckinOption.KeepCheckedOut, Command.CheckinCheckout, commandParameters);
        }

        /// <summary>
        /// Server hooks whose defaults throw NotSupportedException. Among the calls shown,
        /// MarkFileAsCopiedOut, CheckoutSingle and CopyOutSingle are reached only from the
        /// template-instance callbacks of Checkin.
        /// </summary>
        protected virtual NorlarelObjectInfo FindObjectIdByUniqueName(string uniqueName)
        {
            throw new NotSupportedException();
        }

        protected virtual int MarkFileAsCopiedOut(string filename, int ownerDocumentVersionId)
        {
            throw new NotSupportedException();
        }

        protected virtual void CheckoutSingle(int versionId)
        {
            throw new NotSupportedException();
        }

        protected virtual void CopyOutSingle(int versionId)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The default refuses the import, and ImportNewVersion then reports OperationCancelled to
        /// the host and returns Cancelled.
        /// </summary>
        protected virtual DialogResult ImportNewVersion(int versionId, string newFilePath)
        {
            return DialogResult.Cancel;
        }

        /// <summary>
        /// Checkin command. Displays register dialog.
        /// </summary>
        protected virtual SelectedCommandResult Checkin(CheckinOption checkinOption, Command command, ICommandParameters commandParameters)
        {
            // Both checks run before OnBeforeCheckin, so a failure here does not raise that event.
            AssertUserIsAuthenticated();
            VerifyCheckoutFolderIsValid();

            FireEventHandler(OnBeforeCheckin);

            // keepCheckedOut is true when KeepCheckedOut or RemoveFileAfterSuccessfullRegister is
            // set. In the code shown it affects only which nodes the check-in selector offers, not
            // the server call.
            bool keepCheckedOut = (checkinOption & (CheckinOption.KeepCheckedOut | CheckinOption.RemoveFileAfterSuccessfullRegister)) > 0;

            // The selection dialog calls the delegates below. The template ones deal with
            // TemplateInstance nodes, each of which is expected to have a TemplateDefinition
            // child.
            CompilationSelectResult result = UserInteraction.SelectDocumentForOperation(
                confirm: false,
                commandName: GetCommandName(command),
                showInconsistentAsError: true,
                saveSettings: this.SaveSettings,
                rebuildOption: this.GetRebuildSettings(command),
                retainSetting: RetainSetting.Disabled,
                getFilesForSaveDelegate: () => this.ApplicationApi.GetOpenFilesRequiringSave(command),
                saveFilesDelegate: this.SaveDocumentForOperation,
                mapTemplateInstanceDelegate: () =>
                {
                    // Every unregistered template instance whose definition child is on the server
                    // at its latest version is registered as a copy tied to that definition's
                    // version. The new version ids are returned for
                    // copyoutTemplateInstanceDelegate. The definition's ServerIdentifier must
                    // parse as an integer.
                    List<int> documentsToCopyOut = new List<int>();
                    foreach (var templateInstance in (from n in CurrentSessionData.Documents.AllNodes where n.Content.DocumentType == TemplateDocumentType.TemplateInstance && n.Content.SessionData.ServerStatus == ServerStatus.Unregistered && n.ChildItems.Any(f => f.Content.DocumentType == TemplateDocumentType.TemplateDefinition && f.Content.SessionData.FileFromServer != null && f.Content.SessionData.FileFromServer.IsLatestVersion) select new { TemplateInstance = n.Content, FactoryVersionId = int.Parse(n.ChildItems.First(f => f.Content.DocumentType == TemplateDocumentType.TemplateDefinition).Content.ServerIdentifier) }).ToList())
                    {
                        int versionId = MarkFileAsCopiedOut(templateInstance.TemplateInstance.FileName, templateInstance.FactoryVersionId);
                        documentsToCopyOut.Add(versionId);
                    }
                    return documentsToCopyOut.ToArray();
                },
                copyoutTemplateInstanceDelegate: (int[] documentsToCopyOut) =>
                {
                    // Replaces each checked-out instance listed in documentsToCopyOut whose stored
                    // factory id matches its definition's version id: the local file is deleted
                    // and a fresh copy is fetched. The host's checkout preparation starts with the
                    // first such instance, and completion and cleanup are reported only when it
                    // was started.
                    bool started = false;
                    try
                    {
                        foreach (var templateInstance in (from n in CurrentSessionData.Documents.AllNodes where n.Content.DocumentType == TemplateDocumentType.TemplateInstance && n.Content.SessionData.ServerStatus == ServerStatus.CheckedOut && documentsToCopyOut.Contains(n.Content.GetVersionId()) select n))
                        {
                            if (DocumentInformation.GetAssociatedFactoryId(templateInstance) == templateInstance.ChildItems.First(n => n.Content.DocumentType == TemplateDocumentType.TemplateDefinition).Content.GetVersionId())
                            {
                                if (!started)
                                {
                                    started = true;
                                    this.ApplicationApi.OperationPrepare(Command.Checkout, CurrentSessionData.Documents);
                                }
                                DeleteFile(templateInstance.Content.FileName);
                                CopyOutSingle(templateInstance.Content.GetVersionId());
                            }
                        }
                        if (started)
                        {
                            ApplicationApi.OperationCompleted(Command.Checkout, CurrentSessionData.Documents);
                        }
                    }
                    finally
                    {
                        if (started)
                        {
                            this.ApplicationApi.OperationCleanup(Command.Checkout, CurrentSessionData.Documents);
                        }
                    }
                },
                consistencyCheck: () =>
                {
                    // Decides whether check-in may go on where template instances are involved. It
                    // stops when an unregistered instance uses an outdated local definition. It
                    // continues when every instance's factory id equals its associated id. It
                    // stops when any involved instance or definition is an outdated local copy.
                    // Otherwise it marks checked-out mismatched instances and their checked-out
                    // ancestors for checkout, and returns null when none qualify.
                    List<IDocumentInformation> instancesRequiringCheckout = null;

                    // Every template instance must have a TemplateDefinition child; First throws
                    // otherwise.
                    var instancesAndFactories = (from i in CurrentSessionData.Documents.AllNodes where i.Content.DocumentType == TemplateDocumentType.TemplateInstance select new { Instance = i.Content, Factory = i.ChildItems.First(f => f.Content.DocumentType == TemplateDocumentType.TemplateDefinition).Content, AssociatedFactoryId = DocumentInformation.GetAssociatedFactoryId(i), FactoryId = DocumentInformation.GetFactoryId(i.ChildItems.First(f => f.Content.DocumentType == TemplateDocumentType.TemplateDefinition).Content) }).ToList();
                    var checkedOutInstancesUsingOldFactories = (from im in instancesAndFactories where im.Instance.SessionData.ServerStatus == ServerStatus.Unregistered && (im.Factory.SessionData.ServerStatus == ServerStatus.CheckedOut || im.Factory.SessionData.ServerStatus == ServerStatus.CopiedOut) select im).ToList();
                    var temp = from im in checkedOutInstancesUsingOldFactories where im.Factory.SessionData.FileFromServer.IsLatestVersion == false select im;
                    if (temp.Count() > 0)
                    {
                        return new TemplateComponentConsistencyCheckResult(TemplateComponentConsistencyCheckAction.Stop,  ((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("DocumentSystemClient.iComponent.InstanceFromOldFactory", MakeBulletList(temp.Select(ip => ip.Factory.DisplayName).Distinct())));
                    }
                    else
                    {
                        var instancesFromOldFactories = from im in instancesAndFactories where im.FactoryId != im.AssociatedFactoryId select im;
                        if (instancesFromOldFactories.Count() == 0)
                        {
                            return new TemplateComponentConsistencyCheckResult(TemplateComponentConsistencyCheckAction.Continue, null);
                        }
                        else
                        {
                            List<string> instancesRequiringCheckoutNames = new List<string>();
                            instancesRequiringCheckoutNames.AddRange(from im in instancesAndFactories where (im.Instance.SessionData.ServerStatus == ServerStatus.CheckedOut || im.Instance.SessionData.ServerStatus == ServerStatus.CopiedOut) && im.Instance.SessionData.FileFromServer.IsLatestVersion == false select im.Instance.DisplayName);
                            instancesRequiringCheckoutNames.AddRange((from im in instancesAndFactories where (im.Factory.SessionData.ServerStatus == ServerStatus.CheckedOut || im.Factory.SessionData.ServerStatus == ServerStatus.CopiedOut) && im.Factory.SessionData.FileFromServer.IsLatestVersion == false select im.Factory.DisplayName).Distinct());
                            if (instancesRequiringCheckoutNames.Count > 0)
                            {
                                return new TemplateComponentConsistencyCheckResult(TemplateComponentConsistencyCheckAction.Stop,  ((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("DocumentSystemClient.iComponent.OldInstance", MakeBulletList(instancesRequiringCheckoutNames)));
                            }
                            else
                            {
                                instancesRequiringCheckout = (from im in instancesFromOldFactories where im.Instance.SessionData.ServerStatus == Norlarel.Client.ServerStatus.CheckedOut && im.AssociatedFactoryId != im.FactoryId select im.Instance).ToList();
                                if (instancesRequiringCheckout.Count > 0)
                                {
                                    foreach (var instance in CurrentSessionData.Documents.AllNodes.Where(n => instancesRequiringCheckout.Contains(n.Content)))
                                    {
                                        instance.Content.SessionData.Operation = Operation.Checkout;
                                        (from a in instance.AncestorsSafe where a.Content.SessionData.FileFromServer != null && a.Content.SessionData.ServerStatus == Norlarel.Client.ServerStatus.CheckedOut select a).ToList().ForEach(a => a.Content.SessionData.Operation = Operation.Checkout);
                                    }
                                    return new TemplateComponentConsistencyCheckResult(TemplateComponentConsistencyCheckAction.Checkout,  ((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("DocumentSystemClient.iComponent.CheckOutInstance", MakeBulletList(from n in CurrentSessionData.Documents.AllNodes where n.Content.SessionData.Operation == Operation.Checkout select n.Content.DisplayName)));
                                }
                            }
                        }
                    }
                    return null;
                },
                checkoutFilesDelegate: () =>
                {
                    // Checks out every node the consistency check marked Checkout. A template
                    // instance's local file is first moved to a uniquely named temp file; the
                    // checkout runs, the fetched file is deleted and the temp file is moved back,
                    // so the local content is kept. Any exception gives Failure, and cleanup
                    // always runs.
                    this.ApplicationApi.OperationPrepare(Command.Checkout, CurrentSessionData.Documents);
                    try
                    {
                        foreach (var doc in from n in CurrentSessionData.Documents.AllNodes where n.Content.SessionData.Operation == Operation.Checkout select n.Content)
                        {
                            if (doc.DocumentType == TemplateDocumentType.TemplateInstance)
                            {
                                string tmp = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString() + ".tmp");
                                File.SetAttributes(doc.FileName, FileAttributes.Normal);
                                File.Move(doc.FileName, tmp);
                                try
                                {
                                    CheckoutSingle(doc.GetVersionId());
                                    DeleteFile(doc.FileName);
                                }
                                finally
                                {
                                    File.Move(tmp, doc.FileName);
                                }
                            }
                            else
                            {
                                CheckoutSingle(doc.GetVersionId());
                            }
                        }
                        ApplicationApi.OperationCompleted(Command.Checkout, CurrentSessionData.Documents);
                        return SelectedCommandResult.Success;
                    }
                    catch
                    {
                        return SelectedCommandResult.Failure;
                    }
                    finally
                    {
                        this.ApplicationApi.OperationCleanup(Command.Checkout, CurrentSessionData.Documents);
                    }
                },
                rebuildFilesDelegate: this.RebuilDocumentForOperation,
                getCompilationDelegate: () =>
                {
                    // Parses all top-level documents with the structure check, rejects definitions
                    // referenced by anything other than an instance, then clears operations before
                    // building the selector.
                    ParseDocumentsAndGetInformation(ParsingScope.AllTopLevelDocumentsRecursive, false, true);

                    ApplicationIntegrationDocumentCompilation compilation = CurrentSessionData.Documents;
                    AssertTemplatesHierarcyIsCorrect(CurrentSessionData);

                    ResetDocumentSessionData(compilation);

                    // Selection starts from the active node and its children. The selection event
                    // runs next, then any handler passed in SelectDocumentsCommandParameters, and
                    // each may change the selection.
                    CheckInDocumentsCompilationSelector selector = new CheckInDocumentsCompilationSelector(compilation, keepCheckedOut);
                    if (selector.NumberOfSelectableNodes < 1)
                    {
                        throw new NorlarelInformationException(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.CheckinUnavailable"));
                    }

                    selector.SelectChildrenRecursively(compilation.ActiveNode);

                    FireSelectDocumentsEventHandler(OnSelectDocumentsForCheckin, command, selector);
                    if (commandParameters is SelectDocumentsCommandParameters)
                    {
                        SelectDocumentsEventHandler extraSelectDocumentsEventHandler = (commandParameters as SelectDocumentsCommandParameters).SelectDocumentsEventHandler;
                        if (extraSelectDocumentsEventHandler != null)
                            extraSelectDocumentsEventHandler(command, selector);
                    }

                    // Library components take their design library unique name before the dialog
                    // continues.
                    foreach (var item in CurrentSessionData.Documents.AllNodes.Where(d => d.Content.IsLibraryComponent))
                    {
                        item.Content.UniqueName = item.Content.DesignLibraryUniqueName;
                    }

                    return selector;
                },
                repackCompilationDelegate: () =>
                {
                    // Runs after the dialog: open windows are renamed first, then nodes that have
                    // no operation themselves and none on any ancestor are dropped from the
                    // session.
                    UpdateOpenWindows();
                    return RePackCompilation();
                }
            );

            if (result.OperationCancelled)
                return SelectedCommandResult.Cancelled;
            if (result.DocumentCount < 1)
                return SelectedCommandResult.Success;

            // Runs only once at least one document was confirmed; the default throws
            // NotSupportedException.
            MapDesignlibraryComponents(CurrentSessionData);

            return CheckinCurrentStructure(checkinOption);
        }

        /// <summary>
        /// Counts distinct file names, matched case-sensitively by the dictionary, whose node or a
        /// direct child should be saved and whose operation is not None. Only the first node found
        /// for each name is judged. An assembly that contains the same bolt file twice, both marked
        /// to save, adds 1, not 2.
        /// </summary>
        private int CountCheckinCount(ApplicationIntegrationDocumentCompilation compilation)
        {
            // get all unique documents
            Dictionary<string, ITreeNode<IDocumentInformation>> documents = new Dictionary<string, ITreeNode<IDocumentInformation>>();
            foreach (ITreeNode<IDocumentInformation> node in compilation.AllNodes)
            {
                if (!documents.ContainsKey(node.Content.FileName))
                {
                    documents.Add(node.Content.FileName, node);
                }
            }

            int counter = 0;
            foreach (KeyValuePair<string, ITreeNode<IDocumentInformation>> kvp in documents)
            {
                if (!ShouldSave(kvp.Value))
                    continue;
                if (kvp.Value.Content.SessionData.Operation == Operation.None)
                    continue;
                counter++;
            }
            return counter;
        }

        /// <summary>
        /// Windows that show a document's unsaved name are switched to its real FileName, and the
        /// compilation is told to leave windows open. This reads CurrentSessionData, so it must run
        /// after a parse.
        /// </summary>
        private void UpdateOpenWindows()
        {
            foreach (var document in CurrentSessionData.Documents.AllNodes.Select(node => node.Content).Where(doc => doc.UnsavedFileName != null))
            {
                OpenWindow window = CurrentSessionData.Documents.OpenWindows.FirstOrDefault(win => win.FileName == document.UnsavedFileName);
                if (window != null)
                {
                    window.FileName = document.FileName;
                }
            }
            CurrentSessionData.Documents.SetLeaveWindowsOpen();
        }

        /// <summary>
        /// Keeps a node when it, or any ancestor, has an operation. For a top node A marked None
        /// above a child B marked Checkin, A is removed and B becomes a top node.
        /// </summary>
        private ApplicationIntegrationDocumentCompilation RePackCompilation()
        {
            List<ITreeNode<IDocumentInformation>> removeList = new List<ITreeNode<IDocumentInformation>>();
            foreach (ITreeNode<IDocumentInformation> node in CurrentSessionData.Documents.AllNodes)
            {
                if (node.Content.SessionData.Operation != Operation.None)
                    continue;
                if (node.AncestorsSafe.Any(n => n.Content.SessionData.Operation != Operation.None))
                    continue;

                removeList.Add(node);
            }
            RemoveItemsFromCurrentSessionData(removeList);

            return CurrentSessionData.Documents;
        }

        /// <summary>
        /// Each node is taken out of AllNodes, TopNodes and the tree, and its children become top
        /// nodes. The loop below repeats until nothing changes, then the derived UpdateSessionData
        /// can refresh its own state.
        /// </summary>
        protected void RemoveItemsFromCurrentSessionData(List<ITreeNode<IDocumentInformation>> removeList)
        {
            foreach (var node in removeList)
            {
                CurrentSessionData.Documents.AllNodes.Remove(node);
                CurrentSessionData.Documents.TopNodes.Remove(node);
                node.Remove();

                // lift child items to top level
                foreach (var child in node.ChildItems)
                {
                    if (CurrentSessionData.Documents.TopNodes.Contains(child) == false)
                    {
                        CurrentSessionData.Documents.TopNodes.Add(child);
                    }
                }
            }

            bool done = false;
            while (done == false)
            {
                done = true;

                // Each pass iterates over a copy and stops after a single removal, so the next
                // pass sees the shortened list.
                foreach (ITreeNode<IDocumentInformation> node in CurrentSessionData.Documents.TopNodes.ToArray())
                {
                    // a top node should only be able to occure once
                    if (CurrentSessionData.Documents.TopNodes.Count(n => n == node) > 1)
                    {
                        CurrentSessionData.Documents.TopNodes.Remove(node);

                        done = false;
                        break;
                    }

                    // a top node shoudn't have other top nodes as ancestors
                    if (CurrentSessionData.Documents.TopNodes.Where(tn => tn != node).Any(tn => tn.DescendantsSafe.Any(d => d == node) && !node.DescendantsSafe.Any(d => tn == d)))
                    {
                        CurrentSessionData.Documents.TopNodes.Remove(node);

                        done = false;
                        break;
                    }
                }
            }
            UpdateSessionData(CurrentSessionData);
        }

        /// <summary>
        /// Defaults throw NotSupportedException. Checkin calls MapDesignlibraryComponents after the
        /// dialog, and CheckinCurrentStructure calls UpdateUniqueName for template instances and
        /// library components.
        /// </summary>
        protected virtual void MapDesignlibraryComponents(SessionData sessionData)
        {
            throw new NotSupportedException();
        }

        protected virtual void UpdateUniqueName(SessionData sessionData, IDocumentInformation docInfo)
        {
            throw new NotSupportedException();
        }

        private static void DeleteFileIfExists(string filename)
        {
            if (File.Exists(filename))
            {
                DeleteFile(filename);
            }
        }

        /// <summary>
        /// Read-only and other attributes are cleared first, because File.Delete fails on a
        /// read-only file.
        /// </summary>
        private static void DeleteFile(string filename)
        {
            File.SetAttributes(filename, FileAttributes.Normal);
            File.Delete(filename);
        }

        /// <summary>
        /// Copies out each library component by its integer server id. A returned file becomes the
        /// document's UpdatedFileName only when something came back and the document is a library
        /// component. With a report, one step is advanced per document.
        /// </summary>
        private void CopyoutDesignLibraryComponents(List<IDocumentInformation> documents, IProgressReport report)
        {
            if (report != null)
                report.HeaderText = ((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Processing.CopyoutDesignLibraryComponents");
            foreach (var docInfo in documents)
            {
                if (report != null)
                {
                    report.Description = ((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Processing.CopyoutDesignLibraryComponent", docInfo.DisplayName);
                    report.UpdateReport();
                }

                var files = this.CopyOutDocuments(new int[] { Convert.ToInt32(docInfo.ServerIdentifier) });
                if (files.Length > 0 && docInfo.IsLibraryComponent)
                {
                    docInfo.UpdatedFileName = files[0].FileName;
                }

                if (report != null)
                {
                    report.CurrentStep++;
                    report.UpdateReport();
                }
            }
        }

        /// <summary>
        /// Steps in order: snapshot the documents, flag instances and inconsistent structures,
        /// server preparation, rename-conflict check, progress form, library copy-out, writing
        /// documents, unique names, server check-in, then the optional reopen and removal of
        /// originals. Once the try block starts, cleanup and closing the form run on every exit;
        /// OnAfterCheckin fires only on success.
        /// </summary>
        private SelectedCommandResult CheckinCurrentStructure(CheckinOption checkinOption)
        {
            // Taken before the server operation, while these documents are still Unregistered, writable and
            // not library components. Their status after the check-in is used further down.
            var checkinDocs = CurrentSessionData.Documents.AllNodes.Where(d => d.Content.SessionData.ServerStatus == ServerStatus.Unregistered && d.Content.IsReadOnly == false && d.Content.IsLibraryComponent == false).ToArray();

            foreach (var ti in CurrentSessionData.Documents.AllNodes.Where(d => d.Content.DocumentType == TemplateDocumentType.TemplateInstance))
            {
                // Set on every template instance before the server preparation; their unique names
                // are computed again further down.
                ti.Content.OverrideAutonaming = true;
            }

            // A node gets LogStructureIsInconsistent when any node below it has a server file
            // flagged StructureIsInconsistent.
            foreach (var n in CurrentSessionData.Documents.AllNodes.Where(n => n.DescendantsSafe.Any(d => d.Content.SessionData.FileFromServer != null && d.Content.SessionData.FileFromServer.StructureIsInconsistent == true)))
            {
                n.Content.LogStructureIsInconsistent = true;
            }

            if (CloseDocumentsBeforeRegistration)
                this.ApplicationApi.OperationPrepare(Command.Checkin, CurrentSessionData.Documents);
            bool actionCancelled = false;
            
            ServerPrepareOperation(Command.Checkin, CurrentSessionData, ref actionCancelled);
            
            if (actionCancelled)
            {
                if (CloseDocumentsBeforeRegistration)
                    this.ApplicationApi.OperationCancelled(Command.Checkin, CurrentSessionData.Documents);
                return SelectedCommandResult.Cancelled;
            }

            // Read only after the server preparation has run and not cancelled.
            List<IDocumentInformation> designlibraryComponents = (from n in CurrentSessionData.Documents.AllNodes where n.Content.ReMapComponent select n.Content).ToList();

            if (!CloseDocumentsBeforeRegistration)
                this.ApplicationApi.OperationPrepare(Command.Checkin, CurrentSessionData.Documents);

            // This check comes before the try block, so it reports the cancel and runs the cleanup
            // itself. Cancel in the conflict prompt, or a failed delete, ends the command as
            // Cancelled.
            if (!MakeSureRenamedDocumentsNotAlreadyExist(CurrentSessionData))
            {
                this.ApplicationApi.OperationCancelled(Command.Checkin, CurrentSessionData.Documents);
                this.ApplicationApi.OperationCleanup(Command.Checkin, CurrentSessionData.Documents);
                return SelectedCommandResult.Cancelled;
            }

            ProcessingForm progressForm = null;
            try
            {
                if (EnableProcessingForm)
                {
                    progressForm = new ProcessingForm();
                    progressForm.ShowParallelDialog(this.ApplicationApi.OwnerWindow);

                    // DocumentCount is the number of distinct files that will be written, as
                    // counted by CountCheckinCount.
                    progressForm.DocumentCount = CountCheckinCount(CurrentSessionData.Documents);

                    // One step per counted document, one per library component, plus one final
                    // step. Reopening and removing originals add one each. Example: 5 documents, 2
                    // components and CopyOutAfterSuccessfullCheckin give 9.
                    progressForm.StepCount = progressForm.DocumentCount + designlibraryComponents.Count + 1;

                    if ((checkinOption & CheckinOption.CopyOutAfterSuccessfullCheckin) > 0)
                        progressForm.StepCount += 1;
                    if ((checkinOption & CheckinOption.RemoveFileAfterSuccessfullRegister) > 0)
                        progressForm.StepCount += 1;

                    progressForm.RefreshParallel();
                }

                if (designlibraryComponents.Count > 0)
                {
                    CopyoutDesignLibraryComponents(designlibraryComponents, progressForm);
                }

                // The host picks the traversal. The generic path walks the tree here, with
                // progress and cancel; the application-specific path hands the whole compilation
                // to the host without a progress report.
                var traverseMethod = ApplicationApi.CheckinTraverseMethod;
                switch (traverseMethod)
                {
                    case CheckinTraverseMethod.GenericDocumentTraversion:
                        UpdateDocuments(CurrentSessionData.Documents, false, progressForm);
                        break;
                    case CheckinTraverseMethod.ApplicationSpecificDocumentTraversion:
                        ApplicationApi.UpdateDocuments(CurrentSessionData.Documents);
                        break;
                }

                if (EnableProcessingForm)
                {
                    progressForm.HeaderText = ((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Processing.Committing");
                    progressForm.Description = string.Empty;
                    progressForm.CancelButtonEnabled = false;
                    progressForm.RefreshParallel();

                    // Last point where a cancel from the form is honoured. The button is disabled
                    // just before, so the server commit that follows cannot be cancelled from the
                    // form.
                    if (progressForm.CancelIsRequested)
                        throw new OperationCanceledException();
                }

                ITreeNode<IDocumentInformation> templateDefinition;
                var templateDocuments = CurrentSessionData.Documents.AllNodes.Where(d => d.Content.DocumentType == TemplateDocumentType.TemplateInstance);
                foreach (var current in templateDocuments)
                {
                    templateDefinition = current.ChildItems.First(p => p.Content.DocumentType == TemplateDocumentType.TemplateDefinition);

                    // A template instance's unique name is built from the instance and its
                    // definition child, then passed to the server hook. Library components go
                    // through the hook with the name set during selection.
                    current.Content.UniqueName = DocumentInformation.FormatTemplateInstanceUniqueName(current.Content, templateDefinition.Content);

                    UpdateUniqueName(CurrentSessionData, current.Content);
                }

                foreach (var current in CurrentSessionData.Documents.AllNodes.Where(d => d.Content.IsLibraryComponent))
                {
                    UpdateUniqueName(CurrentSessionData, current.Content);
                }

                // A cancel here returns before OperationCompleted; the finally block still cleans
                // up and closes the form.
                ServerPerformOperation(Command.Checkin, CurrentSessionData, ref actionCancelled);
                if (actionCancelled)
                {
                    return SelectedCommandResult.Cancelled;
                }

                if ((checkinOption & CheckinOption.CopyOutAfterSuccessfullCheckin) > 0)
                {
                    if (EnableProcessingForm)
                    {
                        progressForm.CurrentStep += 1;
                        progressForm.HeaderText = ((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Processing.ReOpenDocuments");
                        progressForm.RefreshParallel();
                    }

                    List<int> checkedInDocuments = new List<int>();
                    foreach (var topLevelDoc in CurrentSessionData.Documents.TopNodes)
                    {
                        // Every top node must now have a server identifier that parses as an
                        // integer. All of them are copied out in one call, and each returned file
                        // is opened in the host.
                        checkedInDocuments.Add(Convert.ToInt32(topLevelDoc.Content.SessionData.FileFromServer.DocumentIdentifer));
                    }
                    if (checkedInDocuments.Count > 0)
                    {
                        foreach (var file in this.CopyOutDocuments(checkedInDocuments.ToArray()))
                        {
                            this.ApplicationApi.OpenDocument(file.FileName);
                        }
                    }


                    if (EnableProcessingForm)
                    {
                        progressForm.CurrentStep += 1;
                        progressForm.RefreshParallel();
                    }
                }
                if ((checkinOption & CheckinOption.RemoveFileAfterSuccessfullRegister) > 0)
                {
                    if (EnableProcessingForm)
                    {
                        progressForm.CurrentStep += 1;
                        progressForm.HeaderText = ((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Processing.RemoveOriginalFiles");
                        progressForm.RefreshParallel();
                    }

                    // Only documents whose status changed from Unregistered during the check-in have their
                    // original local files deleted. Deletion errors are ignored.
                    var orginalFiles = checkinDocs.Where(n => n.Content.SessionData.ServerStatus != ServerStatus.Unregistered);

                    foreach (var doc in orginalFiles)
                    {
                        try
                        {
                            DeleteFileIfExists(doc.Content.FileName);
                        }
                        catch (Exception)
                        {
                            // Ignore errors when deleting original files.
                        }
                    }
                }
                if (EnableProcessingForm)
                {
                    progressForm.CurrentStep += 1;
                    progressForm.RefreshParallel();

                    // Keeps the finished progress display up for half a second before the finally
                    // block closes it.
                    Thread.Sleep(500);
                }
                ApplicationApi.OperationCompleted(Command.Checkin, CurrentSessionData.Documents);
            }
            catch (OperationCanceledException)
            {
                return SelectedCommandResult.Cancelled;
            }
            finally
            {
                this.ApplicationApi.OperationCleanup(Command.Checkin, CurrentSessionData.Documents);

                if (EnableProcessingForm)
                {
                    progressForm.CloseParallel();
                }
            }

            FireEventHandler(OnAfterCheckin);

            return SelectedCommandResult.Success;
        }

        /// <summary>
        /// A template definition may be referenced only by template instances, and the first other
        /// parent found aborts with the host's message. Definitions with no parents, or with no
        /// properties, pass.
        /// </summary>
        private void AssertTemplatesHierarcyIsCorrect(SessionData currentSessionData)
        {
            foreach (var node in currentSessionData.Documents.AllNodes)
            {
                if (node.Content.Properties != null && TemplateProperties.IsTemplateDefinition(node.Content.Properties) && node.ParentCount > 0)
                {
                    var parent = node.ParentItems.FirstOrDefault(p => !TemplateProperties.IsTemplateInstance(p.Content.Properties));
                    if (parent != null)
                    {
                        throw new InvalidTemplateHierarcyException(ApplicationApi.FormatMessageOnlyTemplateInstancesMustReferenceFactories(parent.Content.FileName, node.Content.FileName));
                    }
                }
            }
        }

        /// <summary>
        /// Finds documents, template instances excepted, whose new name already exists on disk. The
        /// prompt lists up to 10 names plus a count of the rest, so 13 conflicts show 10 names and
        /// 3 more. OK deletes every conflicting file; Cancel, or a failed delete, returns false.
        /// </summary>
        protected virtual bool MakeSureRenamedDocumentsNotAlreadyExist(SessionData sessionData)
        {
            List<ITreeNode<IDocumentInformation>> docsWithRenameConflict = sessionData.Documents.AllNodes.Where(doc => !string.IsNullOrEmpty(doc.Content.UpdatedFileName) &&
                                                                                                                                                                   doc.Content.DocumentType != TemplateDocumentType.TemplateInstance &&
                                                                                                                                                                   File.Exists(doc.Content.UpdatedFileName)).ToList();
            if (docsWithRenameConflict.Count > 0)
            {
                using (StringWriter sw = new StringWriter())
                {
                    sw.WriteLine();
                    sw.Write(MakeBulletList(docsWithRenameConflict.Select(doc => doc.Content.UpdatedFileName).Take(10)) +
                             ((docsWithRenameConflict.Count() <= 10) ?
                              "" :
                              ((SynchronizedResourceManger)
                               (NorlarelFileResourceManager.Get())).GetString("Norlarel.DocumentAlreadyExistAdditional", (docsWithRenameConflict.Count() - 10).ToString())));
                    DialogResult dialogResult = MessageBox.Show(ApplicationApi.OwnerWindow, ((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.DocumentAlreadyExist", sw.ToString()), ApplicationApi.IntegrationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

                    if (dialogResult == DialogResult.Cancel)
                    {
                        return false;
                    }

                    foreach (ITreeNode<IDocumentInformation> doc in docsWithRenameConflict)
                    {
                        try
                        {
                            DeleteFile(doc.Content.UpdatedFileName);
                        }
                        catch
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Parses all top-level documents, but selection starts from the active node, which must
        /// exist. Unlike check-in, this command does not validate the checkout folder.
        /// </summary>
        private SelectedCommandResult CheckOut(ICommandParameters commandParameters)
        {
            AssertUserIsAuthenticated();

            Command cmd = Command.Checkout;

            CompilationSelectResult result = UserInteraction.SelectDocumentForOperation(
                confirm: false,
                commandName: GetCommandName(cmd),
                showInconsistentAsError: false,
                saveSettings: SaveSettings.RequireSaveCompilationDocuments,
                rebuildOption: this.GetRebuildSettings(cmd),
                retainSetting: this.RetainSetting,
                getFilesForSaveDelegate: () => this.ApplicationApi.GetOpenFilesRequiringSave(cmd),
                saveFilesDelegate: this.SaveDocumentForOperation,
                mapTemplateInstanceDelegate: null,
                copyoutTemplateInstanceDelegate: null,
                consistencyCheck: null,
                checkoutFilesDelegate: null,
                rebuildFilesDelegate: this.RebuilDocumentForOperation,
                getCompilationDelegate: () =>
                {
                    ParseDocumentsAndGetInformation(ParsingScope.AllTopLevelDocumentsRecursive, false, true);

                    ApplicationIntegrationDocumentCompilation compilation = CurrentSessionData.Documents;
                    Validator.MustNotBeNull(compilation.ActiveNode, "documents.ActiveDocument");

                    ResetDocumentSessionData(compilation);

                    CheckoutDocumentsCompilationSelector selector = new CheckoutDocumentsCompilationSelector(compilation);
                    if (selector.NumberOfSelectableNodes < 1)
                    {
                        throw new NorlarelInformationException(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.CheckoutUnavailable"));
                    }

                    selector.SelectChildrenRecursively(compilation.ActiveNode);

                    FireSelectDocumentsEventHandler(OnSelectDocumentsForCheckout, Command.Checkout, selector);

                    return selector;
                },
                repackCompilationDelegate: null
            );

            if (result.OperationCancelled)
                return SelectedCommandResult.Cancelled;
            if (result.DocumentCount < 1)
                return SelectedCommandResult.Success;

            return CheckoutCurrentStructure();
        }

        /// <summary>
        /// For each node marked Retain, the host is asked to keep a copy of the current local file
        /// and returns that copy's path. RetainPaste later moves these copies back over the files
        /// the server delivered.
        /// </summary>
        private RetainInfo[] RetainCopy()
        {
            return CurrentSessionData.Documents.AllNodes.Where(node => node.Content.Retain).Select(node =>
                    {
                        return new RetainInfo(this.ApplicationApi.Retain(node.Content), node.Content);
                    }
                ).ToArray();
        }

        /// <summary>
        /// An existing file at the target is deleted first, because File.Move fails when the
        /// destination exists. FileNameOrUpdatedFileName gives a renamed document its retained copy
        /// under the new name.
        /// </summary>
        private void RetainPaste(RetainInfo[] retainInfos)
        {
            foreach (RetainInfo retain in retainInfos)
            {
                if (File.Exists(retain.Document.FileNameOrUpdatedFileName))
                {
                    File.Delete(retain.Document.FileNameOrUpdatedFileName);
                }
                System.IO.File.Move(retain.Filename, retain.Document.FileNameOrUpdatedFileName);
            }
        }

        /// <summary>
        /// Retained copies are taken before windows are updated and the host is prepared, and
        /// pasted back after the server call. An exception skips the paste and the completion call
        /// but not the cleanup.
        /// </summary>
        private SelectedCommandResult CheckoutCurrentStructure()
        {
            RetainInfo[] retains = RetainCopy();

            UpdateOpenWindows();
            this.ApplicationApi.OperationPrepare(Command.Checkout, CurrentSessionData.Documents);
            try
            {
                bool actionCancelled = false;
                ServerPerformOperation(Command.Checkout, CurrentSessionData, ref actionCancelled);
                
                RetainPaste(retains);
                this.ApplicationApi.OperationCompleted(Command.Checkout, CurrentSessionData.Documents);
            }
            finally
            {
                this.ApplicationApi.OperationCleanup(Command.Checkout, CurrentSessionData.Documents);
            }

            return SelectedCommandResult.Success;
        }

        private SelectedCommandResult CancelCheckOut(ICommandParameters commandParameters)
        {
            AssertUserIsAuthenticated();

            Command cmd = Command.CancelCheckout;

            // The only command here that asks the selection dialog for confirmation (confirm:
            // true).
            CompilationSelectResult result = UserInteraction.SelectDocumentForOperation(
                confirm: true,
                commandName: GetCommandName(cmd),
                showInconsistentAsError: false,
                saveSettings: SaveSettings.NotRequired,
                rebuildOption: this.GetRebuildSettings(cmd),
                retainSetting: RetainSetting.Disabled,
                getFilesForSaveDelegate: () => this.ApplicationApi.GetOpenFilesRequiringSave(cmd),
                saveFilesDelegate: this.SaveDocumentForOperation,
                mapTemplateInstanceDelegate: null,
                copyoutTemplateInstanceDelegate: null,
                consistencyCheck: null,
                checkoutFilesDelegate: null,
                rebuildFilesDelegate: this.RebuilDocumentForOperation,
                getCompilationDelegate: () =>
                {
                    ParseDocumentsAndGetInformation(ParsingScope.AllTopLevelDocumentsRecursive, false);
                    ApplicationIntegrationDocumentCompilation compilation = CurrentSessionData.Documents;
                    ResetDocumentSessionData(compilation);

                    CancelCheckoutDocumentsCompilationSelector selector = new CancelCheckoutDocumentsCompilationSelector(compilation);
                    if (selector.NumberOfSelectableNodes < 1)
                    {
                        throw new NorlarelInformationException(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.CancelCheckoutUnavailable"));
                    }

                    selector.SelectChildrenRecursively(compilation.ActiveNode);

                    FireSelectDocumentsEventHandler(OnSelectDocumentsForCancelCheckout, Command.CancelCheckout, selector);

                    return selector;
                },
                repackCompilationDelegate: null
            );

            if (result.OperationCancelled)
                return SelectedCommandResult.Cancelled;
            if (result.DocumentCount < 1)
                return SelectedCommandResult.Success;

            UpdateOpenWindows();
            this.ApplicationApi.OperationPrepare(Command.CancelCheckout, CurrentSessionData.Documents);
            try
            {
                bool actionCancelled = false;
                ServerPerformOperation(Command.CancelCheckout, CurrentSessionData, ref actionCancelled);
                this.ApplicationApi.OperationCompleted(Command.CancelCheckout, CurrentSessionData.Documents);
            }
            finally
            {
                this.ApplicationApi.OperationCleanup(Command.CancelCheckout, CurrentSessionData.Documents);
            }

            return SelectedCommandResult.Success;
        }

        private SelectedCommandResult GetLatestVersion(ICommandParameters commandParameters)
        {
            return GetVersion(Command.GetLatestVersion, commandParameters);
        }

        private SelectedCommandResult GetSpecificVersion(ICommandParameters commandParameters)
        {
            return GetVersion(Command.GetSpecificVersion, commandParameters);
        }

        protected virtual string FormatExceptionMessageAboutNonRegisteredDocument(string filename, Command command)
        {
            return ((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.DocumentMissingOnServer", filename, GetCommandName(command));
        }

        /// <summary>
        /// Shared by GetLatestVersion and GetSpecificVersion; any other command throws
        /// ArgumentException. After selection, checked-out ancestors of the fetched documents are
        /// offered for checkout. Yes marks them, No leaves them alone, and Cancel aborts. After the
        /// server call, template instances whose definition was fetched again are regenerated,
        /// grouped by definition.
        /// </summary>
        private SelectedCommandResult GetVersion(Command cmd, ICommandParameters commandParameters)
        {
            if (cmd != Command.GetSpecificVersion && cmd != Command.GetLatestVersion)
            {
                throw new ArgumentException("The command must be GetSpecificVersion or GetLatestVersion.");
            }

            AssertUserIsAuthenticated();

            CompilationSelectResult result = UserInteraction.SelectDocumentForOperation(
                confirm: false,
                commandName: GetCommandName(cmd),
                showInconsistentAsError: false,
                saveSettings: SaveSettings.NotRequired,
                rebuildOption: this.GetRebuildSettings(cmd),
                retainSetting: RetainSetting.Disabled,
                getFilesForSaveDelegate: () => this.ApplicationApi.GetOpenFilesRequiringSave(cmd),
                saveFilesDelegate: this.SaveDocumentForOperation,
                mapTemplateInstanceDelegate: null,
                copyoutTemplateInstanceDelegate: null,
                consistencyCheck: null,
                checkoutFilesDelegate: null,
                rebuildFilesDelegate: this.RebuilDocumentForOperation,
                getCompilationDelegate: () =>
                {
                    ParseDocumentsAndGetInformation(ParsingScope.AllTopLevelDocumentsRecursive, false);
                    ApplicationIntegrationDocumentCompilation compilation = CurrentSessionData.Documents;

                    ResetDocumentSessionData(compilation);

                    CompilationSelector<string, IDocumentInformation> selector;
                    if (cmd == Command.GetLatestVersion)
                    {
                        selector = new GetLatestVersionDocumentsCompilationSelector(compilation);
                        if (selector.NumberOfSelectableNodes < 1)
                        {
                            throw new NorlarelInformationException(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.GetLatestVersionUnavailable"));
                        }
                    }
                    else
                    {
                        selector = new GetSpecificVersionDocumentsCompilationSelector(compilation);
                        if (selector.NumberOfSelectableNodes < 1)
                        {
                            throw new NorlarelInformationException(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.GetSpecificVersionUnavailable"));
                        }
                    }

                    selector.SelectChildrenRecursively(compilation.ActiveNode);

                    FireSelectDocumentsEventHandler(OnSelectDocumentsForGetLatestVersion, cmd, selector);

                    return selector;
                },
                repackCompilationDelegate: null
            );

            if (result.OperationCancelled)
                return SelectedCommandResult.Cancelled;
            if (result.DocumentCount < 1)
                return SelectedCommandResult.Success;

            // A node set to get the latest version that already has it is switched to
            // GetUpdatedVersion instead.
            foreach (ITreeNode<IDocumentInformation> node in CurrentSessionData.Documents.AllNodes.Where(n => n.Content.SessionData.Operation == Operation.GetLatestVersion && n.Content.SessionData.FileFromServer.IsLatestVersion))
            {
                node.Content.SessionData.Operation = Operation.GetUpdatedVersion;
            }
            ITreeNode<IDocumentInformation>[] nodesRequireCheckout = GetNodesRequireCheckout().ToArray();
            if (nodesRequireCheckout.Length > 0)
            {
                // The resource key is built from the command name, e.g.
                // "Norlarel.GetLatestVersionRequireCheckout".
                string message = ((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel." + cmd.ToString() + "RequireCheckout", MakeBulletList(nodesRequireCheckout.Select(n => n.Content.FileName).Distinct()));

                // Button2 makes No the default, so pressing Enter continues without checking out
                // the parents.
                DialogResult dialogResult = MessageBox.Show(ApplicationApi.OwnerWindow, message, ApplicationApi.IntegrationTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

                if (dialogResult == DialogResult.Cancel)
                {
                    return SelectedCommandResult.Cancelled;
                }
                if (dialogResult == DialogResult.Yes)
                {
                    foreach (var node in nodesRequireCheckout)
                    {
                        node.Content.SessionData.Operation = Operation.Checkout;
                    }
                }
            }

            UpdateOpenWindows();
            ApplicationApi.OperationPrepare(cmd, CurrentSessionData.Documents);
            try
            {
                try
                {
                    bool actionCancelled = false;
                    ServerPerformOperation(cmd, CurrentSessionData, ref actionCancelled);

                    // Collects template instances that are being checked out or are unregistered,
                    // and that have a child being fetched. Each definition file is then
                    // regenerated once with all of its instance files: definition F with instances
                    // I1 and I2 gives a single call with both.
                    var instances = (from d in CurrentSessionData.Documents.AllNodes where d.Content.DocumentType == TemplateDocumentType.TemplateInstance && (d.Content.SessionData.Operation == Operation.Checkout || d.Content.SessionData.ServerStatus == ServerStatus.Unregistered) && d.ChildItems.Any(f => f.Content.SessionData.Operation == Operation.GetLatestVersion || f.Content.SessionData.Operation == Operation.GetSpecificVersion) select new { InstanceFilename = d.Content.FileNameOrUpdatedFileName, FactoryFilename = d.ChildItems.First(f => f.Content.DocumentType == TemplateDocumentType.TemplateDefinition).Content.FileNameOrUpdatedFileName }).ToList();
                    if (instances.Count > 0)
                    {
                        foreach (var factory in (from d in instances select d.FactoryFilename).Distinct())
                        {
                            var steps = (from d in instances where d.FactoryFilename == factory select d.InstanceFilename).ToArray();
                            ApplicationApi.GenerateTemplateInstances(factory, steps);
                        }
                    }
                }
                finally
                {
                    ApplicationApi.OperationCompleted(cmd, CurrentSessionData.Documents);
                }
            }
            finally
            {
                this.ApplicationApi.OperationCleanup(cmd, CurrentSessionData.Documents);
            }

            return SelectedCommandResult.Success;
        }

        /// <summary>
        /// For every node being fetched, yields each checked-out ancestor that is not itself being
        /// fetched and whose server file allows checkout; an ancestor with no server file is not
        /// excluded by that test. An ancestor shared by several fetched nodes is yielded once for
        /// each, and the caller removes duplicate names from the message.
        /// </summary>
        private IEnumerable<ITreeNode<IDocumentInformation>> GetNodesRequireCheckout()
        {
            foreach (ITreeNode<IDocumentInformation> node in CurrentSessionData.Documents.AllNodes)
            {
                if (node.Content.SessionData.Operation == Operation.GetLatestVersion || node.Content.SessionData.Operation == Operation.GetSpecificVersion)
                {
                    foreach (ITreeNode<IDocumentInformation> ancestor in node.AncestorsSafe)
                    {
                        if (ancestor.Content.SessionData.Operation == Operation.GetLatestVersion || ancestor.Content.SessionData.Operation == Operation.GetSpecificVersion)
                        {
                            continue;
                        }
                        else if (ancestor.Content.SessionData.FileFromServer != null && ancestor.Content.SessionData.FileFromServer.CanCallCheckout == false)
                        {
                            continue;
                        }

                        if (ancestor.Content.SessionData.ServerStatus == ServerStatus.CheckedOut)
                        {
                            yield return ancestor;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handled entirely by the host.
        /// </summary>
        private SelectedCommandResult InsertExternalReference(ICommandParameters commandParameters)
        {
            return this.ApplicationApi.InsertExternalReference();
        }

        private SelectedCommandResult About(ICommandParameters commandParameters)
        {
            Assembly assembly = this.ApplicationApi.IntegrationAssembly;
            System.Reflection.AssemblyTitleAttribute integrationTitle = (AssemblyTitleAttribute)(System.Attribute.GetCustomAttribute(assembly, typeof(System.Reflection.AssemblyTitleAttribute)));
            string integrationName = integrationTitle.Title;
            AssemblyProductAttribute integrationInfo = (AssemblyProductAttribute)(System.Attribute.GetCustomAttribute(assembly, typeof(System.Reflection.AssemblyProductAttribute)));
            FileVersionInfo integrationVersion = FileVersionInfo.GetVersionInfo(assembly.Location);
            AssemblyCopyrightAttribute copyrightInfo = (AssemblyCopyrightAttribute)(System.Attribute.GetCustomAttribute(assembly, typeof(System.Reflection.AssemblyCopyrightAttribute)));

            string description = null;

            if (IsAuthenticated)
            {
                using (StringWriter sw = new StringWriter())
                {
                    sw.WriteLine(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("AboutDialog.System") + ": " + this.SystemName);
                    sw.WriteLine();
                    sw.WriteLine(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("AboutDialog.ActiveConfiguration") + ": " + this.ActiveConfiguration);
                    sw.WriteLine();
                    sw.WriteLine(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("AboutDialog.User") + ": " + this.UserName);
                    sw.WriteLine();
                    sw.WriteLine(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("AboutDialog.CheckoutFolder") + ": " + this.CheckoutFolder);
                    sw.WriteLine();

                    // The override is called twice, once for the test and once to write the text.
                    if (!string.IsNullOrEmpty(GetDocumentSystemClientAboutDialogText()))
                    {
                        sw.WriteLine(GetDocumentSystemClientAboutDialogText());
                        sw.WriteLine();
                    }

                    description = sw.ToString();
                }
            }
            else
            {
                description = ((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("AboutDialog.NotLoggedIn");
            }

            using (AboutForm form = new AboutForm())
            {
                form.Text = ((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("AboutDialog.Title");
                form.AddinVersion = integrationVersion.FileVersion;
                form.AddinName = integrationName;
                form.AddinFileName = assembly.Location;
                form.Copyright = copyrightInfo.Copyright;
                form.Description = description;

                form.ShowDialog(this.ApplicationApi.OwnerWindow);
            }

            return SelectedCommandResult.Success;
        }

        protected virtual string GetDocumentSystemClientAboutDialogText()
        {
            return string.Empty;
        }

        /// <summary>
        /// Imports a file the user picks as a new server version of the active document. The active
        /// document's properties are written into a copy of the picked file, named with the active
        /// document's extension. The server receives that copy, and on success the picked source
        /// file is deleted.
        /// </summary>
        private SelectedCommandResult ImportNewVersion(ICommandParameters commandParameters)
        {
            AssertUserIsAuthenticated();
            VerifyCheckoutFolderIsValid();

            Command cmd = Command.ImportNewVersion;

            // Parse documents and show user dialog. Get user input and selected nodes
            CompilationSelectResult result = UserInteraction.SelectDocumentForOperation(
                confirm: false,
                commandName: GetCommandName(cmd),
                showInconsistentAsError: false,
                saveSettings: SaveSettings.RequireSaveAllDocuments,
                rebuildOption: this.GetRebuildSettings(cmd),
                retainSetting: RetainSetting.Disabled,
                getFilesForSaveDelegate: () => this.ApplicationApi.GetOpenFilesRequiringSave(cmd),
                saveFilesDelegate: this.SaveDocumentForOperation,
                mapTemplateInstanceDelegate: null,
                copyoutTemplateInstanceDelegate: null,
                consistencyCheck: null,
                checkoutFilesDelegate: null,
                rebuildFilesDelegate: this.RebuilDocumentForOperation,
                getCompilationDelegate: () =>
                {
                    ParseDocumentsAndGetInformation(ParsingScope.ActiveDocumentWithoutRecursion, true);

                    ApplicationIntegrationDocumentCompilation compilation = CurrentSessionData.Documents;

                    ImportNewVersionCompilationSelector selector = new ImportNewVersionCompilationSelector(compilation);

                    if (selector.NumberOfSelectableNodes < 1)
                    {
                        throw new NorlarelInformationException(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.ImportNewVersionUnavailable"));
                    }

                    ResetDocumentSessionData(compilation);
                    selector.SelectNode(compilation.ActiveNode);

                    FireSelectDocumentsEventHandler(OnSelectDocumentsForImportNewVersion, Command.ImportNewVersion, selector);

                    return selector;
                },
                repackCompilationDelegate: null
            );

            if (result.OperationCancelled)
                return SelectedCommandResult.Cancelled;
            if (result.DocumentCount < 1)
                return SelectedCommandResult.Success;

            // Completion, cancel and cleanup are reported against this compilation, because
            // CurrentSessionData is replaced further down.
            ApplicationIntegrationDocumentCompilation oldDocuments = CurrentSessionData.Documents;

            // done. Get filename for new file
            string activeFilename = CurrentSessionData.Documents.ActiveNode.Content.FileName;
            string[] filenames;
            // The picker opens with checkout enabled and copy-out disabled. Picking the active
            // document itself cancels the import.
            if (!this.CustomOpen(ApplicationApi.OwnerWindow, ((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.ImportNewVersion.OpenTitle"), null, false, out filenames, true, false, false, false))
            {
                return SelectedCommandResult.Cancelled;
            }

            if (CompareFilenames(filenames[0], activeFilename))
            {
                return SelectedCommandResult.Cancelled;
            }

            // Same path with the active document's extension: picking New.step while Part.prt is
            // active gives New.prt next to New.step.
            string tempNewFile = Path.ChangeExtension(filenames[0], System.IO.Path.GetExtension(activeFilename));
            try
            {
                ApplicationIntegrationDocumentCompilation compilation = new ApplicationIntegrationDocumentCompilation();
                TreeNode<IDocumentInformation> tn = new TreeNode<IDocumentInformation>(new DocumentInformation(filenames[0]));
                CurrentSessionData.Documents.ActiveNode.Content.Properties.CopyTo(tn.Content.Properties);

                compilation.TopNodes.Add(tn);
                // Status query, with properties, for the picked file; its node already holds a
                // copy of the active document's properties.
                CurrentSessionData = GetInformationAboutDocuments(compilation, true, false);
                DocumentInformation di = (DocumentInformation)(tn.Content);
                di.SessionData.Operation = Operation.Properties;
                // For the host's property update, the node is presented as the active document
                // being saved under tempNewFile. FileName is switched back to the picked file
                // afterwards.
                di.FileName = activeFilename;
                di.UpdatedFileName = tempNewFile;
                di.SessionData.PropertiesUpdated = true;

                //if we overwrite an existing file, delete the other file.
                DeleteFileIfExists(tempNewFile);

                // update props of new file
                this.ApplicationApi.UpdateDocument(tn, UpdateScope.Properties, null);

                di.FileName = filenames[0];

                UpdateDocumentProperties(CurrentSessionData, false);

                this.ApplicationApi.OperationPrepare(Command.ImportNewVersion, CurrentSessionData.Documents);
                // The version id is taken from the node after the status query, and the import
                // counts only when the derived ImportNewVersion returns OK.
                if (ImportNewVersion(di.GetVersionId(), tempNewFile) == DialogResult.OK)
                {
                    this.ApplicationApi.OperationCompleted(Command.ImportNewVersion, oldDocuments);
                    // The selected source file is deleted only after the server accepted the new
                    // version, unless the new version was saved over it.
                    if (!CompareFilenames(filenames[0], tempNewFile))
                    {
                        DeleteFileIfExists(filenames[0]);
                    }
                }
                else
                {
                    this.ApplicationApi.OperationCancelled(Command.ImportNewVersion, oldDocuments);
                    return SelectedCommandResult.Cancelled;
                }
            }
            finally
            {
                this.ApplicationApi.OperationCleanup(Command.ImportNewVersion, oldDocuments);
            }

            return SelectedCommandResult.Success;
        }

        /// <summary>
        /// Uses the recent, custom or built-in chooser with checkout and latest-version warnings
        /// on. Any result other than CustomOpen, including BuiltInOpen, returns Cancelled without
        /// opening anything.
        /// </summary>
        private SelectedCommandResult Open(ICommandParameters commandParameters)
        {
            AssertUserIsAuthenticated();
            string[] fileNames;
            if (SelectFilesToOpen(ApplicationApi.OwnerWindow, GetCommandName(Command.Open), null, false, out fileNames, true, true, true) != CustomOpenMode.CustomOpen)
            {
                return SelectedCommandResult.Cancelled;
            }
            foreach (var fileName in fileNames)
            {
                ApplicationApi.OpenDocument(fileName);
            }
            return SelectedCommandResult.Success;
        }

        /// <summary>
        /// After a successful checkout, opens each node whose operation is Checkout, using the
        /// renamed path where there is one. Other results are returned without opening anything.
        /// </summary>
        private SelectedCommandResult CheckoutAndOpen(ICommandParameters commandParameters)
        {
            SelectedCommandResult result = CheckOut(commandParameters);
            if (result == SelectedCommandResult.Success)
            {
                var documents = CurrentSessionData.Documents.AllNodes.Select(n => n.Content).Where(doc => doc.SessionData.Operation == Operation.Checkout);
                foreach (IDocumentInformation document in documents)
                {
                    ApplicationApi.OpenDocument(document.FileNameOrUpdatedFileName);
                }
            }

            return result;
        }

        /// <summary>
        /// TryToHideManagedDialogs is tested as a flag, so any level with that bit set gets the
        /// base interaction and every other level gets UserInteraction. Both are built with
        /// ApplicationApi, which is null before Initialize.
        /// </summary>
        private void SetUserInteractionLevelImpl(UserInteractionLevel value)
        {
            _userInteractionLevel = value;

            if ((value & UserInteractionLevel.TryToHideManagedDialogs) == UserInteractionLevel.TryToHideManagedDialogs)
            {
                UserInteraction = new UserInteractionBase(this.ApplicationApi);
            }
            else
            {
                UserInteraction = new UserInteraction(this.ApplicationApi);
            }
        }

        /// <summary>
        /// Defaults throw NotSupportedException. The recent-file branch of SelectFilesToOpen calls
        /// GetFileFromServer when the file is not present locally.
        /// </summary>
        public virtual FileFromServer GetFileFromServer(string id, GetOperation getOperation, VersionToGet versionToGet, out string[] additionalFiles)
        {
            throw new NotSupportedException();
        }

        public virtual string GetObjectDisplayName(string id)
        {
            throw new NotSupportedException();
        }

        protected ApplicationIntegrationDocumentCompilation ParseCompilation(ParsingScope parsingScope)
        {
            return this.ApplicationApi.ParseDocuments(parsingScope);
        }

        /// <summary>
        /// True when the node, or one of its direct children, is marked ShouldBeSaved;
        /// grandchildren do not count. Assembly A, unmarked, with a marked child B counts as to be
        /// saved.
        /// </summary>
        private static bool ShouldSave(ITreeNode<IDocumentInformation> document)
        {
            if (document.Content.SessionData.ShouldBeSaved)
            {
                return true;
            }
            if (document.ChildItems.Count(child => child.Content.SessionData.ShouldBeSaved) > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Walks each top node depth first, children before parents, so a document is written after
        /// the documents it references. handledDocuments holds lower-cased names, so a file reached
        /// twice, even through different top nodes, is written once.
        /// </summary>
        private void UpdateDocuments(ApplicationIntegrationDocumentCompilation documents, bool allowReuseOfRenamedDocument, IProgressReport progressReport)
        {
            List<string> handledDocuments = new List<string>();

            // update properties of top level documents. Hopefully this will update all dependancies.
            foreach (ITreeNode<IDocumentInformation> node in documents.TopNodes)
            {
                if (handledDocuments.Contains(node.Content.FileName.ToLower()))
                    continue;
                if (ShouldSave(node) == false)
                    continue;

                // Prevent properties to be updated twice. Recursion stack is needed since it's possible to have duplicate tops (same model opened from different directories)!
                var stack = new Stack<ITreeNode<IDocumentInformation>>();
                stack.Push(node);
                UpdateDocument(node, UpdateScope.PropertiesAndReferences, stack, allowReuseOfRenamedDocument, progressReport, handledDocuments);
                stack.Pop();
            }
        }

        /// <summary>
        /// ancestors holds the current path, and a child already on it is skipped, which breaks
        /// reference cycles.
        /// </summary>
        private void UpdateDocument(ITreeNode<IDocumentInformation> documentNode, UpdateScope updateScope, Stack<ITreeNode<IDocumentInformation>> ancestors, bool allowReuseOfRenamedDocument, IProgressReport progressReport, List<string> handledDocuments)
        {
            if (progressReport != null)
            {
                if (progressReport.CancelIsRequested)
                    throw new OperationCanceledException();
            }

            IDocumentInformation document = documentNode.Content;
            // The file is marked handled before the ShouldSave test, so a file that needs no save
            // is not visited again either.
            if (handledDocuments.Contains(document.FileName.ToLower()))
                return;
            handledDocuments.Add(document.FileName.ToLower());
            if (ShouldSave(documentNode) == false)
                return;

            foreach (ITreeNode<IDocumentInformation> childNode in documentNode.ChildItems)
            {
                if (ancestors.Contains(childNode))
                {
                    continue;
                }

                ancestors.Push(childNode);
                UpdateDocument(childNode, updateScope, ancestors, allowReuseOfRenamedDocument, progressReport, handledDocuments);
                ancestors.Pop();
            }

            // Fails before any writing when a document with an operation exists as a read-only
            // file at its target name.
            if ((document.SessionData.Operation != Operation.None) && FileAccessTest.FileExistsAndIsReadOnly(document.FileNameOrUpdatedFileName))
            {
                throw new NorlarelWarningException(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.CheckinReadOnlyFail", document.FileName, document.FileNameOrUpdatedFileName));
            }

            // Without new properties the scope is narrowed: Properties becomes Empty and
            // PropertiesAndReferences becomes References. Only this node's host call uses the
            // narrowed value; its children were already visited with the original scope.
            if (!document.SessionData.PropertiesUpdated)
            {
                if (updateScope == UpdateScope.Properties)
                {
                    updateScope = UpdateScope.Empty;
                }
                else if (updateScope == UpdateScope.PropertiesAndReferences)
                {
                    updateScope = UpdateScope.References;
                }
            }

            // if renaming a document to an already existing name, error should be thrown. Unless the document is a template instance. Instances name are overridden by the template system.
            if (!TemplateProperties.IsTemplateInstance(documentNode.Content.Properties) && !string.IsNullOrEmpty(document.UpdatedFileName) && File.Exists(document.UpdatedFileName))
            {
                // allowReuseOfRenamedDocument comes from the CopyStructure form; the check-in path
                // passes false, so there an existing target throws.
                if (allowReuseOfRenamedDocument == false)
                {
                    throw new NorlarelWarningException(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.DocumentAlreadyExist2", System.IO.Path.GetFullPath(document.FileName), System.IO.Path.GetFullPath(document.UpdatedFileName)));
                }
            }

            if (document.SessionData.Operation != Operation.None)
            {
                // The folder for a document's target path is created when missing, before the host
                // writes the document there.
                string tempFolder = System.IO.Path.GetDirectoryName(documentNode.Content.FileNameOrUpdatedFileName);
                if (System.IO.Directory.Exists(tempFolder) == false)
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(tempFolder);
                    }
                    catch (Exception ex)
                    {
                        throw new NorlarelWarningException(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.UnableToCreateCheckoutFolder", tempFolder), ex);
                    }
                }

                this.ApplicationApi.UpdateDocument(documentNode, updateScope, progressReport);
            }
        }

        /// <summary>
        /// Static; shows the exception, possibly replaced as below, in ExceptionMessageForm owned
        /// by the given window.
        /// </summary>
        public static void HandleException(IWin32Window ownerWindow, string windowTitle, Exception exception)
        {
            try
            {
                // Connection errors are swapped for NorlarelConnectionException so the dialog shows
                // that one. Other exceptions pass through unchanged.
                NorlarelConnectionException.RethrowIfConnectionError(exception);
            }
            catch (NorlarelConnectionException connectionException)
            {
                exception = connectionException;
            }

            using (ExceptionMessageForm form = new ExceptionMessageForm())
            {
                form.Text = windowTitle;
                form.Exception = exception;
                form.ShowDialog(ownerWindow);
            }
        }

        /// <summary>
        /// Derived clients fill in server status, and optionally properties and structure checks,
        /// for the session's documents. The base leaves every status at NotDetermined, as the parse
        /// set it.
        /// </summary>
        protected virtual void GetStatusFromServer(SessionData sessionData, bool includeProperties, bool checkStructureIntegrity)
        {
            // Do nothing by default
        }

        /// <summary>
        /// Called after nodes have been removed from the session, so a derived client can refresh
        /// whatever it built from the tree.
        /// </summary>
        protected virtual void UpdateSessionData(SessionData sessionData)
        {
            // Do nothing by default
        }

        /// <summary>
        /// When requireAllFilesToExistOnDisk is set, every missing file is gathered into one list
        /// and MissingReferencesException is thrown. Any other document with a new name must allow
        /// renaming; missing files skip that test. CurrentSessionData is replaced only after both
        /// checks, so on a throw the previous session stays.
        /// </summary>
        protected void ParseDocumentsAndGetInformation(ParsingScope parsingScope, bool requireAllFilesToExistOnDisk, bool checkStructureIntegrity = false)
        {
            ApplicationIntegrationDocumentCompilation compilation = ParseCompilationInternal(parsingScope);

            List<string> missingDocuments = new List<string>();
            StringBuilder documentSummary = new StringBuilder();

            foreach (var node in compilation.AllNodes)
            {
                var document = node.Content;

                if (requireAllFilesToExistOnDisk &&
                    File.Exists(document.FileName) == false)
                {
                    missingDocuments.Add(document.FileName);

                    if (documentSummary.Length != 0)
                    {
                        documentSummary.AppendLine();
                    }

                    // Each missing file goes on its own line, indented by four spaces.
                    documentSummary.AppendFormat("    {0}", document.FileName);
                }
                else if (!string.IsNullOrEmpty(document.UpdatedFileName))
                {
                    AssertRenamingIsAllowed(document);
                }
            }

            if (documentSummary.Length > 0)
            {
                throw new MissingReferencesException(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.ReferencedFilesMissing") + "\r\n\r\n" + documentSummary);
            }

            // no missing referenced documents! get server status about documents
            CurrentSessionData = GetInformationAboutDocuments(compilation, false, checkStructureIntegrity);
        }

        private void AssertRenamingIsAllowed(IDocumentInformation document)
        {
            if (TemplateProperties.IsRenameProhibited(document.Properties))
            {
                throw new NorlarelWarningException(FormatRenameProhibitedMessage(document.FileName, document.UpdatedFileName));
            }
        }

        private string FormatRenameProhibitedMessage(string originalFileName, string newFileName)
        {
            return ((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.RenameDocumentFail", originalFileName, newFileName);
        }

        /// <summary>
        /// Rejects an empty parse with an information message, asserts that there is an active node
        /// and, for the two active-document scopes, exactly one top node. Then every status is
        /// reset to NotDetermined.
        /// </summary>
        private ApplicationIntegrationDocumentCompilation ParseCompilationInternal(ParsingScope parsingScope)
        {
            ApplicationIntegrationDocumentCompilation compilation = ParseCompilation(parsingScope);

            if (compilation.Count < 1)
            {
                throw new NorlarelInformationException(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.NoDocumentLoaded"));
            }

            if (compilation.ActiveNode == null)
            {
                Validator.ShouldNeverReachHere("No active doument reported by parser.");
            }

            if (parsingScope == ParsingScope.ActiveDocumentWithRecursion || 
                parsingScope == ParsingScope.ActiveDocumentWithoutRecursion)
            {
                if (compilation.TopNodes.Count != 1)
                {
                    Validator.ShouldNeverReachHere(
                        string.Format("Expected exactly 1 top level document, but parser reported {0}.", compilation.TopNodes.Count)
                    );
                }
            }

            // set document status to unknow, they may already have been parsed and marked as fetched with Norlarel data, but need to be renewed.
            compilation.ForEach(document =>
            {
                document.SessionData.ServerStatus = ServerStatus.NotDetermined;
            });

            return compilation;
        }

        /// <summary>
        /// Every document is marked GetInformation before the server is asked. Handlers later clear
        /// this with ResetDocumentSessionData, but CopyStructure's drawing lookup relies on the
        /// mark on nodes whose operation was never changed.
        /// </summary>
        private SessionData GetInformationAboutDocuments(ApplicationIntegrationDocumentCompilation documents, bool includeProperties, bool checkStructureIntegrity)
        {
            documents.ForEach(document =>
            {
                document.SessionData.Operation = Operation.GetInformation;
            });

            SessionData sessionData = new SessionData(documents);
            GetStatusFromServer(sessionData, includeProperties, checkStructureIntegrity);

            return sessionData;
        }

        /// <summary>
        /// Three checks in order: a folder is configured, it exists or can be created, and a new,
        /// uniquely named empty file can be written and deleted in it. Each failure becomes a
        /// warning that names the folder and the user.
        /// </summary>
        private void VerifyCheckoutFolderIsValid()
        {
            if (string.IsNullOrEmpty(CheckoutFolder))
                throw new NorlarelWarningException(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.NoCheckoutFolderConfigured", UserName));

            if (System.IO.Directory.Exists(CheckoutFolder) == false)
            {
                try
                {
                    System.IO.Directory.CreateDirectory(CheckoutFolder);
                }
                catch (Exception ex)
                {
                    throw new NorlarelWarningException(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.UnableToCreateCheckoutFolder2", CheckoutFolder, UserName), ex);
                }
            }

            string tempFilename = System.IO.Path.Combine(CheckoutFolder, Guid.NewGuid().ToString() + ".tmp");
            try
            {
                File.WriteAllText(tempFilename, string.Empty);
                DeleteFile(tempFilename);
            }
            catch (Exception ex)
            {
                throw new NorlarelWarningException(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.UnableToWriteToCheckoutFolder", CheckoutFolder, UserName), ex);
            }
        }

        private bool DoesDocumentExistOnServer(IDocumentInformation topDocument)
        {
            if (topDocument.SessionData.ServerStatus == ServerStatus.CopiedOut ||
                topDocument.SessionData.ServerStatus == ServerStatus.CheckedOut)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets every operation to None. Handlers call it after the status query and before
        /// preselecting nodes.
        /// </summary>
        private void ResetDocumentSessionData(ApplicationIntegrationDocumentCompilation documents)
        {
            documents.ForEach(document =>
            {
                document.SessionData.Operation = Operation.None;
            });
        }

        /// <summary>
        /// Server hooks that do nothing by default. Only CheckinCurrentStructure reads the
        /// cancelled flag, after both calls; every other caller ignores it.
        /// </summary>
        protected virtual void ServerPrepareOperation(Command command, SessionData sessionData, ref bool cancelled)
        {
        }

        protected virtual void ServerPerformOperation(Command command, SessionData sessionData, ref bool cancelled)
        {
        }

        private void AssertUserIsAuthenticated()
        {
            if (IsAuthenticated == false)
            {
                throw new UserNotAuthenticatedException(((SynchronizedResourceManger)(NorlarelFileResourceManager.Get())).GetString("Norlarel.LoginRequired"));
            }
        }

        /// <summary>
        /// Compares full paths without regard to case; relative names resolve against the current
        /// directory, so 'a.prt' and '.\A.PRT' are equal there.
        /// </summary>
        public static bool CompareFilenames(string filename1, string filename2)
        {
            return Path.GetFullPath(filename1).Equals(Path.GetFullPath(filename2), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Writes each entry on its own line after three spaces and a bullet, as in '   • A.prt'.
        /// </summary>
        private static string MakeBulletList(IEnumerable<string> entries)
        {
            StringWriter writer = new StringWriter();
            foreach (var entry in entries)
            {
                writer.Write("   • ");
                writer.WriteLine(entry);
            }
            return writer.ToString();
        }
    }
}
