/*
 * Drives a client made by NorlarelClientFactory against vault data written to a fresh temp folder
 * for each test. It covers log-on and auto log-on, copying out, checking out and importing files,
 * linked properties, the 26-column matrix exchange, recent files, relations, the open dialog and
 * status lookups. The test class is also the client's host and hands over a hidden owner form
 * through OwnerWindow. The constructor builds _data in memory, and each test adds documents with
 * AddDocument before calling LoggedOnClient. LoggedOnClient saves _data and only then creates the
 * client, so anything added after that call is not on disk when the client starts.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Authentication;
using System.Windows.Forms;
using Norlarel.Client;
using Norlarel.Common.Resources;
using norlarelAPI;
using Xunit;

namespace Norlarel.Tests
{
    /// <summary>Runs the client against the vault stand-in in a fresh vault folder per test.</summary>
    public class ClientTests : IDisposable, INorlarelClientHost
    {
        private readonly Form _owner = new Form();
        private readonly string _vault = CommonTests.TempFolder();
        private readonly string _checkout;
        private readonly VaultData _data = new VaultData();
        /// <summary>
        /// Holds the latest client so Dispose can release it; tests that create several clients
        /// overwrite it.
        /// </summary>
        private INorlarelClient _client;

        public ClientTests()
        {
            _checkout = Path.Combine(_vault, "checkout");
            // Reading Handle creates the owner form's native window now, before the form is handed
            // to the client as OwnerWindow.
            IntPtr handle = _owner.Handle;
            // Environment variables are process-wide; the assembly-level CollectionBehavior in
            // CommonTests.cs stops tests from running in parallel, so no other test can swap this
            // vault folder out.
            Environment.SetEnvironmentVariable(VaultData.FolderVariable, _vault);
            string texts = CommonTests.TempFolder();
            // Only the two log-on error texts are supplied;
            // LogOnChecksThePasswordAndLogOffEndsTheSession expects these strings back as the
            // exception messages.
            File.WriteAllLines(Path.Combine(texts, "texts.default.ini"), new[] { "Dialog.Login.ErrorCredentials=Wrong user name or password", "Dialog.Login.UserLockedOut=Locked out" });
            NorlarelFileResourceManager.Initialize(texts, "texts");
            _data.Systems.Add(new VaultSystem { Name = "Vault" });
            _data.Users.Add(new VaultUser { Id = _data.NewId(), Name = "Alice A", LoginName = "alice", Password = "secret", CheckOutFolder = _checkout });
            // Bob has a valid password but is locked out, so his log-on fails with the locked-out
            // text rather than the credentials text.
            _data.Users.Add(new VaultUser { Id = _data.NewId(), Name = "Bob B", LoginName = "bob", Password = "pw", CheckOutFolder = _checkout, LockedOut = true });
            _data.Configuration.Statuses.Add(new VaultStatus { Id = 7, Name = "In work" });
            var part = new VaultObjectType { Id = 1, Name = "Part", Extensions = "prt" };
            // Title is the friendly-name field of Part, and its link ties it to the document
            // property Summary.Title, which UpdatedPropertiesAreReadBackThroughTheFieldLink reads
            // back.
            part.Fields.Add(new VaultField { Name = "Title", IsFriendlyName = true });
            part.Links.Add(new VaultLink { Field = "Title", Context = "Summary", Property = "Title", Direction = 1 });
            _data.Configuration.ObjectTypes.Add(part);
            _data.Configuration.ObjectTypes.Add(new VaultObjectType { Id = 2, Name = "Drawing", Extensions = "drw" });
            // Relation type 3 has Drawing (type 2) as parent and Part (type 1) as its only child
            // type. AddRelation by the name "Drawing of" uses it, and so does the relation added
            // directly in OpenFromTheVaultFetchesTheChosenFileAndItsReferences.
            _data.Configuration.RelationTypes.Add(new VaultRelationType { Id = 3, Name = "Drawing of", ParentTypeId = 2, ChildTypeIds = "1" });
        }

        public IWin32Window OwnerWindow => _owner;

        public void Dispose()
        {
            // _client is null when a test never made a client.
            _client?.Dispose();
            _owner.Dispose();
        }

        /// <summary>Stores a document with one version in the vault data.</summary>
        private int AddDocument(string fileName, string content, int typeId)
        {
            // Every version starts as number 1 in status 7, the only status configured, and
            // carries a Summary.Author property of Ann, which
            // GetFileCopiesOutReadOnlyOrChecksOutWritable reads back.
            var version = new VaultVersion { Id = _data.NewId(), Number = 1, FileName = fileName, StatusId = 7 };
            version.FileProperties.Add(new VaultFileProperty { Context = "Summary", Property = "Author", Value = "Ann" });
            // Object and version each take their own id from NewId; the method returns the version
            // id, and the tests pass that id as the document id.
            var obj = new VaultObject { ObjectId = _data.NewId(), TypeId = typeId, Name = Path.GetFileNameWithoutExtension(fileName), UniqueName = "U-" + fileName };
            obj.Versions.Add(version);
            _data.Objects.Add(obj);
            string stored = Path.Combine(_vault, "files", version.Id.ToString(), fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(stored));
            File.WriteAllText(stored, content);
            return version.Id;
        }

        private INorlarelClient LoggedOnClient()
        {
            // Anything a test adds to _data after this point is not in the saved data the new
            // client starts from.
            _data.Save(_vault);
            _client = NorlarelClientFactory.CreateInstance(0, false, false, false);
            _client.Initialize(this);
            // The tests rely on "vault" and "Alice" matching the stored "Vault" and "alice"
            // despite the different casing.
            _client.LogOn("vault", new NetworkCredential("Alice", "secret"));
            return _client;
        }

        [Fact]
        public void LogOnChecksThePasswordAndLogOffEndsTheSession()
        {
            _data.Save(_vault);
            _client = NorlarelClientFactory.CreateInstance(0, false, false, false);
            _client.Initialize(this);

            // AvailableSystemNames can be read before any log-on and lists the single system added
            // in the constructor.
            Assert.Equal(new[] { "Vault" }, _client.AvailableSystemNames);
            // Assert.Throws matches the exact type, so the wrong password must raise
            // InvalidCredentialException and the locked-out user the base AuthenticationException;
            // neither attempt leaves the client authenticated.
            var wrong = Assert.Throws<InvalidCredentialException>(() => _client.LogOn("Vault", new NetworkCredential("alice", "nope")));
            Assert.Equal("Wrong user name or password", wrong.Message);
            Assert.Equal("Locked out", Assert.Throws<AuthenticationException>(() => _client.LogOn("Vault", new NetworkCredential("bob", "pw"))).Message);
            Assert.False(_client.IsAuthenticated);

            _client.LogOn("Vault", new NetworkCredential("alice", "secret"));
            Assert.True(_client.IsAuthenticated);
            // UserName is the display name, not the login name.
            Assert.Equal("Alice A", _client.UserName);
            _client.LogOff();
            Assert.False(_client.IsAuthenticated);
        }

        [Fact]
        public void AutoLogOnUsesTheLastUserUntilCancelled()
        {
            // The first client logs on normally and is disposed, which ends its session; the next
            // clients are created with the second CreateInstance argument set to true.
            LoggedOnClient().Dispose();
            Assert.False(_client.IsAuthenticated);

            _client = NorlarelClientFactory.CreateInstance(0, true, false, false);
            _client.Initialize(this);
            // With that argument true, Initialize alone brings back the last user, with no LogOn
            // call.
            Assert.Equal("Alice A", _client.UserName);
            _client.LogOffCancelAutoLogin();

            // After LogOffCancelAutoLogin, a client created the same way stays logged off, so the
            // remembered user has been forgotten.
            _client = NorlarelClientFactory.CreateInstance(0, true, false, false);
            _client.Initialize(this);
            Assert.False(_client.IsAuthenticated);
        }

        [Fact]
        public void GetFileCopiesOutReadOnlyOrChecksOutWritable()
        {
            int id = AddDocument("gear.prt", "v1", 1);
            var client = LoggedOnClient();
            string[] additional;

            // CopyOutFile together with GetProperties on the exact version returns a read-only
            // local copy along with the version's file properties.
            FileFromServer copy = client.GetFileFromServer(id.ToString(), GetOperation.CopyOutFile | GetOperation.GetProperties, VersionToGet.Exact, out additional);
            Assert.True(new FileInfo(copy.FileName).IsReadOnly);
            Assert.Equal("v1", File.ReadAllText(copy.FileName));
            Assert.Equal("Ann", copy.Properties.Get("Summary", "Author").Value);

            // CheckOutFile on the most recent version returns a writable copy, marked as checked
            // out by the current user, whose name gets the "(You)" suffix.
            FileFromServer checkedOut = client.GetFileFromServer(id.ToString(), GetOperation.CheckOutFile, VersionToGet.MostRecent, out additional);
            Assert.False(new FileInfo(checkedOut.FileName).IsReadOnly);
            Assert.Equal("Alice A (You)", checkedOut.CheckedOutByUserName);
            // File.WriteAllText would throw on a read-only file, so this line also confirms the
            // checkout is writable.
            File.WriteAllText(checkedOut.FileName, "v2");
        }

        [Fact]
        public void UpdatedPropertiesAreReadBackThroughTheFieldLink()
        {
            int id = AddDocument("gear.prt", "v1", 1);
            var client = LoggedOnClient();
            var properties = new DocumentProperties();
            // Summary.Title is the property linked to the Title field; reading it back after
            // UpdateProperties shows the value was stored in the vault.
            properties.Set("Summary", "Title", "Gear wheel");

            client.UpdateProperties(id.ToString(), properties);
            string[] additional;
            var file = client.GetFileFromServer(id.ToString(), GetOperation.CopyOutFile | GetOperation.GetProperties, VersionToGet.Exact, out additional);

            Assert.Equal("Gear wheel", file.Properties.Get("Summary", "Title").ValueAsString);
        }

        /// <summary>
        /// Builds a one-row, 26-column matrix for SendMatrixToServerAndGetResultBack. Every cell
        /// starts as an empty string; then column 0 gets the row index, 1 the parent row, 4 the
        /// file path, 7 zero, 17 null, 18 the command flags and 19 one. The call replaces the
        /// matrix through its ref argument, and the tests read columns 7, 12 and 19 of the result.
        /// </summary>
        private static object[,] Row(int row, int parent, string path, int command)
        {
            var matrix = new object[1, 26];
            for (int column = 0; column < 26; column++) matrix[0, column] = "";
            matrix[0, 0] = row;
            matrix[0, 1] = parent;
            matrix[0, 4] = path;
            matrix[0, 7] = 0;
            matrix[0, 17] = null;
            matrix[0, 18] = command;
            matrix[0, 19] = 1;
            return matrix;
        }

        [Fact]
        public void MatrixRegistersCommitsAndReportsAFile()
        {
            var client = LoggedOnClient();
            string path = Path.Combine(_vault, "new.prt");
            File.WriteAllText(path, "draft");
            // A new file that is not yet in the vault is sent with two command flags combined; the
            // call must return 1, and both bits of 0x2001 must be set in column 19 of the result.
            object matrix = Row(0, 0, path, 0x4 | 0x4000);
            string message;

            Assert.Equal(1, client.NorlarelMatrixClient.SendMatrixToServerAndGetResultBack(ref matrix, out message));
            var result = (object[,])matrix;
            Assert.Equal(0x2001, (int)result[0, 19] & 0x2001);
            // Column 7 of the result holds the id given to the registered file; it is kept so the
            // later report can be compared against it.
            int versionId = (int)result[0, 7];

            // A second command, then a report-only send for the same path: the id in column 7 must
            // be unchanged, column 12 must read 2, and the local file must have become read-only.
            matrix = Row(0, 0, path, 0x20000);
            client.NorlarelMatrixClient.SendMatrixToServerAndGetResultBack(ref matrix, out message);
            matrix = Row(0, 0, path, 0x4000);
            client.NorlarelMatrixClient.SendMatrixToServerAndGetResultBack(ref matrix, out message);
            result = (object[,])matrix;

            Assert.Equal(versionId, result[0, 7]);
            Assert.Equal(2, result[0, 12]);
            Assert.True(new FileInfo(path).IsReadOnly);
            // The same report for a path the vault has never seen gives 1 in column 12.
            matrix = Row(0, 0, Path.Combine(_vault, "unknown.prt"), 0x4000);
            client.NorlarelMatrixClient.SendMatrixToServerAndGetResultBack(ref matrix, out message);
            Assert.Equal(1, ((object[,])matrix)[0, 12]);
        }

        [Fact]
        public void RecentFilesListTheLastAddedFirst()
        {
            int first = AddDocument("a.prt", "a", 1);
            int second = AddDocument("b.prt", "b", 1);
            var client = LoggedOnClient();
            // The context is set before adding, so both entries belong to it.
            client.RecentFileContext = "cad";
            client.AddRecentFile(first);
            client.AddRecentFile(second);
            bool available;

            // Index 0 is the entry added last; an index past the two entries returns null, while
            // the out flag is still true.
            Assert.Equal("b.prt", client.GetRecentFile(0, out available).Name);
            Assert.Equal(first, client.GetRecentFile(1, out available).VersionId);
            Assert.Null(client.GetRecentFile(2, out available));
            Assert.True(available);
        }

        [Fact]
        public void DrawingsOfAPartFollowTheAddedRelation()
        {
            int part = AddDocument("gear.prt", "p", 1);
            int drawing = AddDocument("gear.drw", "d", 2);
            var client = LoggedOnClient();

            // The relation is added in both directions; the assertions expect the drawing to count
            // as the only drawing of the part, and the drawing itself to have none.
            client.AddRelation(drawing, part, "Drawing of");
            client.AddRelation(part, drawing, "Drawing of");

            Assert.Equal(new[] { drawing }, client.GetDirectDrawingsOfComponent(part, ".drw", ".prt").Select(d => d.VersionId));
            Assert.Empty(client.GetDirectDrawingsOfComponent(drawing, ".drw", ".prt"));
        }

        [Fact]
        public void ImportNewVersionNeedsACheckoutAndAddsAVersion()
        {
            int id = AddDocument("gear.prt", "v1", 1);
            var client = LoggedOnClient();
            string replacement = Path.Combine(_vault, "replacement.prt");
            File.WriteAllText(replacement, "v2");

            // Importing before a checkout throws ArgumentException; after CheckoutSingle it
            // returns OK, and the most recent version is named "2" and has the replacement's
            // content.
            Assert.Throws<ArgumentException>(() => client.ImportNewVersion(id, replacement));
            client.CheckoutSingle(id);
            Assert.Equal(DialogResult.OK, client.ImportNewVersion(id, replacement));

            string[] additional;
            var latest = client.GetFileFromServer(id.ToString(), GetOperation.CopyOutFile, VersionToGet.MostRecent, out additional);
            Assert.Equal("2", latest.CurrentVersionName);
            Assert.Equal("v2", File.ReadAllText(latest.FileName));
        }

        [Fact]
        public void OpenFromTheVaultFetchesTheChosenFileAndItsReferences()
        {
            int part = AddDocument("gear.prt", "p", 1);
            int drawing = AddDocument("gear.drw", "d", 2);
            // Added straight into _data with relation type 3 before LoggedOnClient saves it, so
            // the drawing references the part.
            _data.Relations.Add(new VaultRelation { TypeId = 3, ParentVersionId = drawing, ChildVersionId = part });
            var client = LoggedOnClient();
            // A Windows Forms timer ticks on the UI thread, so it still fires while
            // OpenFromNorlarel runs the dialog's modal loop; every 100 ms it looks for the form
            // titled with the caption passed below.
            var timer = new Timer { Interval = 100, Enabled = true };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Open");
                if (dialog == null) return;
                // Stopping the timer first keeps a later tick from acting on the dialog again;
                // setting DialogResult on a modal form ends its loop.
                timer.Stop();
                ((ListBox)dialog.Controls[0]).SelectedIndex = 0;
                dialog.DialogResult = DialogResult.OK;
            };
            NorlarelFileIdentifier[] files;
            string[] additional;

            // The chosen file is the drawing; additional lists the files fetched for it, the
            // drawing and the part it references, and each of them must exist locally.
            Assert.Equal(DialogResult.OK, client.OpenFromNorlarel(null, "Open", new[] { "drw" }, false, false, true, false, out files, out additional));
            Assert.Equal(drawing, files.Single().VersionId);
            Assert.Equal(new[] { "gear.drw", "gear.prt" }, additional.Select(Path.GetFileName));
            Assert.True(additional.All(File.Exists));
        }

        [Fact]
        public void StatusNameAndMissingIconComeFromTheConfiguration()
        {
            var client = LoggedOnClient();
            Assert.Equal("In work", client.GetStatusName(7));
            // No icon is configured for status 7, so the icon is null; an unknown status id gives
            // a null name.
            Assert.Null(client.GetStatusIcon(7));
            Assert.Null(client.GetStatusName(0));
        }
    }
}
