// Stand-in for the vault server's API (not the real product): the API object, its 64-bit bridge,
// systems, log-on sessions and users, working on the vault folder named by NORLAREL_VAULT.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace adv32To64
{
    using norlarelAPI;

    public interface Iadv32To64Bridge
    {
        advAPI GetApi();
    }

    /// <summary>The bridge runs the API in this process.</summary>
    public class adv32To64BridgeClass : Iadv32To64Bridge
    {
        public advAPI GetApi()
        {
            return new advAPIClass();
        }
    }
}

namespace norlarelAPI
{
    public enum advSessionState_Enum { advSessionStateLoggedOut = 0, advSessionStateLoggedIn = 1 }
    public enum advCommandResult_Enum { advCommandResultOk = 1, advCommandResultCancel = 4 }
    public enum advSelectFileCommand_Enum { advSelectFileCheckOutOrCopyOut, advSelectFileCheckOut, advSelectFileCopyOut }

    public interface advAPI
    {
        int ClientHandle { get; set; }
        string Version { get; }
        string InstallationFolder { get; }
        advSystems Systems { get; }
        advMisc Misc { get; }
        void About(advSession session);
    }

    /// <summary>
    /// Opens the vault folder; without one the server counts as not installed (class not
    /// registered).
    /// </summary>
    public class advAPIClass : advAPI
    {
        private readonly Store _store;

        public advAPIClass()
        {
            string folder = Environment.GetEnvironmentVariable(VaultData.FolderVariable);
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                throw new COMException("No vault folder: set " + VaultData.FolderVariable + " to an existing folder.", unchecked((int)0x80040154));
            }
            _store = new Store(folder);
            Systems = new advSystems(_store);
            Misc = new advMisc();
        }

        public int ClientHandle { get; set; }
        public string Version { get { return typeof(advAPIClass).Assembly.GetName().Version.ToString(); } }
        public string InstallationFolder { get { return _store.Folder; } }
        public advSystems Systems { get; private set; }
        public advMisc Misc { get; private set; }

