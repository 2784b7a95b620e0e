/*
 * Parses the command from the first argument, sets up resources, then builds a hidden-work main
 * window whose list is bound to the open documents. The command runs from the window's Shown
 * handler and closes it, which ends Application.Run. The outcome is printed, and the exit code
 * reports it: 0 for success, 1 for any other result, 2 for bad arguments.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Norlarel.Common.Resources;
using Norlarel.Integrations.Clients;
using Norlarel.Integrations.Common;

[assembly: AssemblyTitle("Norlarel Example Add-in")]
[assembly: AssemblyDescription("The host's part of the integration library, over plain text documents")]
[assembly: AssemblyProduct("Norlarel Example")]
[assembly: AssemblyCopyright("Copyright © 2026 the Program developers")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]

namespace NorlarelExample
{
    /// <summary>
    /// Starts as a CAD host starts the add-in: NorlarelExample.exe &lt;Command&gt; [document ...].
    /// The documents are opened, the first one active, and the command is run on them.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            Command command;
            // Matching ignores case. Enum.TryParse also accepts a number, even one that no named
            // command uses.
            if (args.Length < 1 || !Enum.TryParse(args[0], true, out command))
            {
                Console.Error.WriteLine("Usage: NorlarelExample.exe <" + string.Join("|", Enum.GetNames(typeof(Command))) + "> [document ...]");
                return 2;
            }

            NorlarelFileResourceManager.Initialize(AppDomain.CurrentDomain.BaseDirectory, "Norlarel.Integrations");
            // Stays Failure if the window closes before the command runs.
            var result = SelectedCommandResult.Failure;
            using (var mainWindow = new Form { Text = "Norlarel Example", Width = 600, Height = 300 })
            {
                var applicationApi = new ExampleApplicationApi(mainWindow, args.Skip(1));
                mainWindow.Controls.Add(new ListBox { Dock = DockStyle.Fill, DataSource = applicationApi.OpenDocuments });
                using (var client = new WelvaNex(1))
                {
                    client.Initialize(applicationApi);
                    // Running from Shown means the owner window exists and the message loop is
                    // running. Closing the window afterwards ends Application.Run.
                    mainWindow.Shown += (sender, e) =>
                    {
                        result = client.Execute(command);
                        mainWindow.Close();
                    };
                    Application.Run(mainWindow);
                }
                // Lists the documents still open after the command, including any renamed by it.
                Console.WriteLine(command + ": " + result + " (open: " + string.Join(", ", applicationApi.OpenDocuments) + ")");
            }
            return result == SelectedCommandResult.Success ? 0 : 1;
        }
    }
}
