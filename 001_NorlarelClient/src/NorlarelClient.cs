/*
 * Wraps the norlarel COM API behind NorlarelClientBase. It creates the API either in process or
 * through a 32-to-64-bit bridge, and logs on with credentials, with the API's own dialog or by
 * auto-login. Once logged on, it serves file, property, relation, status and recent-file requests
 * against the chosen system. NorlarelApi, NorlarelSystem and NorlarelSession form a chain that
 * most members read: Initialize and the log-on methods set it, and UninitializeNorlarelApi clears
 * it as a whole. Initialize has to run before the API-backed members work. Configuration lookups
 * are kept in a dictionary cache, which each successful credential log-on replaces.
 */
#region Using Directives

using Norlarel.Client.Advantun_Interop;
using Norlarel.Client.Interop;
using Norlarel.Common;
using Norlarel.Common.Resources;
using Norlarel.Contracts;
using Norlarel.IO;
using adv32To64;
using norlarelAPI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Authentication;
using System.Text;
using System.Windows.Forms;

#endregion

namespace Norlarel.Client
{
    internal class NorlarelClient : NorlarelClientBase
    {
        /// <summary>
        /// Fixed capacity of the recent-file list. GetRecentFile also uses it to bound the indexes
        /// it accepts.
        /// </summary>
        private const int RecentFilesCount = 10;
        private const int ClassNotRegisteredErrorCode = unchecked((int)0x80040154);
        private const uint UserLockedOutErrorCode = 0x8004022D;
        /// <summary>
        /// Bit in an advObjectAction's Action value. GetAdditionalFiles leaves out any action that
        /// has it set.
        /// </summary>
        private const int SkippedReferenceActionFlag = 0x100000;

        /// <summary>
        /// Log-on flags passed to every Login, AutoLogin and LoginWithGui call. The constructor
        /// builds them from the caller's flags with the Integration flag always added.
        /// </summary>
        private LogOnType _logOnType;
        private bool _tryAutoLoginOnInitialize;
        /// <summary>
        /// Shared cache for configuration lookups, holding values of different types under distinct
        /// keys: "&lt;objectType&gt;_UserFriendlyNameFields",
        /// "DrawingComponentRelation_&lt;parent&gt;_&lt;child&gt;", "&lt;statusId&gt;_StatusName"
        /// and "&lt;statusId&gt;_StatusImage". Each reader casts the value back to the type it
        /// stored.
        /// </summary>
        private Dictionary<string, object> _cache = new Dictionary<string, object>();

        #region Constructors

        internal NorlarelClient(int flags)
            : this(flags, false)
        {
        }

        internal NorlarelClient(int flags, bool forceNorlarelApiOutOfProcess)
            : this(flags, false, forceNorlarelApiOutOfProcess, false)
        {
        }

        /// <summary>
        /// The API is forced out of process whenever the process is 64-bit, whatever
        /// forceNorlarelApiOutOfProcess says. Only this overload can turn on auto-login at
        /// Initialize; the shorter ones pass false.
        /// </summary>
        internal NorlarelClient(int flags, bool tryAutoLoginOnInitialize, bool forceNorlarelApiOutOfProcess, bool tryAutoLoginOnRecreateApi)
        {
            _tryAutoLoginOnInitialize = tryAutoLoginOnInitialize;
            _logOnType = (LogOnType)flags | LogOnType.Integration;
            UseNorlarelApiOutOfProcess = forceNorlarelApiOutOfProcess || Needs64BitApi;
            RecentFileContext = null;
            TryAutoLoginOnRecreateApi = tryAutoLoginOnRecreateApi;
        }

        #endregion

        private advSession NorlarelSession { get; set; }

        private advSystem NorlarelSystem { get; set; }

        private advAPI NorlarelApi { get; set; }

        private Iadv32To64Bridge Norlarel64BitApi { get; set; }

        private bool UseNorlarelApiOutOfProcess { get; set; }

        /// <summary>
        /// True when pointers are 8 bytes, i.e. the process runs as 64-bit. In that case the
        /// in-process COM API is not used.
        /// </summary>
        private static bool Needs64BitApi
        {
            get { return IntPtr.Size > 4; }
        }

        private int OwnerWindowAsInt
        {
            get { return Host.OwnerWindow.Handle.ToInt32(); }
        }

