using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Norlarel.Client;
using Norlarel.Common.Resources;
using Norlarel.Compilations;
using Norlarel.Integrations;
using Norlarel.Integrations.Clients;
using Norlarel.Integrations.Common;
using Norlarel.Integrations.Compilations;
using norlarelAPI;
using NorlarelExample;
using Xunit;

namespace Norlarel.Integrations.Tests
{
    /// <summary>WelvaNex over the example host and the vault stand-in, in a fresh vault folder per test.</summary>
    public class IntegrationTests : IDisposable
    {
        private readonly string _vault = Path.Combine(Path.GetTempPath(), "norlarel-integrations-" + Guid.NewGuid().ToString("N"));
        private readonly string _checkout;
        private readonly string _work;
        private readonly VaultData _data = new VaultData();
        private readonly Form _owner = new Form();
        private readonly int _alice;
        private TestClient _client;

        /// <summary>Makes the protected status query reachable, as an add-in's subclass may.</summary>
        private class TestClient : WelvaNex
        {
            public TestClient() : base(0) { }

            public SessionData ParseAll()
            {
                ParseDocumentsAndGetInformation(ParsingScope.AllTopLevelDocumentsRecursive, false);
                return GetLastSessionData();
            }
        }

        public IntegrationTests()
        {
            _checkout = Path.Combine(_vault, "checkout");
            _work = Path.Combine(_vault, "work");
            Directory.CreateDirectory(_checkout);
            Directory.CreateDirectory(_work);
            IntPtr handle = _owner.Handle;
            Environment.SetEnvironmentVariable(VaultData.FolderVariable, _vault);
            NorlarelFileResourceManager.Initialize(AppDomain.CurrentDomain.BaseDirectory, "Norlarel.Integrations");
            _alice = _data.NewId();
            _data.Systems.Add(new VaultSystem { Name = "Vault", AutoLoginUserId = _alice });
            _data.Users.Add(new VaultUser { Id = _alice, Name = "Alice A", LoginName = "alice", Password = "secret", CheckOutFolder = _checkout });
            _data.Configuration.Statuses.Add(new VaultStatus { Id = 7, Name = "In work" });
            _data.Configuration.ObjectTypes.Add(new VaultObjectType { Id = 1, Name = "Part", Extensions = "prt" });
        }

        public void Dispose()
        {
            _client?.Dispose();
            _owner.Dispose();
        }

        private int AddDocument(string fileName, string content)
        {
            var version = new VaultVersion { Id = _data.NewId(), Number = 1, FileName = fileName, StatusId = 7 };
            var obj = new VaultObject { ObjectId = _data.NewId(), TypeId = 1, Name = Path.GetFileNameWithoutExtension(fileName), UniqueName = "U-" + fileName };
            obj.Versions.Add(version);
            _data.Objects.Add(obj);
            string stored = Path.Combine(_vault, "files", version.Id.ToString(), fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(stored));
            File.WriteAllText(stored, content);
            return version.Id;
        }

        private TestClient Client(params string[] documents)
        {
            _data.Save(_vault);
            _client = new TestClient();
            _client.Initialize(new ExampleApplicationApi(_owner, documents));
            Assert.True(_client.IsAuthenticated);
            return _client;
        }

        [Fact]
        public void StatusFromTheVaultMakesNewFilesRegistrableAndCopiesCheckoutable()
        {
            int id = AddDocument("gear.prt", "");
            string gear = Path.Combine(_checkout, "gear.prt");
            File.WriteAllText(gear, "");
            File.SetAttributes(gear, FileAttributes.ReadOnly);
            _data.LocalCopies.Add(new VaultLocalCopy { Path = gear, VersionId = id, UserId = _alice });
            string top = Path.Combine(_work, "top.prt");
            File.WriteAllLines(top, new[] { gear });

            var documents = Client(top).ParseAll().Documents;

            var byName = documents.AllNodes.ToDictionary(n => Path.GetFileName(n.Content.FileName));
            Assert.Equal(ServerStatus.Unregistered, byName["top.prt"].Content.SessionData.ServerStatus);
            Assert.Equal(ServerStatus.CopiedOut, byName["gear.prt"].Content.SessionData.ServerStatus);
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
            const int ok = 1, valueChanged = 0x10000000;

            update.Invoke(null, new object[] { item, new object[,] { { "", "Summary", "Title", "Gear", "", 1, ok }, { "", "Summary", "Part", "p-1", "P-1", 1, ok | valueChanged } } });
            Assert.Equal("Gear", document.Properties.Get("Summary", "Title").ValueAsString);
            Assert.Equal("P-1", document.Properties.Get("Summary", "Part").ValueAsString);
            Assert.Equal("P-1", document.UpdatedProperties.Get("Summary", "Part").ValueAsString);

            var failure = Assert.Throws<TargetInvocationException>(() => update.Invoke(null, new object[] { item, new object[,] { { "", "Summary", "Title", "x", "", 1, 0 } } }));
            Assert.Equal("/w/a.prt", Assert.IsType<InvalidPropertyException>(failure.InnerException).FileName);
        }

        [Fact]
        public void WritePropertiesRightDoesNotGrantWriteDocument()
        {
            var rights = typeof(WelvaNex).Assembly.GetType("Norlarel.Integrations.Interop.Righs");
            Assert.False(((Enum)Enum.Parse(rights, "WriteProperties")).HasFlag((Enum)Enum.Parse(rights, "WriteDocument")));
        }

        private class CancellingMatrixClient : INorlarelMatrixClient
        {
            public int Calls;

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
            client.AddRecentFile(id);
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                var entry = Application.OpenForms.OfType<FileOpenDialog>().SelectMany(f => Descendants(f)).OfType<RecentFileControl>().FirstOrDefault();
                if (entry != null)
                {
                    timer.Stop();
                    typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(entry, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0) });
                }
            };
            timer.Start();

            string[] files;
            Assert.Equal(CustomOpenMode.CustomOpen, client.SelectFilesToOpen(_owner, "Open", new[] { ".prt" }, false, out files, true, false, false));

            Assert.Equal(Path.Combine(_checkout, "gear.prt"), files.Single());
            Assert.False(new FileInfo(files[0]).IsReadOnly);
            Assert.Equal(_alice, VaultData.Load(_vault).Objects.Single(o => o.Versions.Any(v => v.Id == id)).CheckedOutBy);
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }
    }
}
