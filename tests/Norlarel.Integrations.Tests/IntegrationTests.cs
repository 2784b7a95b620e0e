/*
 * Tests the integration client, its selectors, server-property updates, matrix sending, dialogs
 * and controls, reaching private members by reflection where needed. The constructor seeds the
 * vault data with one system that logs in a single user automatically, an "In work" status with id
 * 7 and a Part type for .prt files. AddDocument registers an object with one version, and Client
 * starts a host session over the given files and requires that it is authenticated. UI tests drive
 * modal windows with WinForms timers that click buttons or raise events on the UI thread while the
 * dialog runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Norlarel.Client;
using Norlarel.Compilations;
using Norlarel.Integrations;
using Norlarel.Integrations.Clients;
using Norlarel.Integrations.Common;
using Norlarel.Integrations.Compilations;
using norlarelAPI;
using NorlarelExample;
using NorlarelExample.Tests;
using Xunit;

namespace Norlarel.Integrations.Tests
{
    /// <summary>WelvaNex over the example host and the vault stand-in, in a fresh vault folder per test.</summary>
    public class IntegrationTests : VaultTestBase
    {
        private readonly string _work;
        private readonly int _alice;

        /// <summary>Makes the protected status query reachable, as an add-in's subclass may.</summary>
        private class TestClient : WelvaNex
        {
            public TestClient() : base(0) { }

            public SessionData ParseAll()
            {
                // The session data is read only after the recursive parse of all top-level
                // documents has filled it.
                ParseDocumentsAndGetInformation(ParsingScope.AllTopLevelDocumentsRecursive, false);
                return GetLastSessionData();
            }
        }

        /// <summary>A host's document that has no session data yet.</summary>
        private class NoSessionDocument : DocumentInformation, IDocumentInformation
        {
            public NoSessionDocument(string fileName) : base(fileName) { }

            /// <summary>
            /// Explicit interface implementation: through IDocumentInformation the session data is
            /// null, while all other members stay inherited, so the tree, details and window tests
            /// can cover a document without session data.
            /// </summary>
            DocumentSessionData IDocumentInformation.SessionData { get { return null; } }
        }

        public IntegrationTests()
        {
            _work = Path.Combine(_vault, "work");
            Directory.CreateDirectory(_work);
            // This user is the only one and the system's auto-login user, so every Client session
            // authenticates as them. Status 7 and type 1 are the ids AddDocument relies on.
            _alice = _data.NewId();
            _data.Systems.Add(new VaultSystem { Name = "Vault", AutoLoginUserId = _alice });
            _data.Users.Add(new VaultUser { Id = _alice, Name = "Alice A", LoginName = "alice", Password = "secret", CheckOutFolder = _checkout });
            _data.Configuration.Statuses.Add(new VaultStatus { Id = 7, Name = "In work" });
            _data.Configuration.ObjectTypes.Add(new VaultObjectType { Id = 1, Name = "Part", Extensions = "prt" });
        }

        private int AddDocument(string fileName, params string[] lines)
        {
            // The object's name is the file name without extension. The version is added with
            // status 7 and the given lines, and its Id is returned so tests can refer to that
            // version.
            var obj = new VaultObject { ObjectId = _data.NewId(), TypeId = 1, Name = Path.GetFileNameWithoutExtension(fileName), UniqueName = "U-" + fileName };
            _data.Objects.Add(obj);
            return AddVersion(obj, fileName, 7, lines).Id;
        }

        private TestClient Client(params string[] documents)
        {
            var client = new TestClient();
            Start(new ExampleApplicationApi(_owner, documents), client);
            Assert.True(client.IsAuthenticated);
            return client;
        }

        [Fact]
        public void StatusFromTheVaultMakesNewFilesRegistrableAndCopiesCheckoutable()
        {
            int id = AddDocument("gear.prt");
            string gear = Path.Combine(_checkout, "gear.prt");
            File.WriteAllText(gear, "");
            // The copy in the checkout folder is read-only and recorded as this user's local copy
            // of the version. top.prt names it as its one line, so parsing reaches gear under top.
            // top.prt lives in the work folder with no vault object and comes back Unregistered,
            // while gear comes back CopiedOut.
            File.SetAttributes(gear, FileAttributes.ReadOnly);
            _data.LocalCopies.Add(new VaultLocalCopy { Path = gear, VersionId = id, UserId = _alice });
            string top = Path.Combine(_work, "top.prt");
            File.WriteAllLines(top, new[] { gear });

            var documents = Client(top).ParseAll().Documents;

            var byName = documents.AllNodes.ToDictionary(n => Path.GetFileName(n.Content.FileName));
            Assert.Equal(ServerStatus.Unregistered, byName["top.prt"].Content.SessionData.ServerStatus);
            Assert.Equal(ServerStatus.CopiedOut, byName["gear.prt"].Content.SessionData.ServerStatus);
            // Each selector allows exactly one node: check-in only the unregistered top, checkout
            // only the copied-out gear.
            var checkin = new CheckInDocumentsCompilationSelector(documents, false);
            Assert.Equal(new[] { byName["top.prt"] }, documents.AllNodes.Where(checkin.IsSelectable));
            var checkout = new CheckoutDocumentsCompilationSelector(documents);
            Assert.Equal(new[] { byName["gear.prt"] }, documents.AllNodes.Where(checkout.IsSelectable));
        }

        [Fact]
        public void OneArgumentSelectNodeSpreadsLikeTheSelector()
        {
            var compilation = new ApplicationIntegrationDocumentCompilation();
            var parent = new TreeNode<IDocumentInformation>(new DocumentInformation("/a.prt", true));
            var child = new TreeNode<IDocumentInformation>(new DocumentInformation("/b.prt"));
            parent.AddChild(child);
            compilation.AddTopNode(parent);
            compilation.AddNode(child);
            // Both nodes are unregistered, so both can be checked in. Selecting the parent must
            // also select the child, and deselecting the child must also deselect the parent.
            parent.Content.SessionData.ServerStatus = child.Content.SessionData.ServerStatus = ServerStatus.Unregistered;
            var selector = new CheckInDocumentsCompilationSelector(compilation, false);

            selector.SelectNode(parent);
            Assert.True(selector.IsSelected(child));
            selector.DeselectNode(child);
            Assert.False(selector.IsSelected(parent));
        }

        [Fact]
        public void ServerPropertyRowsReachBothPropertySetsAndFailuresNameTheFile()
        {
            var itemType = typeof(WelvaNex).Assembly.GetType("Norlarel.Integrations.Clients.NorlarelItem");
            var update = itemType.GetMethod("UpdateDocumentPropertiesFromPropertyMatrix", BindingFlags.Static | BindingFlags.NonPublic);
            var document = new DocumentInformation("/w/a.prt") { UpdatedProperties = new DocumentProperties() };
            object item = Activator.CreateInstance(itemType, true);
            itemType.GetProperty("DocumentInformation").SetValue(item, document);
            // In each row, column 1 is the property set, 2 the name, 3 the value and 4 a changed
            // value, and the last column holds the flags. Title has only the ok flag, so
            // Properties gets "Gear". Part has ok plus the changed flag, so both Properties and
            // UpdatedProperties get "P-1", not "p-1".
            const int ok = 1, valueChanged = 0x10000000;

            update.Invoke(null, new object[] { item, new object[,] { { "", "Summary", "Title", "Gear", "", 1, ok }, { "", "Summary", "Part", "p-1", "P-1", 1, ok | valueChanged } } });
            Assert.Equal("Gear", document.Properties.Get("Summary", "Title").ValueAsString);
            Assert.Equal("P-1", document.Properties.Get("Summary", "Part").ValueAsString);
            Assert.Equal("P-1", document.UpdatedProperties.Get("Summary", "Part").ValueAsString);

            // Flags of 0 make the update throw. Reflection wraps the exception in
            // TargetInvocationException, whose inner InvalidPropertyException carries the
            // document's file name.
            var failure = Assert.Throws<TargetInvocationException>(() => update.Invoke(null, new object[] { item, new object[,] { { "", "Summary", "Title", "x", "", 1, 0 } } }));
            Assert.Equal("/w/a.prt", Assert.IsType<InvalidPropertyException>(failure.InnerException).FileName);
        }

        [Fact]
        public void WritePropertiesRightDoesNotGrantWriteDocument()
        {
            var rights = typeof(WelvaNex).Assembly.GetType("Norlarel.Integrations.Interop.Righs");
            // HasFlag is true only when every bit of WriteDocument is set, so WriteProperties must
            // lack at least one of them.
            Assert.False(((Enum)Enum.Parse(rights, "WriteProperties")).HasFlag((Enum)Enum.Parse(rights, "WriteDocument")));
        }

        private class CancellingMatrixClient : INorlarelMatrixClient
        {
            public int Calls;

            /// <summary>
            /// Counts the calls and answers 4 with an empty message every time; the test expects
            /// the client to turn this into Cancel.
            /// </summary>
            public int SendMatrixToServerAndGetResultBack(ref object matrixAsObject, out string failureMessage)
            {
                Calls++;
                failureMessage = "";
                return 4;
            }
        }

        [Fact]
        public void CheckinWithSavedPropertiesIsSentBeforeAnyReply()
        {
            var assembly = typeof(WelvaNex).Assembly;
            var itemType = assembly.GetType("Norlarel.Integrations.Clients.NorlarelItem");
            var matrixType = assembly.GetType("Norlarel.Integrations.Clients.NorlarelMatrix");
            var clientType = assembly.GetType("Norlarel.Integrations.NorlarelMatrixClient");
            object item = Activator.CreateInstance(itemType, true);
            itemType.GetProperty("DocumentInformation").SetValue(item, new DocumentInformation("/w/a.prt"));
            itemType.GetProperty("Command").SetValue(item, Enum.Parse(itemType.GetProperty("Command").PropertyType, "CheckIn"));
            object matrix = Activator.CreateInstance(matrixType, true);
            matrixType.GetMethod("AddTopLevelItem").Invoke(matrix, new[] { item });
            var server = new CancellingMatrixClient();
            object client = Activator.CreateInstance(clientType, server);
            // With saved property matrices used for check-ins, the matrix holding one CheckIn item
            // must reach the server exactly once, and the reply must end the exchange. The null
            // fills the by-ref matrix argument.
            clientType.GetProperty("UseSavedPropertyMatrixForCheckins").SetValue(client, true);

            var send = clientType.GetMethod("SendToNorlarelAndGetResultsBack", new[] { matrixType, matrixType.MakeByRefType() });
            Assert.Equal(DialogResult.Cancel, send.Invoke(client, new[] { matrix, null }));
            Assert.Equal(1, server.Calls);
        }

        [Fact]
        public void RightClickOnARecentFileChecksItOut()
        {
            int id = AddDocument("gear.prt", "v1");
            var client = Client();
            // The timer polls every 200 ms until an open FileOpenDialog contains a
            // RecentFileControl, then raises a right mouse-down on it through the protected
            // OnMouseDown. The dialog call blocks until then.
            client.AddRecentFile(id);
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                var entry = Application.OpenForms.OfType<FileOpenDialog>().SelectMany(f => All(f)).OfType<RecentFileControl>().FirstOrDefault();
                if (entry != null)
                {
                    timer.Stop();
                    typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(entry, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0) });
                }
            };
            timer.Start();

            string[] files;
            Assert.Equal(CustomOpenMode.CustomOpen, client.SelectFilesToOpen(_owner, "Open", new[] { ".prt" }, false, out files, true, false, false));

            // The file must be in the checkout folder and writable. The vault is loaded again from
            // its folder to show the checkout was recorded there with this user as the one holding
            // it.
            Assert.Equal(Path.Combine(_checkout, "gear.prt"), files.Single());
            Assert.False(new FileInfo(files[0]).IsReadOnly);
            Assert.Equal(_alice, VaultData.Load(_vault).Objects.Single(o => o.Versions.Any(v => v.Id == id)).CheckedOutBy);
        }

        [Fact]
        public void ProgressWindowClosedByTheUserLetsTheCallerGoOn()
        {
            var form = new Norlarel.Integrations.Common.Forms.ProcessingForm();
            // The dialog runs on its own worker thread. Escape goes through the form's Invoke so
            // OnKeyUp runs on that thread, and the thread must end within 5 s.
            form.ShowParallelDialog(null);
            form.Invoke(new Action(() => typeof(ModalBaseForm).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { new KeyEventArgs(Keys.Escape) })));
            Assert.True(((System.Threading.Thread)typeof(ParallelDialog).GetField("workerThread_", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Join(5000));

            // After the user has closed the window, UpdateReport must not fail. CloseParallel runs
            // on a task, so a hang fails the test instead of blocking it.
            form.UpdateReport();
            Assert.True(System.Threading.Tasks.Task.Run(() => form.CloseParallel()).Wait(5000));
        }

        /// <summary>A wizard over one rebuildable document, shown until closed; each tick clicks OK while it is enabled, else Cancel.</summary>
        private DialogResult ShowWizard(SaveSettings save, RebuildSetting rebuild, TemplateComponentConsistencyCheckDelegate consistencyCheck, Func<SelectedCommandResult> checkout, SetDocumentsDelegate rebuildFile)
        {
            var compilation = new ApplicationIntegrationDocumentCompilation();
            var node = new TreeNode<IDocumentInformation>(new DocumentInformation(Path.Combine(_work, "a.prt"), null, "a", false, false, true, false));
            compilation.AddTopNode(node);
            node.Content.SessionData.ServerStatus = ServerStatus.Unregistered;
            // Saving always succeeds and reports no new file name.
            SaveDocumentsDelegate saveFile = (string fileName, string id, out string updated) => { updated = null; return true; };
            // Each request builds a fresh check-in selector with the single node selected.
            Func<CompilationSelector<string, IDocumentInformation>> select = () =>
            {
                var selector = new CheckInDocumentsCompilationSelector(compilation, false);
                selector.SelectNode(node);
                return selector;
            };
            using (var form = new SelectionWizardForm(null, "Check in", "OK", false, save, rebuild, RetainSetting.Disabled, () => new IDocumentId[] { node.Content }, saveFile, null, null, consistencyCheck, checkout, rebuildFile, () => select(), null))
            using (var timer = new Timer { Interval = 200, Enabled = true })
            {
                // The timer stays enabled and keeps clicking until ShowDialog returns; buttons are
                // found by their names among the wizard's controls.
                timer.Tick += (sender, e) => (All(form).OfType<Button>().FirstOrDefault(b => b.Name == "buttonOk" && b.Enabled) ?? All(form).OfType<Button>().First(b => b.Name == "buttonCancel")).PerformClick();
                return form.ShowDialog(_owner);
            }
        }

        [Fact]
        public void WizardClosedByTheCheckoutOfItsConsistencyStepEndsCancelled()
        {
            int checkouts = 0;

            // The consistency check always asks for a checkout, and the checkout callback counts
            // calls and succeeds. The wizard must end as Cancel after exactly one checkout instead
            // of repeating the step.
            Assert.Equal(DialogResult.Cancel, ShowWizard(SaveSettings.RequireSaveAllDocuments, RebuildSetting.Disabled, () => new TemplateComponentConsistencyCheckResult(TemplateComponentConsistencyCheckAction.Checkout), () => { checkouts++; return SelectedCommandResult.Success; }, null));

            Assert.Equal(1, checkouts);
        }

        [Fact]
        public void RebuildThatThrowsIsReportedAsAFailedRebuild()
        {
            // Rebuild is required and the rebuild callback throws, yet ShowWizard must return
            // Cancel rather than let the exception escape.
            Assert.Equal(DialogResult.Cancel, ShowWizard(SaveSettings.NotRequired, RebuildSetting.RequireRebuild, null, null, file => throw new InvalidOperationException("rebuild")));
        }

        [Fact]
        public void PictureBoxRepaintsANewImageOfTheSameSize()
        {
            using (var box = new TransparentPictureBox { Image = new Bitmap(16, 16) })
            {
                _owner.Controls.Add(box);
                _owner.Show();
                int invalidated = 0;
                // The counter is attached after the first image and the box sits on the shown
                // owner form, so only the new bitmap of equal size can raise Invalidated.
                box.Invalidated += (sender, e) => invalidated++;

                box.Image = new Bitmap(16, 16);
                Assert.NotEqual(0, invalidated);
            }
        }

        [Fact]
        public void SaveListHoldsOnlyTheDocumentsOfTheLastInitialize()
        {
            var type = typeof(WelvaNex).Assembly.GetType("Norlarel.Integrations.Common.User_Interface.User_Controls.SaveDocumentsControl");
            GetDocumentsDelegate documents = () => new IDocumentId[] { new DocumentInformation("/w/a.prt") };
            SaveDocumentsDelegate save = (string fileName, string internalIdentifier, out string updatedFilename) => { updatedFilename = fileName; return true; };
            using (var control = (Control)Activator.CreateInstance(type))
            {
                // Initialize is called twice over the same one-document source, so SaveList
                // holding one entry shows the second call replaces the first list instead of
                // adding to it.
                type.GetMethod("Initialize").Invoke(control, new object[] { documents, save, false, "Dialog.Select.SaveMessage" });
                type.GetMethod("Initialize").Invoke(control, new object[] { documents, save, false, "Dialog.Select.SaveMessage" });
                Assert.Single((Array)type.GetProperty("SaveList").GetValue(control));
            }
        }

        [Fact]
        public void TreeDrawsADocumentWithoutSessionData()
        {
            var compilation = new ApplicationIntegrationDocumentCompilation();
            compilation.AddTopNode(new TreeNode<IDocumentInformation>(new NoSessionDocument("/w/a.prt")));
            using (var view = new CompilationTreeView { Compilation = compilation })
            {
                var e = new CheckTreeViewDrawNodeEventArgs(view.InnerNodes[0]);
                // The private draw handler is invoked with hand-made event args for the first
                // inner node. A document without session data must draw without throwing, with no
                // checkbox and no icons.
                typeof(CompilationTreeView).GetMethod("treeView_DrawNodeWithCheckBox", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { view, e });
                Assert.False(e.ShowCheckBox);
                Assert.Empty(e.Icons);
            }
        }

        [Fact]
        public void DetailsOfAMissingDocumentWithoutSessionDataAreShown()
        {
            var compilation = new ApplicationIntegrationDocumentCompilation();
            var node = new TreeNode<IDocumentInformation>(new NoSessionDocument("/w/a.prt"));
            compilation.AddTopNode(node);
            using (var form = new DocumentInformationForm2("Information", compilation, false, false))
            {
                form.Show();
                // Selecting the node through the private AfterSelect handler must show the details
                // panel for a document that has no session data.
                typeof(DocumentInformationForm2).GetMethod("documentTree_AfterSelect", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, new DocumentTreeEventArgs(node) });
                Assert.True(((Control)typeof(DocumentInformationForm2).GetField("documentDetails1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Visible);
            }
        }

        [Fact]
        public void WindowOfADocumentWithoutSessionDataStaysOpen()
        {
            var compilation = new ApplicationIntegrationDocumentCompilation();
            compilation.AddTopNode(new TreeNode<IDocumentInformation>(new NoSessionDocument("/w/a.prt")));
            compilation.OpenWindows.Add(new OpenWindow("/w/a.prt"));

            // The window belongs to a document without session data, and it must still be marked
            // to stay open.
            compilation.SetLeaveWindowsOpen();
            Assert.True(compilation.OpenWindows[0].LeaveOpen);
        }

        [Fact]
        public void DisplayNameOfTheTwoNameConstructorIsTheDisplayName()
        {
            // With two strings, the second is the display name and no internal identifier is set.
            var document = new DocumentInformation("/w/a.prt", "Gear");
            Assert.Equal("Gear", document.DisplayNameFromServer);
            Assert.Null(document.InternalIdentifier);
        }

        [Fact]
        public void PathsDifferingInCaseAreOneDocumentInAHashSet()
        {
            // Paths differing only in case must be equal and hash alike, so the set keeps one.
            var documents = new HashSet<IDocumentInformation> { new DocumentInformation("/w/Gear.prt"), new DocumentInformation("/w/gear.prt") };
            Assert.Single(documents);
        }
    }
}
