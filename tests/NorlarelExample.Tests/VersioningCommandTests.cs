/*
 * Runs each versioning command end to end against the vault data saved in the temporary folder,
 * and checks the reloaded data and the files on disk. The constructor adds to the base set-up two
 * users, status 7, the Part and Assembly types and a "Uses" relation from assemblies to parts.
 * Each test builds its documents first, because Start saves _data only when Execute runs. Execute
 * answers every dialog the command opens through a WinForms timer, whose Tick runs on the UI
 * thread inside the modal dialog's message loop. It also records each form's name in _shown so
 * that tests can assert which dialogs appeared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Norlarel.Integrations;
using Norlarel.Integrations.Clients;
using Norlarel.Integrations.Common;
using norlarelAPI;
using Xunit;

namespace NorlarelExample.Tests
{
    /// <summary>The versioning commands through WelvaNex, the example host and the vault stand-in; top.asm references a.prt and b.prt.</summary>
    public class VersioningCommandTests : VaultTestBase
    {
        /// <summary>
        /// A folder outside the checkout folder for files that are not yet in the vault, as used by
        /// the register, import and replace tests.
        /// </summary>
        private readonly string _work;
        /// <summary>
        /// Names of every form the timer saw, one entry per tick while the form stays open.
        /// </summary>
        private readonly List<string> _shown = new List<string>();

        public VersioningCommandTests()
        {
            _work = Path.Combine(_vault, "work");
            Directory.CreateDirectory(_work);
            // Ids below this value are the fixed ones used here: users 1 and 2, types 2 and 3,
            // statuses 7 and 8, and relation type 5.
            _data.NextId = 10;
            // The system logs in as user 1 (Ann), the user the base Add checks documents out to.
            _data.Systems.Add(new VaultSystem { Name = "Vault", AutoLoginUserId = 1 });
            _data.Users.Add(new VaultUser { Id = 1, Name = "Ann", LoginName = "ann", Password = "a", CheckOutFolder = _checkout });
            _data.Users.Add(new VaultUser { Id = 2, Name = "Bob", LoginName = "bob", Password = "b", CheckOutFolder = _checkout });
            _data.Configuration.Statuses.Add(new VaultStatus { Id = 7, Name = "In work" });
            // This Part type is ObjectTypes[0], which the register test gives an AutoName.
            _data.Configuration.ObjectTypes.Add(new VaultObjectType { Id = 2, Name = "Part", Extensions = "prt" });
            _data.Configuration.ObjectTypes.Add(new VaultObjectType { Id = 3, Name = "Assembly", Extensions = "asm" });
            // Only assemblies (type 3) may be parents, and only parts (type 2) children.
            _data.Configuration.RelationTypes.Add(new VaultRelationType { Id = 5, Name = "Uses", ParentTypeId = 3, ChildTypeIds = "2" });
        }

        /// <summary>A vault document (Assembly for .asm, else Part) whose version 1 is in the checkout folder, checked out to Ann or copied out.</summary>
        private VaultObject Add(string fileName, bool checkedOut, params string[] lines) => Add(fileName, fileName.EndsWith(".asm") ? 3 : 2, checkedOut, lines);

        /// <summary>top.asm referencing a.prt and b.prt, all in the vault; returns top.asm's local path.</summary>
        private string Structure(bool checkedOut)
        {
            // The parts are added first so that they are Objects[0] and [1], which the relation
            // step and GetLatestVersion test rely on.
            foreach (var part in new[] { "a.prt", "b.prt" })
            {
                Add(part, checkedOut);
            }
            var top = Add("top.asm", checkedOut, "a.prt", "b.prt");
            // Take(2) links top's version 1 to version 1 of each part; any object added before
            // Structure would be linked instead.
            _data.Relations.AddRange(_data.Objects.Take(2).Select(o => new VaultRelation { TypeId = 5, ParentVersionId = top.Versions[0].Id, ChildVersionId = o.Versions[0].Id }));
            return Co("top.asm");
        }

        /// <summary>
        /// Runs the command on the documents; each dialog it shows is answered through its own controls:
        /// the list entry starting with pick is chosen, then the button named or labelled button (else the OK one) is clicked.
        /// </summary>
        private SelectedCommandResult Execute(Command command, ExampleApplicationApi api, string button = "buttonOk", string pick = null, Action<WelvaNex> prepare = null)
        {
            // The timer is running before Start, so dialogs opened during Initialize are answered
            // too.
            using (var timer = new Timer { Interval = 100, Enabled = true })
            {
                timer.Tick += (s, e) =>
                {
                    // ToArray takes a snapshot, because clicking a button can close a form and
                    // change OpenForms while it is enumerated.
                    foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != _owner).ToArray())
                    {
                        _shown.Add(form.Name);
                        // All walks the nested controls recursively, so lists and buttons inside
                        // panels are found.
                        var controls = All(form).ToList();
                        var list = controls.OfType<ListBox>().FirstOrDefault();
                        if (list != null && pick != null)
                        {
                            // FindIndex gives -1 when no entry starts with pick, which leaves the
                            // list with no selection.
                            list.SelectedIndex = list.Items.Cast<object>().ToList().FindIndex(i => i.ToString().StartsWith(pick));
                        }
                        // Ampersands are stripped so a label such as "&Yes" matches "Yes"; if no
                        // button matches, nothing is clicked and the next tick tries again.
                        var buttons = controls.OfType<Button>().Where(b => b.Visible && b.Enabled).ToList();
                        (buttons.FirstOrDefault(b => b.Name == button || b.Text.Replace("&", "") == button) ?? buttons.FirstOrDefault(b => b.DialogResult == DialogResult.OK))?.PerformClick();
                    }
                };
                var client = Start(api);
                // Runs after Initialize and before the command, so handlers attached here are
                // present when the command needs them.
                prepare?.Invoke(client);
                // Returning inside the using disposes the timer as soon as the command ends.
                return client.Execute(command);
            }
        }

        private ExampleApplicationApi Api(params string[] documents) => new ExampleApplicationApi(_owner, documents);

        private static VaultObject Object(VaultData data, string name) => data.Objects.Single(o => o.Name == name);

        private static VaultLocalCopy Local(VaultData data, string path) => data.LocalCopies.Single(l => l.Path == path);

        [Fact]
        public void RegisterPutsTheStructureIntoTheVaultAndRenamesItAsTheVaultNamesIt()
        {
            // Parts are named from the format with a running number, so the two parts become P-001
            // and P-002; assemblies keep their file name.
            _data.Configuration.ObjectTypes[0].AutoName = "P-{0:000}";
            File.WriteAllLines(Path.Combine(_work, "top.asm"), new[] { "a.prt", "b.prt" });
            File.WriteAllText(Path.Combine(_work, "a.prt"), "");
            File.WriteAllText(Path.Combine(_work, "b.prt"), "");
            // The host starts with only the work copy of top.asm open.
            var api = Api(Path.Combine(_work, "top.asm"));

            Assert.Equal(SelectedCommandResult.Success, Execute(Command.Register, api));

            var vault = VaultData.Load(_vault);
            Assert.Equal(new[] { "P-001", "P-002", "top" }, vault.Objects.Select(o => o.Name).OrderBy(n => n));
            Assert.All(vault.Objects, o => Assert.Equal(1, o.CheckedOutBy));
            // After registering, the host has the checkout copy open in place of the work file.
            Assert.Equal(new[] { Co("top.asm") }, api.OpenDocuments);
            // Lines starting with @ are skipped; the remaining reference lines now hold the full
            // checkout paths of the renamed parts.
            Assert.Equal(new[] { Co("P-001.prt"), Co("P-002.prt") }, File.ReadAllLines(Co("top.asm")).Where(l => !l.StartsWith("@")));
            int top = Object(vault, "top").Versions[0].Id;
            Assert.Equal(2, vault.Relations.Count(r => r.ParentVersionId == top));
            // The registered files stay writable because they are checked out to Ann.
            Assert.False(new FileInfo(Co("P-001.prt")).IsReadOnly);
        }

        /// <summary>The host's operation events, in order.</summary>
        private class RecordingApi : ExampleApplicationApi
        {
            public readonly List<string> Events = new List<string>();

            /// <summary>
            /// Each override below only records the event and does not call the base.
            /// </summary>
            public RecordingApi(IWin32Window owner, params string[] documents) : base(owner, documents) { }

            public override void OperationPrepare(Command command, Norlarel.Integrations.Compilations.ApplicationIntegrationDocumentCompilation documents) => Events.Add("Prepare " + command);

            public override void OperationCompleted(Command command, Norlarel.Integrations.Compilations.ApplicationIntegrationDocumentCompilation documents) => Events.Add("Completed " + command);

            public override void OperationCancelled(Command command, Norlarel.Integrations.Compilations.ApplicationIntegrationDocumentCompilation documents) => Events.Add("Cancelled " + command);

            public override void OperationCleanup(Command command, Norlarel.Integrations.Compilations.ApplicationIntegrationDocumentCompilation documents) => Events.Add("Cleanup " + command);
        }

        [Fact]
        public void RegisterCancelledAtTheExistingTargetFileTellsTheHostTheCancel()
        {
            File.WriteAllText(Path.Combine(_work, "a.prt"), "");
            // A file of the same name already in the checkout folder makes register ask before
            // overwriting; the test answers Cancel.
            File.WriteAllText(Co("a.prt"), "kept");
            var api = new RecordingApi(_owner, Path.Combine(_work, "a.prt"));

            Assert.Equal(SelectedCommandResult.Cancelled, Execute(Command.Register, api, "Cancel"));

            // The host is told Checkin for the Register command, and Cleanup follows the cancel.
            Assert.Equal(new[] { "Prepare Checkin", "Cancelled Checkin", "Cleanup Checkin" }, api.Events);
            // The existing target file keeps its content.
            Assert.Equal("kept", File.ReadAllText(Co("a.prt")));
        }

        [Fact]
        public void CheckinStoresANewVersionOfEachDocumentAndLeavesReadOnlyCopies()
        {
            string top = Structure(true);
            File.WriteAllLines(Co("top.asm"), new[] { "@V.N=2", "a.prt", "b.prt" });

            Assert.Equal(SelectedCommandResult.Success, Execute(Command.Checkin, Api(top)));

            var vault = VaultData.Load(_vault);
            // Each object now has two versions and is checked out to no one.
            Assert.All(vault.Objects, o => Assert.Equal(new[] { 2, 0 }, new[] { o.Versions.Count, o.CheckedOutBy }));
            var stored = Object(vault, "top").Versions[1];
            Assert.Contains("@V.N=2", File.ReadAllLines(Path.Combine(_vault, "files", stored.Id.ToString(), "top.asm")));
            Assert.True(new FileInfo(top).IsReadOnly);
            // The local copy record points at the newly stored version.
            Assert.Equal(stored.Id, Local(vault, top).VersionId);
        }

        [Fact]
        public void CheckinCheckoutStoresANewVersionAndKeepsItCheckedOut()
        {
            Add("a.prt", true);

            Assert.Equal(SelectedCommandResult.Success, Execute(Command.CheckinCheckout, Api(Co("a.prt"))));

            var vault = VaultData.Load(_vault);
            // Version 2 is stored while the object stays checked out to Ann (1).
            Assert.Equal(new[] { 2, 1 }, new[] { Object(vault, "a").Versions.Count, Object(vault, "a").CheckedOutBy });
            Assert.True(Local(vault, Co("a.prt")).CheckedOut);
            Assert.False(new FileInfo(Co("a.prt")).IsReadOnly);
        }

        [Fact]
        public void CheckoutMakesTheStructureWritableAndChecksItOutToTheUser()
        {
            // Copied out, so every local file starts read-only.
            string top = Structure(false);

            Assert.Equal(SelectedCommandResult.Success, Execute(Command.Checkout, Api(top)));

            var vault = VaultData.Load(_vault);
            Assert.All(vault.Objects, o => Assert.Equal(1, o.CheckedOutBy));
            Assert.All(vault.LocalCopies, l => Assert.True(l.CheckedOut && !new FileInfo(l.Path).IsReadOnly));
        }

        [Fact]
        public void CheckoutAndOpenOpensTheCheckedOutDocuments()
        {
            string top = Structure(false);
            var api = Api(top);

            Assert.Equal(SelectedCommandResult.Success, Execute(Command.CheckoutAndOpen, api));

            // Sorting ignores open order; within the one folder a.prt, b.prt and top.asm sort
            // alphabetically.
            Assert.Equal(new[] { Co("a.prt"), Co("b.prt"), top }, api.OpenDocuments.OrderBy(d => d));
            Assert.Equal(1, Object(VaultData.Load(_vault), "a").CheckedOutBy);
        }

        [Fact]
        public void CheckoutOfADocumentCheckedOutToAnotherUserFails()
        {
            // Bob (2) holds the checkout in the vault while the local copy is read-only and not
            // checked out.
            Add("a.prt", false).CheckedOutBy = 2;

            Assert.Equal(SelectedCommandResult.Failure, Execute(Command.Checkout, Api(Co("a.prt"))));

            // The failure is reported in an ExceptionMessageForm, closed by the timer through its
            // OK button.
            Assert.Contains("ExceptionMessageForm", _shown);
            Assert.Equal(2, Object(VaultData.Load(_vault), "a").CheckedOutBy);
            Assert.True(new FileInfo(Co("a.prt")).IsReadOnly);
        }

        [Fact]
        public void CancelCheckoutAfterConfirmationRestoresTheVaultsVersion()
        {
            Add("a.prt", true, "@V.N=vault");
            // The local edit must be discarded, so the vault's line comes back.
            File.WriteAllLines(Co("a.prt"), new[] { "@V.N=edited" });

            // "Yes" confirms discarding the local changes.
            Assert.Equal(SelectedCommandResult.Success, Execute(Command.CancelCheckout, Api(Co("a.prt")), "Yes"));

            Assert.Equal(new[] { "@V.N=vault" }, File.ReadAllLines(Co("a.prt")));
            Assert.True(new FileInfo(Co("a.prt")).IsReadOnly);
            Assert.Equal(0, Object(VaultData.Load(_vault), "a").CheckedOutBy);
        }

        [Fact]
        public void GetLatestVersionFetchesTheNewerVersionOfAReference()
        {
            string top = Structure(false);
            // Objects[0] is a.prt; its version 2 in status 7 is newer than the version 1 the local
            // copy holds.
            var latest = AddVersion(_data.Objects[0], "a.prt", 7, "@V.N=2");

            Assert.Equal(SelectedCommandResult.Success, Execute(Command.GetLatestVersion, Api(top)));

            Assert.Equal(new[] { "@V.N=2" }, File.ReadAllLines(Co("a.prt")));
            Assert.Equal(latest.Id, Local(VaultData.Load(_vault), Co("a.prt")).VersionId);
            Assert.True(new FileInfo(Co("a.prt")).IsReadOnly);
        }

        [Fact]
        public void GetSpecificVersionFetchesTheLatestVersionInASpecificStatus()
        {
            _data.Configuration.Statuses.Add(new VaultStatus { Id = 8, Name = "Released", Specific = true });
            // a.prt gets version 1 in status 7, version 2 in the specific status 8 and version 3
            // in status 7.
            var a = Add("a.prt", false, "@V.N=1");
            var released = AddVersion(a, "a.prt", 8, "@V.N=2");
            AddVersion(a, "a.prt", 7, "@V.N=3");

            Assert.Equal(SelectedCommandResult.Success, Execute(Command.GetSpecificVersion, Api(Co("a.prt"))));

            // Version 2 is fetched, not the newer version 3, because only status 8 is marked
            // Specific.
            Assert.Equal(new[] { "@V.N=2" }, File.ReadAllLines(Co("a.prt")));
            Assert.Equal(released.Id, Local(VaultData.Load(_vault), Co("a.prt")).VersionId);
        }

        [Fact]
        public void ImportNewVersionMakesTheActiveDocumentTheNewVersionOfTheChosenVaultDocument()
        {
            Add("b.prt", false, "@V.N=old");
            string file = Path.Combine(_work, "new.prt");
            // new.prt references a.prt in the work folder, which is not in the vault.
            File.WriteAllLines(file, new[] { "a.prt" });
            File.WriteAllText(Path.Combine(_work, "a.prt"), "");
            var api = Api(file);

            // The list entry starting with "b.prt" picks the vault document the file becomes a new
            // version of.
            Assert.Equal(SelectedCommandResult.Success, Execute(Command.ImportNewVersion, api, pick: "b.prt"));

            var b = Object(VaultData.Load(_vault), "b");
            Assert.Equal(new[] { 2, 0 }, new[] { b.Versions.Count, b.CheckedOutBy });
            // Stored version 2 of b carries new.prt's content, with its reference written as the
            // full work path.
            Assert.Equal(new[] { Path.Combine(_work, "a.prt") }, File.ReadAllLines(Path.Combine(_vault, "files", b.Versions[1].Id.ToString(), "b.prt")));
            // The host ends up with the checkout copy of b.prt open.
            Assert.Equal(new[] { Co("b.prt") }, api.OpenDocuments);
            Assert.True(File.Exists(Co("b.prt")));
        }

        [Fact]
        public void ReplaceSwapsAReferenceForAnotherVaultDocumentAndUpdatesTheParent()
        {
            Add("a.prt", false);
            Add("b.prt", false);
            string parent = Path.Combine(_work, "new.asm");
            File.WriteAllLines(parent, new[] { Co("a.prt") });
            var api = new RecordingApi(_owner, parent);
            // The handler picks the node for the checkout a.prt, so that reference is the one
            // replaced.
            SelectDocumentsEventHandler selectA = (command, selector) => selector.SelectNode(selector.AllNodes.Single(n => n.Content.FileName == Co("a.prt")));

            // The handler is attached through prepare, after Start creates the client.
            Assert.Equal(SelectedCommandResult.Success, Execute(Command.Replace, api, pick: "b.prt", prepare: c => c.OnSelectDocumentsForReplace += selectA));

            // The parent's only reference now points to b.prt.
            Assert.Equal(new[] { Co("b.prt") }, File.ReadAllLines(parent));
            Assert.Equal(new[] { "Prepare Replace", "Completed Replace", "Cleanup Replace" }, api.Events);
        }

        [Fact]
        public void CancellingTheWizardLeavesVaultAndFilesAsTheyWere()
        {
            string top = Structure(false);
            var api = Api(top);

            // The wizard is cancelled through the button named buttonCancel.
            Assert.Equal(SelectedCommandResult.Cancelled, Execute(Command.CheckoutAndOpen, api, "buttonCancel"));

            Assert.Contains("SelectionWizardForm", _shown);
            // Nothing is checked out, the file stays read-only and the host's open documents are
            // unchanged.
            Assert.All(VaultData.Load(_vault).Objects, o => Assert.Equal(0, o.CheckedOutBy));
            Assert.True(new FileInfo(top).IsReadOnly);
            Assert.Equal(new[] { top }, api.OpenDocuments);
        }

        [Fact]
        public void CheckinFailsWhenATemplateDefinitionIsReferencedByANonInstance()
        {
            string top = Structure(true);
            // a.prt becomes a template definition that top.asm references without being an
            // instance.
            File.WriteAllLines(Co("a.prt"), new[] { "@Template.IsTemplateDefinition=true" });

            Assert.Equal(SelectedCommandResult.Failure, Execute(Command.Checkin, Api(top)));

            Assert.Contains("ExceptionMessageForm", _shown);
            // The failed checkin stores no new version of any object.
            Assert.All(VaultData.Load(_vault).Objects, o => Assert.Single(o.Versions));
        }
    }
}