        public void About(advSession session)
        {
            MessageBox.Show(string.Format("Vault folder {0}\nSystem {1}\nUser {2}", _store.Folder, session.System.Name, session.User_.LoginName), "Norlarel vault " + Version);
        }
    }

    /// <summary>The vault data of one API instance, saved after every change.</summary>
    internal class Store
    {
        public Store(string folder)
        {
            Folder = folder;
            Data = VaultData.Load(folder);
        }

        public string Folder { get; private set; }
        public VaultData Data { get; private set; }

        public void Reload() { Data = VaultData.Load(Folder); }
        public void Save() { Data.Save(Folder); }

        public string StoredFile(VaultVersion version)
        {
            return Path.Combine(Folder, "files", version.Id.ToString(), version.FileName);
        }
    }

    public class advSystems
    {
        private readonly Store _store;
        private readonly Dictionary<string, advSystem> _systems = new Dictionary<string, advSystem>();

        internal advSystems(Store store)
        {
            _store = store;
        }

        private List<advSystem> All
        {
            get
            {
                return _store.Data.Systems.Select(s => advConfiguration.Cached(_systems, s.Name, () => new advSystem(_store, s.Name))).ToList();
            }
        }

        public int Count { get { return All.Count; } }
        public advSystem this[int index] { get { return All[index]; } }

        public void Refresh()
        {
            _store.Reload();
        }

        public advSystem Find(string name)
        {
            return All.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The system whose remembered user may log on without a password.</summary>
        public advSystem GetLoggedInSystem()
        {
            return All.FirstOrDefault(s => s.AutoLoginUser != null);
        }

        public advSession LoginWithGui(object logOnType, ref advSystem system)
        {
            using (var form = new Form { Text = "Log on", Width = 320, Height = 200, FormBorderStyle = FormBorderStyle.FixedDialog })
            {
                var systems = new ComboBox { Left = 10, Top = 10, Width = 280, DropDownStyle = ComboBoxStyle.DropDownList };
                systems.Items.AddRange(All.Select(s => s.Name).ToArray());
                if (systems.Items.Count > 0) systems.SelectedIndex = 0;
                var login = new TextBox { Left = 10, Top = 40, Width = 280 };
                var password = new TextBox { Left = 10, Top = 70, Width = 280, UseSystemPasswordChar = true };
                var ok = new Button { Text = "OK", Left = 130, Top = 110, DialogResult = DialogResult.OK };
                var cancel = new Button { Text = "Cancel", Left = 210, Top = 110, DialogResult = DialogResult.Cancel };
                form.Controls.AddRange(new Control[] { systems, login, password, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog() != DialogResult.OK || systems.SelectedItem == null)
                {
                    system = null;
                    return null;
                }
                system = Find((string)systems.SelectedItem);
                return system.Login(login.Text, password.Text, logOnType, true);
            }
        }
    }

    public partial class advSystem
    {
        private readonly Store _store;
        private advSession _session;
        private readonly Dictionary<int, advObject> _objects = new Dictionary<int, advObject>();

        internal advSystem(Store store, string name)
        {
            _store = store;
            Name = name;
            ActiveConfiguration = new advConfiguration(this);
            Data = new advData(this);
        }

        internal Store Store { get { return _store; } }
        internal VaultData Vault { get { return _store.Data; } }
        internal VaultSystem Record { get { return Vault.Systems.First(s => s.Name == Name); } }
        internal VaultUser User { get { return _session == null ? null : Vault.Users.FirstOrDefault(u => u.Id == _session.UserId); } }
        internal VaultUser AutoLoginUser { get { return Vault.Users.FirstOrDefault(u => u.Id == Record.AutoLoginUserId && !u.LockedOut); } }

        public string Name { get; private set; }
        public string GetSpecificVersionMenuName { get { return Record.SpecificVersionMenuName; } }
        public string LastError { get; internal set; }
        public int Defines { get { return Record.Defines; } }
        public advConfiguration ActiveConfiguration { get; private set; }
        public advData Data { get; private set; }

        /// <summary>login.png in the vault's icons folder, if there is one.</summary>
        public object LoginPicture
        {
            get
            {
                string file = Path.Combine(_store.Folder, "icons", "login.png");
                return File.Exists(file) ? Image.FromFile(file) : null;
            }
        }

        public advSession Login(string loginName, string password, object logOnType, bool rememberForAutoLogin)
        {
            VaultUser user = Vault.Users.FirstOrDefault(u => string.Equals(u.LoginName, loginName, StringComparison.OrdinalIgnoreCase));
            if (user != null && user.LockedOut)
            {
                LastError = "The user is locked out";
                throw new COMException(LastError, unchecked((int)0x8004022D));
            }
            if (user == null || user.Password != password)
            {
                LastError = "Invalid User Name Or Password";
                return null;
            }
            LastError = string.Empty;
            if (rememberForAutoLogin)
            {
                Record.AutoLoginUserId = user.Id;
                _store.Save();
            }
            return _session = new advSession(this, user.Id);
        }

        public advSession AutoLogin(object logOnType)
        {
            VaultUser user = AutoLoginUser;
            return user == null ? null : _session = new advSession(this, user.Id);
        }

        /// <summary>Ends the session; cancelAutoLogin also forgets the remembered user.</summary>
        public void Logout(bool cancelAutoLogin)
        {
            if (_session != null)
            {
                _session.State = advSessionState_Enum.advSessionStateLoggedOut;
                _session = null;
            }
            if (cancelAutoLogin)
            {
                Record.AutoLoginUserId = 0;
                _store.Save();
            }
        }

        public int ExecuteCommand(int owner, object command, ref object matrix, ref string message, bool showDialogs)
        {
            if (User == null)
            {
                message = "Not logged on";
                return 0;
            }
            try
            {
                int result = new MatrixCommands(this).Execute((object[,])matrix);
                _store.Save();
                return result;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// Lists the latest versions matching the filter ("*.a;*.b"), then copies out or checks out
        /// the chosen ones into the user's checkout folder.
        /// </summary>
        public advCommandResult_Enum SelectFile(int owner, string title, string filter, advSelectFileCommand_Enum command, object reserved, bool askToCopyOutPreviews, bool multiSelect, ref object versionIds, ref object paths, ref string info)
        {
            string[] extensions = (filter ?? "").Split(';').Select(f => f.Trim().TrimStart('*')).Where(f => f.Length > 0).ToArray();
            advObject[] candidates = Vault.Objects
                .Where(o => extensions.Length == 0 || extensions.Any(e => o.Versions.Last().FileName.EndsWith(e, StringComparison.OrdinalIgnoreCase)))
                .Select(o => Version(o.Versions.Last().Id)).ToArray();
            using (var form = new Form { Text = title, Width = 400, Height = 300 })
            {
                var list = new ListBox { Left = 10, Top = 10, Width = 360, Height = 180, SelectionMode = multiSelect ? SelectionMode.MultiExtended : SelectionMode.One };
                list.Items.AddRange(candidates.Select(c => (object)(c.File_.Name + " (" + c.VersionName + ")")).ToArray());
                var checkOut = new CheckBox { Text = "Check out", Left = 10, Top = 200, Checked = command == advSelectFileCommand_Enum.advSelectFileCheckOut, Enabled = command == advSelectFileCommand_Enum.advSelectFileCheckOutOrCopyOut };
                var ok = new Button { Text = "OK", Left = 210, Top = 225, DialogResult = DialogResult.OK };
                var cancel = new Button { Text = "Cancel", Left = 290, Top = 225, DialogResult = DialogResult.Cancel };
                form.Controls.AddRange(new Control[] { list, checkOut, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog() != DialogResult.OK || list.SelectedIndices.Count == 0)
                {
                    return advCommandResult_Enum.advCommandResultCancel;
                }
                var ids = new List<int>();
                var files = new List<string>();
                foreach (int index in list.SelectedIndices)
                {
                    advObject version = candidates[index];
                    string path;
                    if (checkOut.Checked)
                    {
                        advObject checkedOut = null;
                        if (!version.CheckOut(User.CheckOutFolder, false, ref checkedOut))
                        {
                            info = version.LastError;
                            return advCommandResult_Enum.advCommandResultCancel;
                        }
                        version = checkedOut;
                        path = version.File_.Path;
                    }
                    else if (!version.CopyOut(User.CheckOutFolder, false, out path))
                    {
                        info = version.LastError;
                        return advCommandResult_Enum.advCommandResultCancel;
                    }
                    ids.Add(version.Id);
                    files.Add(path);
                }
                versionIds = ids.ToArray();
                paths = files.ToArray();
                return advCommandResult_Enum.advCommandResultOk;
            }
        }

        /// <summary>One advObject per version id, so objects compare by reference.</summary>
        internal advObject Version(int versionId)
        {
            if (Vault.Version(versionId) == null)
            {
                return null;
            }
            return advConfiguration.Cached(_objects, versionId, () => new advObject(this, versionId, false));
        }

        internal advObject Person(int personId)
        {
            if (!Vault.Users.Any(u => u.Id == personId))
            {
                return null;
            }
            return advConfiguration.Cached(_objects, -personId, () => new advObject(this, personId, true));
        }
    }

    public class advSession
    {
        internal advSession(advSystem system, int userId)
        {
            System = system;
            UserId = userId;
            State = advSessionState_Enum.advSessionStateLoggedIn;
            User_ = new advUser(system, userId);
        }

        internal advSystem System { get; private set; }
        internal int UserId { get; private set; }
        public advSessionState_Enum State { get; internal set; }
        public advUser User_ { get; private set; }
    }

    public class advUser
    {
        private readonly advSystem _system;
        private readonly int _id;

        internal advUser(advSystem system, int id)
        {
            _system = system;
            _id = id;
        }

        internal VaultUser Record { get { return _system.Vault.Users.First(u => u.Id == _id); } }
        public string CheckOutFolder { get { return Record.CheckOutFolder; } }
        public string LoginName { get { return Record.LoginName; } }
        public advObject Person { get { return _system.Person(_id); } }

        public advUserSetting get_UserSetting(string name)
        {
            return new advUserSetting(_system.Store, Record, name);
        }
    }

    /// <summary>A named setting of a user, kept in the vault.</summary>
    public class advUserSetting
    {
        private readonly Store _store;
        private readonly VaultUser _user;
        private readonly string _name;

        internal advUserSetting(Store store, VaultUser user, string name)
        {
            _store = store;
            _user = user;
            _name = name;
        }

        public string AsString
        {
            get
            {
                VaultValue setting = _user.Settings.FirstOrDefault(s => s.Name == _name);
                return setting == null ? null : setting.Value;
            }
        }

        public object Value
        {
            get { return AsString; }
            set
            {
                advObject.SetValue(_user.Settings, _name, Convert.ToString(value));
                _store.Save();
            }
        }
    }

    public class advMisc
    {
        /// <summary>Gives the machine name and the full path; a folder's path ends with '/'.</summary>
        public void SplitPath(advSystem system, string path, out string computer, out string uncPath)
        {
            computer = Environment.MachineName;
            uncPath = Path.GetFullPath(path);
            if (Directory.Exists(uncPath) && !uncPath.EndsWith("/"))
            {
                uncPath += "/";
            }
        }
    }
}
