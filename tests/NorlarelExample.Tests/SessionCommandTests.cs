/*
 * Runs the session commands through a client started by VaultTestBase, against a vault that holds
 * frame.asm, and answers the dialogs each command shows. Answer arms a 50 ms Windows Forms timer
 * before a command runs. Its tick fires inside the command's modal loop and hands the newest
 * visible form of the named type to a callback, once; that callback can arm further answers for
 * forms it opens. ExplorerShowing finds the explorer process a command launched by scanning /proc.
 * For that process to come from the stubs/explorer folder, the constructor puts that folder first
 * on PATH.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Norlarel.Integrations;
using Norlarel.Integrations.Clients;
using Norlarel.Integrations.Common;
using norlarelAPI;
using Xunit;

namespace NorlarelExample.Tests
{
    /// <summary>
    /// The session commands through WelvaNex, the example host and the vault stand-in; the vault
    /// holds frame.asm (Released, copied out to the checkout folder), which references bolt.prt
    /// (not in the vault).
    /// </summary>
    public class SessionCommandTests : VaultTestBase
    {
        private readonly string _frame;
        private ExampleApplicationApi _api;

        public SessionCommandTests()
        {
            _frame = Co("frame.asm");
            // Puts the stubs/explorer folder, five levels above the test binaries, ahead of the
            // existing PATH, joined with the colon used on Unix-like systems, so a launched
            // explorer is found there.
            Environment.SetEnvironmentVariable("PATH", Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/explorer")) + ":" + Environment.GetEnvironmentVariable("PATH"));
            _data.Systems.Add(new VaultSystem { Name = "Vault" });
            _data.Users.Add(new VaultUser { Id = _data.NewId(), Name = "Ann Smith", LoginName = "ann", Password = "secret", CheckOutFolder = _checkout });
            _data.Configuration.Statuses.Add(new VaultStatus { Id = 7, Name = "Released" });
            _data.Configuration.ObjectTypes.Add(new VaultObjectType { Id = 2, Name = "Assembly", Extensions = "asm" });
            // frame.asm references bolt.prt, and an empty bolt.prt is written so the reference
            // points to a local file the vault does not know.
            Add("frame.asm", 2, false, "bolt.prt");
            File.WriteAllText(Co("bolt.prt"), "");
        }

        /// <summary>A client as the add-in makes it, logged on through the vault's remembered user or not.</summary>
        private WelvaNex Client(bool loggedOn, params string[] documents)
        {
            // The vault's remembered user is set before Start, so Client(true) starts logged on
            // and Client(false) starts logged off.
            _data.Systems[0].AutoLoginUserId = loggedOn ? 1 : 0;
            // _api is kept so tests can inspect and close the host's open documents.
            _api = new ExampleApplicationApi(_owner, documents);
            return Start(_api);
        }

        /// <summary>
        /// Answers the next shown form of the given type from within its modal loop; an unexpected
        /// error form is printed and closed instead, so the test fails rather than waits.
        /// </summary>
        private static void Answer(string typeName, Action<Form> answer)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // LastOrDefault takes the newest matching form; when no form of the named type is
                // visible, the first visible ExceptionMessageForm is taken instead.
                var forms = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray();
                var form = forms.LastOrDefault(f => f.GetType().Name == typeName) ?? forms.FirstOrDefault(f => f.GetType().Name == "ExceptionMessageForm");
                if (form != null)
                {
                    // Disposing the timer on the first match makes each Answer act once. A
                    // callback that opens another form arms its own Answer before doing so, as the
                    // log-on test does for the message box that appears during PerformClick.
                    timer.Dispose();
                    if (form.GetType().Name == typeName)
                    {
                        answer(form);
                    }
                    else
                    {
                        // Printing textBoxDetails before closing the form leaves the error text in
                        // the test output.
                        Console.WriteLine(Find<TextBox>(form, "textBoxDetails").Text);
                        form.Close();
                    }
                }
            };
            timer.Start();
        }

        /// <summary>Waits for the explorer.exe stand-in started with the argument, ends it and returns its command line.</summary>
        private static string ExplorerShowing(string argument)
        {
            // Up to 100 tries, 100 ms apart (about ten seconds), before giving up with null.
            for (int i = 0; i < 100; i++, Thread.Sleep(100))
            {
                foreach (var process in Directory.GetDirectories("/proc").Where(d => Path.GetFileName(d).All(char.IsDigit)))
                {
                    string commandLine;
                    // cmdline separates arguments with NUL bytes, which become spaces here, so the
                    // result ends with a space; a process that exits during the scan throws an
                    // IOException and is skipped.
                    try { commandLine = File.ReadAllText(process + "/cmdline").Replace('\0', ' '); } catch (IOException) { continue; }
                    if (commandLine.Contains("ExplorerStandIn.exe") && commandLine.Contains(argument))
                    {
                        // The matched process is killed so it does not outlive the test.
                        System.Diagnostics.Process.GetProcessById(int.Parse(Path.GetFileName(process))).Kill();
                        return commandLine;
                    }
                }
            }
            return null;
        }

        [Fact]
        public void LogOnKeepsTheFormOpenWithTheErrorOnAWrongPasswordAndLogsOnWithTheRightOne()
        {
            var client = Client(false);
            string error = null;
            bool stayed = false;
            Answer("LogOnForm", form =>
            {
                Find<TextBox>(form, "textBoxUserName").Text = "ann";
                Find<TextBox>(form, "textBoxPassword").Text = "wrong";
                // Armed before the click because the error box opens inside PerformClick; its text
                // is read from the box's private msgbox_text field.
                Answer("MessageBoxForm", box =>
                {
                    error = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    box.Close();
                });
                Find<Button>(form, "buttonLogOn").PerformClick();
                // Read right after the failed click, so it records whether the log-on form is
                // still visible.
                stayed = form.Visible;
                Find<TextBox>(form, "textBoxPassword").Text = "secret";
                Find<Button>(form, "buttonLogOn").PerformClick();
            });

            Assert.Equal(SelectedCommandResult.Success, client.Execute(Command.LogOn));
            Assert.Equal("The user name or password is wrong.", error);
            Assert.True(stayed);
            Assert.True(client.IsAuthenticated);
            Assert.Equal("Ann Smith", client.UserName);
        }

        [Fact]
        public void LogOffEndsTheSessionAndKeepsTheAutoLogin()
        {
            var client = Client(true);
            Assert.True(client.IsAuthenticated);

            Assert.Equal(SelectedCommandResult.Success, client.Execute(Command.LogOff));
            Assert.False(client.IsAuthenticated);
            // LogOff leaves AutoLoginUserId at 1 in the saved vault, whereas LogOffCancelAutoLogin
            // sets it to 0.
            Assert.Equal(1, VaultData.Load(_vault).Systems[0].AutoLoginUserId);
        }

        [Fact]
        public void LogOffCancelAutoLoginEndsTheSessionAndForgetsTheUser()
        {
            var client = Client(true);

            Assert.Equal(SelectedCommandResult.Success, client.Execute(Command.LogOffCancelAutoLogin));
            Assert.False(client.IsAuthenticated);
            Assert.Equal(0, VaultData.Load(_vault).Systems[0].AutoLoginUserId);
        }

        [Fact]
        public void AboutShowsTheAddinAndTheVaultFacts()
        {
            var client = Client(true);
            string shown = null;
            Answer("AboutForm", form =>
            {
                // Joins every control's Text with line breaks so the assertions below can search
                // one string.
                shown = string.Join("\n", All(form).Select(c => c.Text));
                form.Close();
            });

            Assert.Equal(SelectedCommandResult.Success, client.Execute(Command.About));
            Assert.Contains("Norlarel Example Add-in 1.0.0.0", shown);
            Assert.Contains("NorlarelExample.exe", shown);
            Assert.Contains("Copyright ©", shown);
            Assert.Contains("System: Vault", shown);
            Assert.Contains("User: Ann Smith", shown);
            Assert.Contains("Checkout folder: " + _checkout, shown);
            Assert.Contains("Installation folder: " + _vault, shown);
        }

        [Fact]
        public void GetInformationShowsTheTreeWithVaultStatusLoggedOnAndLocalDetailsLoggedOff()
        {
            var client = Client(true, _frame);
            var shown = new List<string>();
            Action<Form> read = form =>
            {
                // The first root of the tree is frame and its first child is bolt; the details are
                // recorded before and after selecting bolt, in both the logged-on and the
                // logged-off run.
                var root = Find<CompilationTreeView>(form, "documentTree").InnerNodes[0];
                var details = Find<Control>(form, "documentDetails2");
                shown.Add(root.Text + ">" + root.Nodes[0].Text + ": " + Find<Label>(details, "labelServerState").Text + ", " + Find<Label>(details, "labelStatus").Text);
                root.TreeView.SelectedNode = root.Nodes[0];
                shown.Add(Find<TextBox>(details, "textBoxName").Text + ": " + Find<Label>(details, "labelServerState").Text);
                form.Close();
            };

            Answer("DocumentInformationForm2", read);
            Assert.Equal(SelectedCommandResult.Success, client.Execute(Command.GetInformation));
            // The same form is read again after LogOff. The expected list shows frame as copied
            // out and Released only while logged on, and as "Not registered, -" once logged off;
            // bolt is not registered either way.
            client.Execute(Command.LogOff);
            Answer("DocumentInformationForm2", read);
            Assert.Equal(SelectedCommandResult.Success, client.Execute(Command.GetInformation));

            Assert.Equal(new[] { "frame>bolt: Copied out, Released", "bolt: Not registered", "frame>bolt: Not registered, -", "bolt: Not registered" }, shown);
        }

        [Fact]
        public void OpenCheckoutFolderShowsTheFolderWithTheActiveDocumentSelectedAndDocumentDetailsShowsItsFolder()
        {
            var client = Client(true, _frame);

            Assert.Equal(SelectedCommandResult.Success, client.Execute(Command.OpenCheckoutFolder));
            // The explorer command line must carry /select, followed by the active document's
            // path.
            Assert.NotNull(ExplorerShowing("/select," + _frame));

            Answer("DocumentInformationForm2", form =>
            {
                // PictureBox has no PerformClick, so the protected Control.OnClick is called by
                // reflection on the open-folder picture.
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Find<PictureBox>(Find<Control>(form, "documentDetails2"), "pictureboxOpenDirectory"), new object[] { EventArgs.Empty });
                form.Close();
            });
            client.Execute(Command.GetInformation);
            // The trailing space comes from the last NUL in cmdline.
            Assert.EndsWith("ExplorerStandIn.exe " + _checkout + " ", ExplorerShowing(_checkout));
        }

        [Fact]
        public void OpenOpensTheFileChosenInTheVaultAndThenFromTheRecentFiles()
        {
            var client = Client(true);
            Answer("FileOpenDialog", form =>
            {
                // The vault list is a plain Form opened by the "Open from vault" button, so its
                // answer is armed before that button is pressed.
                Answer("Form", vault =>
                {
                    // The entry is selected by its displayed text, "frame.asm (1)".
                    All(vault).OfType<ListBox>().Single().SelectedItem = "frame.asm (1)";
                    All(vault).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                });
                Press(All(form).OfType<OfficeButton>().Single(b => b.ButtonText == "Open from vault"), Keys.Enter);
            });

            Assert.Equal(SelectedCommandResult.Success, client.Execute(Command.Open));
            Assert.Equal(new[] { _frame }, _api.OpenDocuments);

            // The document is closed first, so the second Open, from the recent files list, has to
            // open it again.
            _api.CloseDocument(_frame);
            Answer("FileOpenDialog", form => Press(All(form).OfType<RecentFileControl>().Single(r => r.FileName == "frame.asm"), Keys.Enter));
            Assert.Equal(SelectedCommandResult.Success, client.Execute(Command.Open));
            Assert.Equal(new[] { _frame }, _api.OpenDocuments);
        }

        [Fact]
        public void InsertExternalReferenceIsHandedToTheAddin()
        {
            // The host is expected to report Cancelled for this command.
            Assert.Equal(SelectedCommandResult.Cancelled, Client(true, _frame).Execute(Command.InsertExternalReference));
        }

        [Fact]
        public void AVaultCommandWhileLoggedOffShowsThatALogOnIsNeeded()
        {
            var client = Client(false);
            string message = null;
            Answer("ExceptionMessageForm", form =>
            {
                message = Find<TextBox>(form, "textBoxMessage").Text;
                Find<Button>(form, "buttonOk").PerformClick();
            });

            // Open while logged off fails, shows an error form saying a log-on is needed, and
            // opens nothing.
            Assert.Equal(SelectedCommandResult.Failure, client.Execute(Command.Open));
            Assert.Equal("Log on to the vault first.", message);
            Assert.Empty(_api.OpenDocuments);
        }
    }
}