        /// <summary>
        /// Any exception while reading the session state counts as "not logged in", so a broken or
        /// released session never makes this getter throw.
        /// </summary>
        public override bool IsAuthenticated
        {
            get
            {
                try
                {
                    return NorlarelSession != null && NorlarelSession.State == advSessionState_Enum.advSessionStateLoggedIn;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Like the other user getters, this throws InvalidOperationException when not logged in. A
        /// COMException from the API is turned into null instead.
        /// </summary>
        public override string CheckoutFolder
        {
            get
            {
                ValidateUserIsLoggedin();
                try
                {
                    return NorlarelSession.User_.CheckOutFolder;
                }
                catch (COMException)
                {
                    return null;
                }
            }
        }

        public override string ActiveConfiguration
        {
            get
            {
                ValidateUserIsLoggedin();
                try
                {
                    return NorlarelSystem.ActiveConfiguration.Name;
                }
                catch (COMException)
                {
                    return null;
                }
            }
        }

        public override string UserName
        {
            get
            {
                ValidateUserIsLoggedin();
                try
                {
                    return NorlarelSession.User_.Person.Name;
                }
                catch (COMException)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// The person's numeric id as a string. Other members compare it with checked-out-by ids to
        /// recognise the current user.
        /// </summary>
        public override string UserUniqueId
        {
            get
            {
                ValidateUserIsLoggedin();
                try
                {
                    int personId = NorlarelSession.User_.Person.Id;
                    return personId.ToString();
                }
                catch (COMException)
                {
                    return null;
                }
            }
        }

        public override string GetSpecificVersionMenuName
        {
            get
            {
                try
                {
                    if (NorlarelSystem != null)
                    {
                        return NorlarelSystem.GetSpecificVersionMenuName;
                    }
                    // Before log-on, NorlarelSystem is null and the first available system is used
                    // instead.
                    if (NorlarelApi.Systems.Count > 0)
                    {
                        return NorlarelApi.Systems[0].GetSpecificVersionMenuName;
                    }
                    return null;
                }
                catch (COMException)
                {
                    return null;
                }
            }
        }

        public override string SystemName
        {
            get { return NorlarelSystem.Name; }
        }

        public override string NorlarelApiVersion
        {
            get { return NorlarelApi.Version; }
        }

        public override string NorlarelInstallationFolder
        {
            get { return Path.GetFullPath(NorlarelApi.InstallationFolder); }
        }

        public override string RecentFileContext { get; set; }

        public override bool TryAutoLoginOnRecreateApi { get; set; }

        /// <summary>
        /// The command passed to ExecuteCommand is always null and the last flag false. The matrix
        /// is exchanged by ref, and failureMessage starts empty and is filled by the API. The owner
        /// window handle has to be a live window for the call.
        /// </summary>
        public override int SendMatrixToServerAndGetResultBack(ref object matrixAsObject, out string failureMessage)
        {
            failureMessage = string.Empty;
            object command = null;
            Validator.AssertTrue(NativeMethods.IsWindow(OwnerWindowAsInt), "Expected owner to be a valid window, but it was not.");
            return (int)NorlarelSystem.ExecuteCommand(OwnerWindowAsInt, command, ref matrixAsObject, ref failureMessage, false);
        }

        /// <summary>
        /// base.Initialize runs first. InitializeNorlarelApi then creates the API and reads
        /// Host.OwnerWindow for the client handle.
        /// </summary>
        public override void Initialize(INorlarelClientHost host)
        {
            base.Initialize(host);
            InitializeNorlarelApi(_tryAutoLoginOnInitialize);
        }

        /// <summary>
        /// Shared guard for members that need a logged-on session. It throws
        /// InvalidOperationException instead of letting a null or stale session fail inside COM.
        /// </summary>
        private void ValidateUserIsLoggedin()
        {
            if (IsAuthenticated)
            {
                return;
            }
            throw new InvalidOperationException("Must be logged in to perform this operation");
        }

        public override void RefreshSystems()
        {
            RecreateApi();
        }

        private void InitializeNorlarelApi(bool tryAutoLoginOnInitialize)
        {
            InitializeNorlarelApi(tryAutoLoginOnInitialize, true);
        }

        /// <summary>
        /// Picks the bridge or the in-process API, registers the owner window as client handle, and
        /// optionally auto-logs on. Auto-login only happens when the API reports an already
        /// logged-in system; if none is found, NorlarelSystem stays null and no session is created.
        /// A COMException whose message contains "try again" leads to exactly one more attempt: the
        /// nested call passes firstCall = false, so a second such failure is rethrown.
        /// </summary>
        private void InitializeNorlarelApi(bool tryAutoLoginOnInitialize, bool firstCall)
        {
            try
            {
                if (UseNorlarelApiOutOfProcess)
                {
                    InitializeNorlarel64BitApi();
                }
                else
                {
                    InitializeNorlarel32BitApi();
                }
                NorlarelApi.ClientHandle = OwnerWindowAsInt;
                if (!tryAutoLoginOnInitialize)
                {
                    return;
                }
                NorlarelSystem = NorlarelApi.Systems.GetLoggedInSystem();
                if (NorlarelSystem == null)
                {
                    return;
                }
                NorlarelSession = NorlarelSystem.AutoLogin(_logOnType);
            }
            catch (COMException ex)
            {
                if (firstCall && ex.Message.ToLower().Contains("try again"))
                {
                    InitializeNorlarelApi(tryAutoLoginOnInitialize, false);
                    return;
                }
                throw;
            }
        }

        /// <summary>
        /// The bridge field is cleared first, so a failed bridge creation leaves no earlier bridge
        /// behind. Unlike the in-process path, this path does not compare API and integration
        /// versions.
        /// </summary>
        private void InitializeNorlarel64BitApi()
        {
            Norlarel64BitApi = null;
            try
            {
                Norlarel64BitApi = new adv32To64BridgeClass();
            }
            catch (COMException ex)
            {
                string message;
                if (ex.ErrorCode == ClassNotRegisteredErrorCode)
                {
                    message = "Failed to initialize norlarel 64-bit API since it's not registered. Make sure to register 'adv32to64.exe' by starting it once with administrative rights.";
                }
                else
                {
                    message = string.Format("Initializing 64-bit bridge failed with COM error 0x{0:x8}.", ex.ErrorCode);
                }
                throw new FailedToInitializeNorlarelApiException(message);
            }
            try
            {
                // An InvalidCastException here means the object the bridge returned could not be
                // used as advAPI. It is reported the same way as an unregistered API library.
                NorlarelApi = Norlarel64BitApi.GetApi();
            }
            catch (InvalidCastException)
            {
                ThrowNorlarelApiDllNotRegisteredException();
            }
            catch (COMException ex)
            {
                if (ex.ErrorCode == ClassNotRegisteredErrorCode)
                {
                    ThrowNorlarelApiDllNotRegisteredException();
                }
                throw;
            }
        }

        /// <summary>
        /// Always throws. In the callers' catch blocks, the `throw;` after it is only reached for
        /// other error codes.
        /// </summary>
        private static void ThrowNorlarelApiDllNotRegisteredException()
        {
            throw new FailedToInitializeNorlarelApiException("Failed to initialize norlarel API. Make sure to register 'norlarelAPI.dll'.");
        }

        private void InitializeNorlarel32BitApi()
        {
            try
            {
                NorlarelApi = new advAPIClass();
                ValidateNorlarelApiVersion();
            }
            catch (COMException ex)
            {
                if (ex.ErrorCode == ClassNotRegisteredErrorCode)
                {
                    ThrowNorlarelApiDllNotRegisteredException();
                }
                throw;
            }
        }

        private void ValidateNorlarelApiVersion()
        {
            Version apiVersion = new Version(NorlarelApi.Version);
            if (apiVersion.Major == 99)
            {
                return;
            }
            Version integrationVersion = Assembly.GetExecutingAssembly().GetName().Version;
            if (integrationVersion.Major == 99)
            {
                return;
            }
            if (integrationVersion.Major != apiVersion.Major || integrationVersion.Minor != apiVersion.Minor || integrationVersion.Build != apiVersion.Build)
            {
                throw new NorlarelWarningException(string.Format("Norlarel API version ({0}) and integration version ({1}) don't match.", apiVersion, integrationVersion));
            }
        }

        /// <summary>
        /// Refreshes the systems collection before reading it, so names added or removed since the
        /// API was created are reflected.
        /// </summary>
        public override string[] AvailableSystemNames
        {
            get
            {
                List<string> names = new List<string>();
                NorlarelApi.Systems.Refresh();
                for (int i = 0; i < NorlarelApi.Systems.Count; i++)
                {
                    names.Add(NorlarelApi.Systems[i].Name);
                }
                return names.ToArray();
            }
        }

        /// <summary>
        /// Case-insensitive match on the system name; the first match wins. An unknown name raises
        /// ArgumentOutOfRangeException carrying that name.
        /// </summary>
        private advSystem GetSystemByName(string systemName)
        {
            for (int i = 0; i < NorlarelApi.Systems.Count; i++)
            {
                advSystem system = NorlarelApi.Systems[i];
                if (systemName.Equals(system.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return system;
                }
            }
            string message = string.Format(CultureInfo.CurrentUICulture, "'{0}' is not a known system.", systemName);
            throw new ArgumentOutOfRangeException("systemName", systemName, message);
        }

        /// <summary>
        /// Order matters: the already-logged-on check comes before any API work, and
        /// RecreateNorlarelApiIfNecessary runs before the system lookup so the lookup sees a usable
        /// API. A COMException goes through HandleLogOnComException, which may replace it. A null
        /// session with no exception is turned into InvalidCredentialException, whose localized
        /// text depends on the system's LastError.
        /// </summary>
        public override void LogOn(string systemName, NetworkCredential credentials)
        {
            Validator.MustNotBeNull(systemName, "systemName");
            Validator.MustNotBeNull(credentials, "credentials");
            if (IsAuthenticated)
            {
                throw new InvalidOperationException("Already logged on");
            }
            RecreateNorlarelApiIfNecessary();
            NorlarelSystem = GetSystemByName(systemName);
            try
            {
                NorlarelSession = NorlarelSystem.Login(credentials.UserName, credentials.Password, _logOnType, true);
            }
            catch (COMException ex)
            {
                HandleLogOnComException(ex);
                throw;
            }
            if (NorlarelSession == null)
            {
                string lastError = NorlarelSystem.LastError;
                string message;
                // No LastError gives the generic connect message. A LastError containing "Invalid
                // User Name Or Password" gives the credentials message. Any other text is appended
                // to the connect message in quotes.
                if (string.IsNullOrEmpty(lastError))
                {
                    message = NorlarelFileResourceManager.Get().GetString("Dialog.Login.ErrorConnect");
                }
                else if (lastError.IndexOf("Invalid User Name Or Password", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    message = NorlarelFileResourceManager.Get().GetString("Dialog.Login.ErrorCredentials");
                }
                else
                {
                    message = NorlarelFileResourceManager.Get().GetString("Dialog.Login.ErrorConnect") + ": \"" + lastError + "\"";
                }
                throw new InvalidCredentialException(message);
            }
            // A fresh cache after a successful log-on, so cached names, icons and relation types
            // are looked up again for the newly chosen system.
            _cache = new Dictionary<string, object>();
            Validator.AssertTrue(IsAuthenticated);
        }

        /// <summary>
        /// Only the user-locked-out code is translated, into AuthenticationException. For any other
        /// code this returns and the caller rethrows the original COMException.
        /// </summary>
        private static void HandleLogOnComException(COMException exception)
        {
            if ((uint)exception.ErrorCode == UserLockedOutErrorCode)
            {
                throw new AuthenticationException(NorlarelFileResourceManager.Get().GetString("Dialog.Login.UserLockedOut"));
            }
        }

        /// <summary>
        /// Recreation happens when no system is known, or when a session exists but is no longer
        /// logged in. A null session with at least one system keeps the current API.
        /// </summary>
        private void RecreateNorlarelApiIfNecessary()
        {
            if (NorlarelApi.Systems.Count <= 0 || (NorlarelSession != null && NorlarelSession.State != advSessionState_Enum.advSessionStateLoggedIn))
            {
                RecreateApi();
            }
        }

        /// <summary>
        /// Tears down and rebuilds the API, then requires at least one system. Only a COMException
        /// mentioning "try again" is retried: the sixth such failure is rethrown, because the
        /// counter is compared before it is incremented (0 to 4 pass, 5 throws). Any other
        /// COMException is rethrown at once, and the NorlarelWarningException for an empty system
        /// list is never retried.
        /// </summary>
        private void RecreateApi()
        {
            int retries = 0;
            while (true)
            {
                try
                {
                    UninitializeNorlarelApi();
                    InitializeNorlarelApi(TryAutoLoginOnRecreateApi);
                    if (NorlarelApi.Systems.Count <= 0)
                    {
                        throw new NorlarelWarningException("There is no norlarel system available. Please contact your norlarel adminstrator to make sure the norlarel server is available.");
                    }
                    return;
                }
                catch (COMException ex)
                {
                    if (!ex.Message.ToLower().Contains("try again") || retries++ >= 5)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// LoginWithGui returns the session and fills the system through ref. Both present means
        /// success. Both null returns quietly and leaves the client unauthenticated. A system
        /// without a session is turned into AuthenticationException based on the system's
        /// LastError. Unlike the credential overload, this path does not reset the cache.
        /// </summary>
        public override void LogOn()
        {
            if (IsAuthenticated)
            {
                throw new InvalidOperationException("Already logged in");
            }
            RecreateNorlarelApiIfNecessary();
            advSystem system = null;
            advSession session = null;
            try
            {
                session = NorlarelApi.Systems.LoginWithGui(_logOnType, ref system);
            }
            catch (COMException ex)
            {
                HandleLogOnComException(ex);
                throw;
            }
            if (system != null && session != null)
            {
                NorlarelSystem = system;
                NorlarelSession = session;
                return;
            }
            if (session == null && system == null)
            {
                return;
            }
            if (system != null)
            {
                string lastError = system.LastError;
                if (string.IsNullOrEmpty(lastError))
                {
                    throw new AuthenticationException("Log on failed. Please make sure that the norlarel server is available and that username and password were correct.");
                }
                if (lastError.IndexOf("Invalid User Name Or Password", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    throw new AuthenticationException(string.Format(CultureInfo.CurrentUICulture, "Failed to log on to norlarel. Invalid username or password."));
                }
                throw new AuthenticationException(string.Format(CultureInfo.CurrentUICulture, "Failed to log on to norlarel. Please make sure that the norlarel server is available and that username and password were correct.\r\n\r\n{0}", lastError));
            }
            // A session returned without a system is the only case that reaches this line.
            Validator.ShouldNeverReachHere();
        }

        /// <summary>
        /// The finally tears down the API even when Logout throws. The API is then recreated
        /// without auto-login, so later calls such as LogOn find a usable NorlarelApi. If Logout
        /// throws, the exception leaves after the teardown and this re-initialization does not run.
        /// </summary>
        public override void LogOff()
        {
            if (!IsAuthenticated)
            {
                return;
            }
            try
            {
                NorlarelSystem.Logout(false);
            }
            finally
            {
                UninitializeNorlarelApi();
            }
            InitializeNorlarelApi(false);
        }

        /// <summary>
        /// Same sequence as LogOff; the only difference is that true is passed to Logout.
        /// </summary>
        public override void LogOffCancelAutoLogin()
        {
            if (!IsAuthenticated)
            {
                return;
            }
            try
            {
                NorlarelSystem.Logout(true);
            }
            finally
            {
                UninitializeNorlarelApi();
            }
            InitializeNorlarelApi(false);
        }

        /// <summary>
        /// Dropping the references alone does not release the COM objects. The two collect-and-wait
        /// rounds let the runtime wrappers be collected and finalized, so their COM references are
        /// released before a new API instance is created. The second round picks up objects that
        /// only became collectable once the first round's finalizers had run.
        /// </summary>
        private void UninitializeNorlarelApi()
        {
            NorlarelSession = null;
            NorlarelSystem = null;
            NorlarelApi = null;
            Norlarel64BitApi = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Without a window, or with a zero handle, the host's owner window becomes the dialog
        /// parent. On cancel or any non-OK result, files and additionalFiles stay null and Cancel
        /// is returned.
        /// </summary>
        public override DialogResult OpenFromNorlarel(IWin32Window window, string windowTitle, string[] extensions, bool askToCopyOutPreviews, bool enableCheckout, bool enableCopyOut, bool allowMultipleFiles, out NorlarelFileIdentifier[] files, out string[] additionalFiles)
        {
            ValidateUserIsLoggedin();
            files = null;
            additionalFiles = null;
            int ownerHandle;
            if (window == null || window.Handle.ToInt32() == 0)
            {
                ownerHandle = OwnerWindowAsInt;
            }
            else
            {
                ownerHandle = window.Handle.ToInt32();
            }
            // Turns extensions into a semicolon-separated wildcard filter: ["ipt", "iam"] gives
            // "*.ipt;*.iam". Null extensions give an empty filter.
            StringBuilder filter = new StringBuilder();
            if (extensions != null)
            {
                foreach (string extension in extensions)
                {
                    if (filter.Length > 0)
                    {
                        filter.Append(";");
                    }
                    filter.Append("*.");
                    filter.Append(extension);
                }
            }
            // Check-out only when just enableCheckout is set, and copy-out only when just
            // enableCopyOut is set. Both set, or neither, falls back to the combined
            // check-out-or-copy-out command.
            advSelectFileCommand_Enum command = advSelectFileCommand_Enum.advSelectFileCheckOutOrCopyOut;
            if (enableCheckout && !enableCopyOut)
            {
                command = advSelectFileCommand_Enum.advSelectFileCheckOut;
            }
            else if (!enableCheckout && enableCopyOut)
            {
                command = advSelectFileCommand_Enum.advSelectFileCopyOut;
            }
            object selectedIds = null;
            object selectedPaths = null;
            string selectionInfo = null;
            if (NorlarelSystem.SelectFile(ownerHandle, windowTitle, filter.ToString(), command, null, askToCopyOutPreviews, allowMultipleFiles, ref selectedIds, ref selectedPaths, ref selectionInfo) != advCommandResult_Enum.advCommandResultOk)
            {
                return DialogResult.Cancel;
            }
            // The API returns parallel arrays, so ids[i] and paths[i] describe the same selected
            // file.
            int[] ids = (int[])selectedIds;
            string[] paths = (string[])selectedPaths;
            files = new NorlarelFileIdentifier[ids.Length];
            for (int i = 0; i < files.Length; i++)
            {
                files[i] = new NorlarelFileIdentifier(ids[i], paths[i]);
            }
            // The selected paths plus every file referenced by them, deduplicated with the
            // HashSet's default case-sensitive comparison. If a.ipt references b.ipt and both were
            // selected, b.ipt appears once.
            HashSet<string> allFiles = new HashSet<string>(paths.Concat(files.SelectMany(file => GetAdditionalFiles(file))));
            additionalFiles = allFiles.ToArray();
            return DialogResult.OK;
        }

        /// <summary>
        /// A lazy iterator: FindVersion and CopyOutBegin only run when the caller enumerates it, as
        /// the HashSet construction and ToArray do. It yields nothing when CopyOutBegin returns
        /// null. Actions from index 1 up to Count - 1 are visited, and each yielded value is that
        /// action's ReferenceFile.
        /// </summary>
        private IEnumerable<string> GetAdditionalFiles(NorlarelFileIdentifier fileInfo)
        {
            advObject version = NorlarelSystem.Data.FindVersion(fileInfo.VersionId);
            advObjectActions actions = version.CopyOutBegin(Path.GetDirectoryName(fileInfo.FileName), true);
            if (actions == null)
            {
                yield break;
            }
            for (int i = 1; i < actions.Count; i++)
            {
                advObjectAction action = actions.get_Actions(i);
                if (((int)action.Action & SkippedReferenceActionFlag) > 0)
                {
                    continue;
                }
                yield return action.ReferenceFile;
            }
        }

        /// <summary>
        /// Splits a path into its computer part and the remaining path, relative to the current
        /// system.
        /// </summary>
        public override void GetUncPath(string inPath, out string outComputer, out string outPath)
        {
            NorlarelApi.Misc.SplitPath(NorlarelSystem, inPath, out outComputer, out outPath);
        }

        /// <summary>
        /// Returns only the path part; the computer name is discarded.
        /// </summary>
        public override string GetUncPath(string path)
        {
            string uncPath = null;
            string computer = null;
            GetUncPath(path, out computer, out uncPath);
            return uncPath;
        }

        /// <summary>
        /// Logs out without considering the disposing flag. The field is cleared before Logout, so
        /// a second Dispose call finds null and returns at once.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            advSystem system = NorlarelSystem;
            if (system == null)
            {
                return;
            }
            NorlarelSystem = null;
            system.Logout(false);
        }

        public override string LastError
        {
            get
            {
                ValidateUserIsLoggedin();
                return NorlarelSystem.LastError;
            }
        }

        public override void AboutNorlarel()
        {
            ValidateUserIsLoggedin();
            NorlarelApi.About(NorlarelSession);
        }

        /// <summary>
        /// A null matrix leaves the properties untouched. The row count is the total element count
        /// divided by the number of PropertyColumn names: with 7 names, 21 elements give 3 rows,
        /// and 22 elements throw ArgumentException. Column 1 holds the context, 2 the property
        /// name, 3 the value, 4 the changed value, and 6 the Result flags as text.
        /// </summary>
        private static void UpdateDocumentPropertiesFromPropertyMatrix(object[,] propertyMatrix, DocumentProperties properties)
        {
            if (propertyMatrix == null)
            {
                return;
            }
            int columnCount = Enum.GetNames(typeof(PropertyColumn)).Length;
            int rowCount = propertyMatrix.Length / columnCount;
            if (propertyMatrix.Length % columnCount != 0)
            {
                throw new ArgumentException("Invalid size of property propertyMatrix");
            }
            for (int row = 0; row < rowCount; row++)
            {
                string context = (string)propertyMatrix[row, 1];
                string propertyName = (string)propertyMatrix[row, 2];
                string value = (string)propertyMatrix[row, 3];
                string changedValue = (string)propertyMatrix[row, 4];
                Result result = (Result)uint.Parse(propertyMatrix[row, 6].ToString(), CultureInfo.InvariantCulture);
                // Every row must have the OK flag, otherwise InvalidPropertyException is thrown.
                // The message names the first matching reason: not in the valid value list, then
                // object name not unique, otherwise the raw result.
                if ((result & Result.OK) != Result.OK)
                {
                    string message;
                    if ((result & Result.NotInValidValueList) == Result.NotInValidValueList)
                    {
                        message = string.Format(CultureInfo.CurrentUICulture, "The value '{0}' for property/link '{1}/'{2}' is not in the valid value list.", value, context, propertyName);
                    }
                    else if ((result & Result.ObjectNameIsNotUnique) == Result.ObjectNameIsNotUnique)
                    {
                        message = string.Format(CultureInfo.CurrentUICulture, "The object name '{0}' for property/link '{1}/'{2}' is not unique.", value, context, propertyName);
                    }
                    else
                    {
                        message = string.Format(CultureInfo.CurrentUICulture, "Failed ({0}) to set value '{1}' for property/link '{2}/'{3}'.", result, value, context, propertyName);
                    }
                    throw new InvalidPropertyException(message);
                }
                // When the server reports ValueChanged, the value it changed to is stored instead
                // of the value that was sent.
                if ((result & Result.ValueChanged) == Result.ValueChanged)
                {
                    properties.Set(context, propertyName, changedValue);
                }
                else
                {
                    properties.Set(context, propertyName, value);
                }
            }
        }

        /// <summary>
        /// The identifier has to be numeric; int.Parse throws otherwise. Exact treats it as a
        /// version id. MostRecent first tries it as an object id; if nothing is found, it treats it
        /// as a version id and returns the last entry of that object's Versions collection, or null
        /// when neither lookup succeeds.
        /// </summary>
        private advObject GetObjectFromNorlarel(string objectIdentifer, VersionToGet versionToGet)
        {
            Validator.MustNotBeNullOrEmpty(objectIdentifer, "objectIdentifer");
            if (versionToGet == VersionToGet.Exact)
            {
                return NorlarelSystem.Data.FindVersion(int.Parse(objectIdentifer));
            }
            if (versionToGet == VersionToGet.MostRecent)
            {
                advObject advObj = NorlarelSystem.Data.FindObject(int.Parse(objectIdentifer));
                if (advObj == null)
                {
                    advObj = NorlarelSystem.Data.FindVersion(int.Parse(objectIdentifer));
                    if (advObj != null)
                    {
                        advObj = advObj.Versions[advObj.Versions.Count - 1];
                    }
                }
                return advObj;
            }
            throw new ArgumentException("Invalid version to get specified.", "versionToGet");
        }

        /// <summary>
        /// For each extension, the first object type of its first file type is used. A relation
        /// type where the parent is this type is added when any of its children has one of the
        /// child object types. The break keeps a relation type from being added once per matching
        /// child. Any exception ends the search silently, and the relation types found before it
        /// stay in the list.
        /// </summary>
        private void GetParentRelationTypesFromFileExtension(string parentfileExtension, string[] childFileExtension, List<advRelationType> relationTypes)
        {
            try
            {
                advObjectType parentType = NorlarelSystem.ActiveConfiguration.FileExtensions.FindBy("Name", parentfileExtension).FileTypes[0].ObjectTypes[0];
                List<advObjectType> childTypes = new List<advObjectType>();
                foreach (string extension in childFileExtension)
                {
                    childTypes.Add(NorlarelSystem.ActiveConfiguration.FileExtensions.FindBy("Name", extension).FileTypes[0].ObjectTypes[0]);
                }
                for (int i = 0; i < parentType.RelationTypesWhereParent.Count; i++)
                {
                    advRelationType relationType = parentType.RelationTypesWhereParent[i];
                    for (int j = 0; j < relationType.Children.Count; j++)
                    {
                        if (childTypes.Any(ct => ct.Id == relationType.Children[j].ObjectType.Id))
                        {
                            relationTypes.Add(parentType.RelationTypesWhereParent[i]);
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// requested follows versionToGet, while latest is always the most recent version. Copy-out
        /// and check-out are chosen by flags in getOperation; when both are set, check-out runs
        /// second and its file name and result replace those from copy-out. documentId always comes
        /// from the requested object, even after a check-out has replaced result.
        /// </summary>
        public override FileFromServer GetFileFromServer(string id, GetOperation getOperation, VersionToGet versionToGet, out string[] additionlFiles)
        {
            ValidateUserIsLoggedin();
            advObject requested = GetObjectFromNorlarel(id, versionToGet);
            advObject latest = GetObjectFromNorlarel(id, VersionToGet.MostRecent);
            advObject result = requested;
            string documentId = requested.Id.ToString();
            string fileName = string.Empty;
            DocumentProperties properties = null;
            ServerStatus status = ServerStatus.NotDetermined;
            if ((getOperation & GetOperation.CopyOutFile) == GetOperation.CopyOutFile)
            {
                string copiedOutPath;
                if (!requested.CopyOut(CheckoutFolder, false, out copiedOutPath))
                {
                    throw new NorlarelWarningException(string.Format(CultureInfo.CurrentUICulture, "Failed to copy out {0} ({1}). {2}.", requested.Name, requested.VersionName, requested.LastError));
                }
                fileName = Path.Combine(CheckoutFolder, result.File_.Name);
            }
            // After a check-out, both result and latest point to the checked-out object. Their
            // version names then match, so isLatest becomes true.
            if ((getOperation & GetOperation.CheckOutFile) == GetOperation.CheckOutFile)
            {
                result = null;
                bool checkedOut = requested.CheckOut(CheckoutFolder, false, ref result);
                latest = result;
                if (!checkedOut)
                {
                    throw new NorlarelWarningException(string.Format(CultureInfo.CurrentUICulture, "Failed to check out {0} ({1}). {2}.", requested.Name, requested.VersionName, requested.LastError));
                }
                fileName = result.File_.Path;
            }
            // The status comes from the local file: read-only means CopiedOut, writable means
            // CheckedOut. No operation, or a missing file, leaves NotDetermined, since File.Exists
            // is false for an empty name.
            if (File.Exists(fileName))
            {
                if (FileAccessTest.FileExistsAndIsReadOnly(fileName))
                {
                    status = ServerStatus.CopiedOut;
                }
                else
                {
                    status = ServerStatus.CheckedOut;
                }
            }
            if ((getOperation & GetOperation.GetProperties) == GetOperation.GetProperties)
            {
                properties = GetProperties(result);
            }
            string latestVersionName = latest.VersionName ?? string.Empty;
            string versionName = result.VersionName ?? string.Empty;
            bool isLatest = latestVersionName.Equals(versionName);
            advObject checkedOutBy = result.CheckedOutBy;
            string checkedOutByUserName = string.Empty;
            if (checkedOutBy != null)
            {
                if (checkedOutBy.Id.ToString() == UserUniqueId)
                {
                    checkedOutByUserName = string.Format(CultureInfo.CurrentUICulture, "{0} (You)", checkedOutBy.Name);
                }
                else
                {
                    checkedOutByUserName = checkedOutBy.Name;
                }
            }
            // The tenth argument is true when result is not the latest and latest's VersionNumber
            // is at least one above requested's. With requested 3 and latest 5 it is true; with
            // requested 5 and latest 5 it is false.
            FileFromServer fileFromServer = new FileFromServer(documentId, result.Name, status, properties, versionName, latestVersionName, isLatest, false, requested.UniqueName, !isLatest && !(requested.VersionNumber + 1 > latest.VersionNumber), false, false, false, null, null, null, false);
            fileFromServer.FileName = fileName;
            fileFromServer.CheckedOutByUserName = checkedOutByUserName;
            // Referenced files are collected for the object that was finally used, relative to the
            // folder of fileName.
            additionlFiles = GetAdditionalFiles(new NorlarelFileIdentifier(result.Id, fileName)).ToArray();
            return fileFromServer;
        }

        /// <summary>
        /// Writes property values back into the most recent version's fields. An unknown object, or
        /// an Edit that returns false, makes this return without error or commit. Only field-type
        /// links whose direction includes the FromFile bit and whose link item matches the object's
        /// file type are used. Properties that the given collection does not hold leave their
        /// fields unchanged.
        /// </summary>
        public override void UpdateProperties(string documentId, IDocumentProperties properties)
        {
            advObject advObj = GetObjectFromNorlarel(documentId, VersionToGet.MostRecent);
            if (advObj == null)
            {
                return;
            }
            if (advObj.Edit())
            {
                for (int i = 0; i < advObj.ObjectType.Links.Count; i++)
                {
                    advObjectTypeLink link = advObj.ObjectType.Links[i];
                    if ((link.Direction & advLinkDirection_Enum.advLinkDirectionFromFile) != 0)
                    {
                        for (int j = 0; j < link.Link.LinkItems.Count; j++)
                        {
                            advLinkItem linkItem = link.Link.LinkItems[j];
                            if (linkItem.FileType == advObj.File_.FileType && link.Type_ == advProperty_Enum.advPropertyField)
                            {
                                advObjectField field = advObj.FieldByName(link.Field.Name);
                                IProperty property = properties.Get(linkItem.Context, linkItem.Property_);
                                if (property != null)
                                {
                                    field.Value_ = property.Value;
                                }
                            }
                        }
                    }
                }
                advObj.Commit();
            }
        }

        /// <summary>
        /// Without a file type, an empty collection is returned. Otherwise the server's property
        /// matrix is applied first, and field links are then set after the matrix values. Here the
        /// link direction must equal FromFile exactly. A matching link of any type other than field
        /// throws NotImplementedException.
        /// </summary>
        private static DocumentProperties GetProperties(advObject norlarelResultObject)
        {
            DocumentProperties properties = new DocumentProperties();
            if (norlarelResultObject.File_.FileType == null)
            {
                return properties;
            }
            UpdateDocumentPropertiesFromPropertyMatrix((object[,])norlarelResultObject.GetProperties(norlarelResultObject.File_.FileType), properties);
            for (int i = 0; i < norlarelResultObject.ObjectType.Links.Count; i++)
            {
                advObjectTypeLink link = norlarelResultObject.ObjectType.Links[i];
                if (link.Direction == advLinkDirection_Enum.advLinkDirectionFromFile)
                {
                    for (int j = 0; j < link.Link.LinkItems.Count; j++)
                    {
                        advLinkItem linkItem = link.Link.LinkItems[j];
                        if (linkItem.FileType == norlarelResultObject.File_.FileType)
                        {
                            advProperty_Enum linkType = link.Type_;
                            if (linkType == advProperty_Enum.advPropertyField)
                            {
                                string context = linkItem.Context;
                                string fieldName = link.Field.Name;
                                string propertyName = linkItem.Property_;
                                object value = norlarelResultObject.FieldByName(fieldName).Value_;
                                properties.Set(context, propertyName, value);
                            }
                            else
                            {
                                throw new NotImplementedException("Only links to field are implemented");
                            }
                        }
                    }
                }
            }
            return properties;
        }

        /// <summary>
        /// The list of friendly-name fields for each object type is cached under the type name. It
        /// is put into the cache before it is filled, and filled in place through the same
        /// reference. The value of the first such field that yields anything is returned, cast with
        /// `as`, so a non-string value gives null. An object type without friendly-name fields
        /// gives null.
        /// </summary>
        private string GetUserFriendlyName(advObject advObj)
        {
            string cacheKey = advObj.ObjectType.Name + "_UserFriendlyNameFields";
            if (!_cache.ContainsKey(cacheKey))
            {
                List<advField> friendlyNameFields = new List<advField>();
                _cache.Add(cacheKey, friendlyNameFields);
                for (int i = 0; i < advObj.ObjectType.Fields.Count; i++)
                {
                    advObjectTypeField objectTypeField = advObj.ObjectType.Fields[i];
                    if (objectTypeField.Field.IsFriendlyNameField)
                    {
                        friendlyNameFields.Add(objectTypeField.Field);
                    }
                }
            }
            List<advField> fields = (List<advField>)_cache[cacheKey];
            if (fields.Count > 0)
            {
                foreach (advField field in fields)
                {
                    advReturnValues values = advObj.GetValue(advSource_Enum.advSourceField, advOrigin_Enum.advOriginThis, null, true, null, field);
                    if (values != null && values.Count > 0)
                    {
                        return values[0].Value as string;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Empty results are cached too, so a failed lookup for an extension pair is not repeated
        /// until the cache is replaced at the next credential log-on.
        /// </summary>
        private advRelationType[] GetParentRelationTypesFromFileExtensionCached(string parentfileExtension, string childFileExtension)
        {
            string cacheKey = "DrawingComponentRelation_" + parentfileExtension + "_" + childFileExtension;
            if (!_cache.ContainsKey(cacheKey))
            {
                List<advRelationType> relationTypes = new List<advRelationType>();
                GetParentRelationTypesFromFileExtension(parentfileExtension, new[] { childFileExtension }, relationTypes);
                _cache.Add(cacheKey, relationTypes.ToArray());
            }
            return (advRelationType[])_cache[cacheKey];
        }

        /// <summary>
        /// Loads the stored list for RecentFileContext and resolves fileId as an exact version to
        /// get its object id. The entry is moved to the front and the list saved. If the version
        /// cannot be found, the stored list is left unchanged.
        /// </summary>
        public override void AddRecentFile(int fileId, params int[] aliases)
        {
            RecentFileCollcection recentFiles = new RecentFileCollcection(NorlarelSession, RecentFileContext, RecentFilesCount);
            advObject advObj = GetObjectFromNorlarel(fileId.ToString(), VersionToGet.Exact);
            if (advObj != null)
            {
                recentFiles.AddRecentFile(fileId, advObj.ObjectId);
                recentFiles.Save();
            }
        }

        public override string GetObjectDisplayName(string objectId)
        {
            return NorlarelSystem.Data.FindVersion(int.Parse(objectId)).Name;
        }

        public override NorlarelDefines GetNorlarelDefines()
        {
            return new NorlarelDefines((int)NorlarelSystem.Defines);
        }

        /// <summary>
        /// available is false only when no session exists or the index lies outside 0 to
        /// RecentFilesCount. An index beyond the stored entries returns null with available still
        /// true, and so do a COM failure while resolving the entry and an entry without a file.
        /// </summary>
        public override NorlarelFileInfo GetRecentFile(int index, out bool available)
        {
            available = false;
            if (NorlarelSession == null)
            {
                return null;
            }
            if (index < 0 || index > RecentFilesCount)
            {
                return null;
            }
            available = true;
            RecentFileCollcection recentFiles = new RecentFileCollcection(NorlarelSession, RecentFileContext, RecentFilesCount);
            if (recentFiles.Count > index)
            {
                int versionId = recentFiles[index].VersionId;
                advObject advObj = null;
                try
                {
                    // The stored version id goes through the MostRecent lookup, so it is first
                    // tried as an object id. The file info still reports the stored id.
                    advObj = GetObjectFromNorlarel(versionId.ToString(), VersionToGet.MostRecent);
                    if (advObj != null && advObj.File_ != null)
                    {
                        NorlarelFileInfo fileInfo = new NorlarelFileInfo(versionId, advObj.File_.Name, GetUserFriendlyName(advObj), advObj.Modified, advObj.File_.Size);
                        advObject checkedOutBy = advObj.CheckedOutBy;
                        // Check-out details are only filled when the checking-out object is a
                        // person with a user. The last argument marks whether that user is the
                        // current one, which requires a non-empty current id.
                        if (checkedOutBy != null && checkedOutBy.ObjectType.IsPerson && checkedOutBy.User_ != null)
                        {
                            int personId = checkedOutBy.User_.Person.Id;
                            fileInfo.CheckoutInfo = new NorlarelFileInfo.NorlarelCheckoutInfo(personId, checkedOutBy.User_.LoginName, personId.ToString() == UserUniqueId && !string.IsNullOrEmpty(UserUniqueId));
                        }
                        return fileInfo;
                    }
                }
                catch (COMException)
                {
                }
            }
            return null;
        }

        /// <summary>
        /// The relation type is looked up by name in the active configuration, and both ends are
        /// resolved to their most recent versions. An existing relation from parent to this child,
        /// of any type, makes the call return without adding another. A failed commit cancels the
        /// new relation and raises no error.
        /// </summary>
        public override void AddRelation(int parentItemId, int childItemId, string relationName)
        {
            advRelationType relationType = NorlarelSystem.ActiveConfiguration.RelationTypes.FindBy("Name", relationName);
            if (relationType == null)
            {
                throw new ArgumentException("Cannot find an norlarel relation type with name " + relationName);
            }
            advObject parent = GetObjectFromNorlarel(parentItemId.ToString(), VersionToGet.MostRecent);
            if (parent == null)
            {
                throw new ArgumentException("Could not find the object with id" + parentItemId.ToString());
            }
            advObject child = GetObjectFromNorlarel(childItemId.ToString(), VersionToGet.MostRecent);
            if (child == null)
            {
                throw new ArgumentException("Could not find the object with id" + childItemId.ToString());
            }
            for (int i = 0; i < parent.RelationsWhereParent.Count; i++)
            {
                if (parent.RelationsWhereParent[i].Child == child)
                {
                    return;
                }
            }
            advRelation relation = parent.RelationsWhereParent.New();
            relation.Parent = parent;
            relation.Child = child;
            relation.RelationType = relationType;
            if (!relation.Commit())
            {
                relation.Cancel();
            }
        }

        /// <summary>
        /// Collects the objects related to the exact part version through every cached relation
        /// type between the two extensions. For each ObjectId it keeps only the entry with the
        /// highest Id: two versions of object 7 with Ids 101 and 105 give one result, built from
        /// 105.
        /// </summary>
        public override NorlarelFileInfo[] GetDirectDrawingsOfComponent(int partId, string drawingFileExtension, string componentFileExtension)
        {
            advRelationType[] relationTypes = GetParentRelationTypesFromFileExtensionCached(drawingFileExtension, componentFileExtension);
            advObject part = GetObjectFromNorlarel(partId.ToString(), VersionToGet.Exact);
            List<advObject> drawings = new List<advObject>();
            foreach (advRelationType relationType in relationTypes)
            {
                advObjectReadOnlyRefs related = part.RelatedObjects(relationType, false, null, null);
                for (int i = 0; i < related.Count; i++)
                {
                    drawings.Add(related[i]);
                }
            }
            return drawings
                .GroupBy(p => p.ObjectId)
                .Select(g => g.First(p => p.Id == g.Max(m => m.Id)))
                .Select(p => new NorlarelFileInfo(p.Id, p.File_.Name, GetUserFriendlyName(p), p.Modified, p.File_.Size))
                .ToArray();
        }

        /// <summary>
        /// Only the first object with that unique name is returned; null when there is none.
        /// </summary>
        public override NorlarelObjectInfo FindObjectIdByUniqueName(string uniqueName)
        {
            advObjectReadOnlyRefs objects = NorlarelSystem.Data.ObjectsByUniqueName(uniqueName);
            if (objects.Count > 0)
            {
                advObject advObj = objects[0];
                return new NorlarelObjectInfo(advObj.Id, advObj.Name, advObj.IsHighestVersion);
            }
            return null;
        }

        public override int MarkFileAsCopiedOut(string filename, int ownerDocumentVersionId)
        {
            return NorlarelSystem.Data.MarkFileAsCopiedOut(filename, ownerDocumentVersionId);
        }

        /// <summary>
        /// The id is resolved with FindObject, and the id of the object returned by the single
        /// check-out is passed back.
        /// </summary>
        public override int CheckoutSingle(int versionId)
        {
            advObject advObj = NorlarelSystem.Data.FindObject(versionId);
            advObject checkedOut = null;
            advObj.CheckOutSingle(CheckoutFolder, ref checkedOut);
            return checkedOut.Id;
        }

        public override void CopyOutSingle(int versionId)
        {
            advObject advObj = NorlarelSystem.Data.FindObject(versionId);
            string copiedOutPath = null;
            advObj.CopyOutSingle(CheckoutFolder, ref copiedOutPath);
        }

        /// <summary>
        /// Returns null in any 64-bit process, without asking the API. A 32-bit process forced out
        /// of process still fetches the picture.
        /// </summary>
        public override Image GetLoginPicture(string systemName)
        {
            if (Needs64BitApi)
            {
                return null;
            }
            advSystem system = NorlarelApi.Systems.Find(systemName);
            if (system != null)
            {
                return PictureConverter.GetImage(system.LoginPicture);
            }
            return null;
        }

        /// <summary>
        /// Preconditions, each failing with ArgumentException: a non-empty path to an existing
        /// file, an object with a file, and a check-out by the current user. The file record is
        /// then pointed at the new file and committed. A failed commit throws, and a failed
        /// check-in returns Abort. The before and after import events bracket this work.
        /// </summary>
        public override DialogResult ImportNewVersion(int versionId, string newFilePath)
        {
            if (string.IsNullOrEmpty(newFilePath))
            {
                throw new ArgumentException("newFilePath must be assigned a value", "newFilePath");
            }
            if (!File.Exists(newFilePath))
            {
                throw new ArgumentException("the new file does not exist", "newFilePath");
            }
            advObject advObj = NorlarelSystem.Data.FindObject(versionId);
            advFile file = advObj.File_;
            if (file == null)
            {
                throw new ArgumentException("the object has no file to replace", "versionId");
            }
            if (advObj.CheckedOutBy == null || advObj.CheckedOutBy.Id.ToString() != UserUniqueId)
            {
                throw new ArgumentException("the object is not checked out to the current user", "versionId");
            }
            advObj.EventCheck(advEvent_Enum.advEventBeforeImportNewVersion);
            file.Edit();
            file.CheckedOutPath = newFilePath;
            file.OriginalPath = Path.GetFileName(newFilePath);
            file.Name = Path.GetFileName(newFilePath);
            if (!file.Commit())
            {
                throw new Exception("Could not commit file");
            }
            if (!advObj.CheckIn(false))
            {
                return DialogResult.Abort;
            }
            advObj.EventCheck(advEvent_Enum.advEventAfterImportNewVersion);
            return DialogResult.OK;
        }

        public override string GetStatusName(int statusId)
        {
            if (statusId == 0)
            {
                return null;
            }
            // Status names are cached per id, so the configuration is searched only once per
            // status until the cache is replaced. Id 0 returns null without a lookup.
            string cacheKey = statusId + "_StatusName";
            object statusName;
            if (!_cache.TryGetValue(cacheKey, out statusName))
            {
                statusName = NorlarelSystem.ActiveConfiguration.Statuses.FindBy("Id", statusId).Name;
                _cache.Add(cacheKey, statusName);
            }
            return (string)statusName;
        }

        public override Image GetStatusIcon(int statusId)
        {
            if (statusId == 0)
            {
                return null;
            }
            // A status without an icon caches null, so it is not looked up again. An exception
            // returns null without caching anything, so the next call tries again.
            string cacheKey = statusId + "_StatusImage";
            object statusImage = null;
            if (!_cache.TryGetValue(cacheKey, out statusImage))
            {
                try
                {
                    advStatus status = NorlarelSystem.ActiveConfiguration.Statuses.FindBy("Id", statusId);
                    if (status.Icon != null)
                    {
                        // The icon can only be saved to a file, so it goes through a temporary
                        // PNG. The image is copied before the file is deleted, so it doesn't
                        // depend on the closed stream.
                        string tempFile = Path.GetTempFileName();
                        status.Icon.SaveToFile(tempFile, advIconFormat_Enum.advIconFormatPng);
                        using (FileStream stream = new FileStream(tempFile, FileMode.Open))
                        using (Image image = Image.FromStream(stream))
                        {
                            statusImage = new Bitmap(image);
                            stream.Close();
                        }
                        File.Delete(tempFile);
                    }
                    _cache.Add(cacheKey, statusImage);
                }
                catch
                {
                    return null;
                }
            }
            return (Image)statusImage;
        }

        public override void LogInconsistentCheckin(int itemId)
        {
            // Writes an inconsistent-check-in history entry on the version, using the configured
            // text for that key.
            NorlarelSystem.Data.FindVersion(itemId).WriteToHistory(advHistory_Enum.advHistoryInconsistentCheckIn, NorlarelSystem.ActiveConfiguration.Texts.Get("advUserCheckedInAnInconsistentStructure"));
        }

        /// <summary>
        /// One recent-file record: the version that was opened and the object it belongs to.
        /// </summary>
        internal class RecentFileEntry
        {
            public RecentFileEntry(int versionId, int objectId)
            {
                VersionId = versionId;
                ObjectId = objectId;
            }

            public int VersionId { get; private set; }

            public int ObjectId { get; private set; }
        }

        /// <summary>
        /// The recent-file list stored as a user setting named "&lt;context&gt;_RecentFileList", in
        /// the form "versionId,objectId" with entries separated by semicolons, e.g. "120,7;98,3".
        /// The constructor loads it and Save writes the whole list back.
        /// </summary>
        internal class RecentFileCollcection : List<RecentFileEntry>
        {
            private const string SessionNameFormatter = "{0}_RecentFileList";
            private string sessionName_;
            private advSession session_;
            private int listMaxlength_;

            public RecentFileCollcection(advSession session, string context, int maxLength)
            {
                session_ = session;
                sessionName_ = string.Format(SessionNameFormatter, context);
                listMaxlength_ = maxLength;
                // A COMException while reading the setting leaves storedList null, so the list
                // starts empty. Entries that do not split into exactly two parts are skipped;
                // non-numeric parts make int.Parse throw.
                string storedList = null;
                try
                {
                    storedList = session.User_.get_UserSetting(sessionName_).AsString;
                }
                catch (COMException)
                {
                }
                if (!string.IsNullOrEmpty(storedList))
                {
                    foreach (string entry in storedList.Split(';'))
                    {
                        if (!string.IsNullOrEmpty(entry))
                        {
                            string[] parts = entry.Split(',');
                            if (parts.Length == 2)
                            {
                                Add(new RecentFileEntry(int.Parse(parts[0]), int.Parse(parts[1])));
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Any entry for the same object is removed first, so each object appears once with its
            /// newest version at the front. When the list then exceeds its maximum, the oldest
            /// entry at the end is dropped: adding an 11th object to a full list of 10 removes the
            /// last one.
            /// </summary>
            public void AddRecentFile(int versionId, int objectId)
            {
                RemoveAll(entry => entry.ObjectId == objectId);
                Insert(0, new RecentFileEntry(versionId, objectId));
                if (Count > listMaxlength_)
                {
                    RemoveAt(Count - 1);
                }
            }

            /// <summary>
            /// Writes entries in list order, so the most recent entry comes first in the stored
            /// text.
            /// </summary>
            public void Save()
            {
                StringBuilder builder = new StringBuilder();
                foreach (RecentFileEntry entry in this)
                {
                    if (builder.Length > 0)
                    {
                        builder.Append(";");
                    }
                    builder.Append(entry.VersionId);
                    builder.Append(",");
                    builder.Append(entry.ObjectId);
                }
                session_.User_.get_UserSetting(sessionName_).Value = builder.ToString();
            }
        }
    }
}
