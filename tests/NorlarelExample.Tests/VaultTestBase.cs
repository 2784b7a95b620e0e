using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Norlarel.Common.Resources;
using Norlarel.Integrations.Clients;
using Norlarel.Integrations.Common;
using norlarelAPI;
using Xunit;

// The tests share the vault setting, the resource texts and the windows of the process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorlarelExample.Tests
{
    /// <summary>
    /// A fresh vault folder per test with its checkout folder, the vault setting pointing at it, the add-in's texts
    /// and an owner window; each test class fills the vault data with its own system, users, statuses and types.
    /// </summary>
    public abstract class VaultTestBase : IDisposable
    {
        protected readonly string _vault = Path.Combine(Path.GetTempPath(), "norlarel-example-" + Guid.NewGuid().ToString("N"));
        protected readonly string _checkout;
        protected readonly VaultData _data = new VaultData();
        protected readonly Form _owner = new Form();
        private WelvaNex _client;

        protected VaultTestBase()
        {
            _checkout = Path.Combine(_vault, "checkout");
            Directory.CreateDirectory(_checkout);
            IntPtr handle = _owner.Handle;
            Environment.SetEnvironmentVariable(VaultData.FolderVariable, _vault);
            NorlarelFileResourceManager.Initialize(AppDomain.CurrentDomain.BaseDirectory, "Norlarel.Integrations");
        }

        public void Dispose()
        {
            _client?.Dispose();
            _owner.Dispose();
        }

        protected string Co(string fileName) => Path.Combine(_checkout, fileName);

        /// <summary>A vault document of the type whose version 1 (status 7) is in the checkout folder, checked out to user 1 or copied out (read-only).</summary>
        protected VaultObject Add(string fileName, int type, bool checkedOut, params string[] lines)
        {
            var obj = new VaultObject { ObjectId = _data.NewId(), TypeId = type, Name = Path.GetFileNameWithoutExtension(fileName), CheckedOutBy = checkedOut ? 1 : 0 };
            _data.Objects.Add(obj);
            File.WriteAllLines(Co(fileName), lines);
            File.SetAttributes(Co(fileName), checkedOut ? FileAttributes.Normal : FileAttributes.ReadOnly);
            _data.LocalCopies.Add(new VaultLocalCopy { Path = Co(fileName), VersionId = AddVersion(obj, fileName, 7, lines).Id, UserId = 1, CheckedOut = checkedOut });
            return obj;
        }

        /// <summary>The object's next version in the status, stored in the vault with the lines.</summary>
        protected VaultVersion AddVersion(VaultObject obj, string fileName, int status, params string[] lines)
        {
            var version = new VaultVersion { Id = _data.NewId(), Number = obj.Versions.Count + 1, FileName = fileName, StatusId = status };
            obj.Versions.Add(version);
            string stored = Path.Combine(_vault, "files", version.Id.ToString(), fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(stored));
            File.WriteAllLines(stored, lines);
            return version;
        }

        /// <summary>Saves the vault data and starts the client (else one as the add-in makes it) on the host.</summary>
        protected WelvaNex Start(ApplicationApi api, WelvaNex client = null)
        {
            _data.Save(_vault);
            _client = client ?? new WelvaNex(1);
            _client.Initialize(api);
            return _client;
        }

        protected static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        protected static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).First();
        }

        /// <summary>The key pressed on the control (Enter on the library's own buttons, OfficeButton and RecentFileControl, acts as a click).</summary>
        protected static void Press(Control control, Keys key)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new KeyEventArgs(key) });
        }
    }
}
